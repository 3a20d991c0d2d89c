using System;
using System.IO;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh
{
    // What the scripts and the ad stand-in log.
    protected readonly StringWriter log = new StringWriter();

    protected Fresh()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        RenderSettings.ambientIntensity = 1;
        SceneManager.requested = null;
        Console.SetOut(log);
    }

    // The Play scene at the given level, after its first frame.
    protected static (GamePlay game, PauseGame pause) Play(int level)
    {
        PlayerPrefs.SetInt("Level", level);
        var scene = Scenes.Play();
        Engine.Play(0.5f);
        return scene;
    }

    // Physics' part: the car's trigger meets the other object's collider.
    protected static void Touch(GamePlay game, GameObject other) =>
        game.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());

    protected static Vector3 Forward(Transform t) => Vector3.Transform(Vector3.UnitZ, t.rotation);

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 1e-3f, $"expected {expected}, got {actual}");
}
