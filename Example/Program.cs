// The example: plays the host's part, as Unity would, from the loading screen through the menu to
// the level-complete panel of the level given on the command line (default 0).
using System;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;

int level = args.Length > 0 ? int.Parse(args[0]) : 0;

Console.WriteLine("== Loading");
Scenes.Loading();
while (SceneManager.requested != "menu")
    Engine.Play(0.1f);

Console.WriteLine("== menu");
var menu = Scenes.Menu();
Engine.Play(1 / 60f, 180);
Console.WriteLine($"after 3 s: car turned {Yaw(menu.car.transform):0} degrees, camera at {menu.camera.transform.position}, " +
    $"ambulance camera at {menu.ambulanceCamera.transform.position}, sparkle speed {menu.effect.GetComponent<ParticleEmitter>().worldVelocity}");

// The menu's level button: the chosen level goes through PlayerPrefs.
PlayerPrefs.SetInt("Level", level);
SceneManager.LoadScene("Play");
var (game, pause) = Scenes.Play();
Engine.Play(0.1f);
Show($"level {level} started");
Console.WriteLine($"weather: {string.Join(", ", new[] { game.RainParticles, game.SnowParticles, game.Dust, game.water }.Where(o => o.activeInHierarchy).Select(o => o.name))}; " +
    $"sound: {string.Join(", ", new[] { game.WindAndSnowSfx, game.RainStormSfx, game.DesertSfx }.Where(s => s.isPlaying).Select(s => s.gameObject.name))}");

pause.PGame();
Engine.Play(0.1f, 10);
Show("pause pressed");
pause.RGame();
Show("resume pressed");
foreach (Action press in new Action[] { pause.Steer, pause.Tilt, pause.BothWay })
{
    press();
    Console.WriteLine($"{press.Method.Name}: wheel {RCC_Settings.Instance.useSteeringWheelForSteering}, tilt {RCC_Settings.Instance.useAccelerometerForSteering}");
}

// Standing in for physics: the car drives 2 s to each point of the route in turn.
foreach (var point in game.CheckPoint)
{
    Engine.Play(0.1f, 20);
    game.gameObject.SendMessage("OnTriggerEnter", point.GetComponent<Collider>());
    Engine.Play(0.1f);
    Show($"{point.name} reached");
}

while (!game.LevelCompletePanel.activeSelf)
    Engine.Play(0.1f);
Show("level over");

void Show(string step)
{
    var panel = game.LevelCompletePanel.activeSelf ? "level complete" : game.GameOverPanel.activeSelf ? "game over"
        : pause.Paused.activeSelf ? "paused" : game.PlayPanel.activeSelf ? "play" : "none";
    Console.WriteLine($"{step}: checkpoints {game.CheckText.text}, timer {game.TimerText.text}, panel {panel}, " +
        $"time scale {Time.timeScale}, volume {AudioListener.volume}, sky {RenderSettings.skybox?.name ?? "the scene's own"}, light {game.Directlght.intensity}, arrow looking {Yaw(game.Arrow.transform):0} degrees");
}

static float Yaw(Transform t)
{
    var forward = Vector3.Transform(Vector3.UnitZ, t.rotation);
    return MathF.Atan2(forward.X, forward.Z) * 180 / MathF.PI;
}
