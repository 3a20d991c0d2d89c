// The host's part of a scene file: builds in code the objects of each scene the scripts need,
// with the fields the Inspector would set. Art is missing, so the skyboxes are blank materials.
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code with the objects and fields its scripts need. Components are added
/// through GameObject.AddComponent, so a MonoBehaviour's Awake runs while its scene is being built,
/// and its Start runs on the next Engine.Play frame.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Level arrays get LastLevel + 1 entries, so levels 0 to 30 all exist, and 30 is the one a
    /// test treats as the last.
    /// </summary>
    public const int LastLevel = 30;

    public static Loading Loading() => Add<Loading>("Loading");

    // The showroom: a turning car, a camera orbiting it, a camera around an ambulance and an effect.
    public static (RotateCar car, Rotate camera, Rotation ambulanceCamera, ParticleScale effect) Menu()
    {
        // The car keeps the default zero position, so the camera circles the origin.
        var car = Add<RotateCar>("ShowroomCar");
        var camera = Add<Rotate>("ShowroomCamera");
        camera.target = car.gameObject;
        // The camera starts 6 behind and 2 above the car; MenuTests expects a quarter turn to
        // bring it to (-6, 2, 0).
        camera.transform.position = new Vector3(0, 2, -6);
        var ambulanceCamera = Add<Rotation>("AmbulanceCamera");
        ambulanceCamera.Ambulance = Obj("Ambulance");
        ambulanceCamera.Ambulance.transform.position = new Vector3(20, 0, 0);
        // The camera sits at an offset of (0, 3, -8) from the ambulance at x = 20, and MenuTests
        // turns that offset to predict where the camera goes.
        ambulanceCamera.transform.position = new Vector3(20, 3, -8);
        var emitter = Add<ParticleEmitter>("Sparkles");
        emitter.worldVelocity = new Vector3(0, 1, 0);
        // ParticleScale shares the emitter's object, so its GetComponent<ParticleEmitter> finds
        // these settings; a scale of 2 doubles them.
        var effect = emitter.gameObject.AddComponent<ParticleScale>();
        effect.particleScale = 2;
        return (car, camera, ambulanceCamera, effect);
    }

    // The level scene: the car with GamePlay, one object per level with its start point and route,
    // and the pause menu.
    public static (GamePlay game, PauseGame pause) Play()
    {
        var car = Obj("Car");
        // GamePlayTests read isKinematic and constraints from this Rigidbody.
        car.AddComponent<Rigidbody>();
        var game = car.AddComponent<GamePlay>();
        game.PlayPanel = Obj("PlayPanel");
        // The Next button is active itself but sits under the inactive panel, so it is not active
        // in the hierarchy until the panel shows.
        game.LevelCompletePanel = Obj("LevelCompletePanel", false);
        game.NextBtn = Obj("NextButton", true, game.LevelCompletePanel);
        game.GameOverPanel = Obj("GameOverPanel", false);
        game.InstructionPanel = Obj("InstructionPanel", false);
        game.RainParticles = Obj("RainParticles", false);
        game.SnowParticles = Obj("SnowParticles", false);
        game.StromPartical = Obj("StormParticles", false);
        game.WinPartical = Obj("WinParticles", false);
        game.Camera = Obj("OutsideCamera", false);
        game.Dust = Obj("Dust", false);
        game.TimerText = Add<Text>("TimerText");
        game.CheckText = Add<Text>("CheckText");
        game.InsText = Add<Text>("InstructionText");
        game.Arrow = Obj("Arrow");
        game.Arrow.transform.position = new Vector3(0, 1, 0);
        // The water starts active, tagged "Water", with a collider, so a test can Touch it.
        game.water = Obj("Water", true, null, "Water");
        game.water.AddComponent<Collider>();
        game.WindAndSnowSfx = Add<AudioSource>("WindAndSnowSfx");
        game.RainStormSfx = Add<AudioSource>("RainStormSfx");
        game.DesertSfx = Add<AudioSource>("DesertSfx");
        // These materials carry only names; tests compare RenderSettings.skybox.name against them.
        game.RainyskyBox = new Material("RainySky");
        game.ShinyskyBox = new Material("ShinySky");
        game.Directlght = Add<Light>("DirectionalLight");
        game.ster = Obj("SteerButton");
        game.tillt = Obj("TiltButton", false);
        game.Level = new GameObject[LastLevel + 1];
        game.SetLevelTime = new int[LastLevel + 1];
        game.PlayerStartingPoint = new Transform[LastLevel + 1];
        for (int l = 0; l <= LastLevel; l++)
        {
            game.Level[l] = Obj("Level" + l);
            // Level 0 gets 60 seconds and level 3 gets 75, the values GamePlayTests read from the
            // timer.
            game.SetLevelTime[l] = 60 + 5 * l;
            game.PlayerStartingPoint[l] = Obj("StartPoint", true, game.Level[l]).transform;
            game.PlayerStartingPoint[l].position = new Vector3(l, 0, -10);
            // The angle is in radians (System.Numerics), so level 10 starts turned 1 radian about
            // the up axis.
            game.PlayerStartingPoint[l].rotation = Quaternion.CreateFromAxisAngle(Vector3.up, l * 0.1f);
            // The route in order: P1 active, the next points inactive, the finish last.
            var route = Obj("CheckPoints", true, game.Level[l]);
            // Level 0 has 2 points, level 1 has 3 and level 3 has 2 again; the finish adds one
            // more, so level 0's route reads "0 / 3".
            int points = 2 + l % 3;
            for (int p = 1; p <= points + 1; p++)
            {
                // Points 1 to n are tagged "CheckPoints" and only P1 starts active; index n + 1
                // becomes the inactive "Finish", tagged "EndPoint".
                var point = p <= points ? Obj("P" + p, p == 1, route, "CheckPoints") : Obj("Finish", false, route, "EndPoint");
                // The points zigzag up the z axis. For level 0: P1 at (-20, 0, 100), P2 at (20, 0,
                // 200), Finish at (-20, 0, 300).
                point.transform.position = new Vector3(p % 2 == 0 ? 20 : -20, 0, 100 * p);
                // Touch sends GetComponent<Collider>() to the car, so each point needs one.
                point.AddComponent<Collider>();
            }
        }

        var pause = Add<PauseGame>("PauseMenu");
        pause.Paused = Obj("PausePanel", false);
        pause.P = Add<Button>("PauseButton");
        // PauseGame and GamePlay share the same steer and tilt objects, so the buttons of either
        // script toggle what the other shows.
        pause.ster = game.ster;
        pause.tillt = game.tillt;
        pause.Both = Obj("BothButton", false);
        return (game, pause);
    }

    /// <summary>
    /// A null parent leaves the object at the root. The tag is set before SetActive, so a script
    /// never sees the object with the default tag.
    /// </summary>
    private static GameObject Obj(string name, bool active = true, GameObject parent = null, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.SetActive(active);
        o.transform.SetParent(parent?.transform);
        return o;
    }

    /// <summary>
    /// Each call makes a new active root object holding a single component besides its Transform.
    /// </summary>
    private static T Add<T>(string name) where T : Component, new() => Obj(name).AddComponent<T>();
}
