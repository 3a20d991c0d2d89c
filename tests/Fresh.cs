using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Fresh
{
    protected Fresh()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.volume = 1;
        SceneManager.requested = null;
    }
}
