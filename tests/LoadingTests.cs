using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : Fresh
{
    [Fact]
    public void Loading_asks_for_the_menu_two_seconds_after_it_starts()
    {
        Time.timeScale = 0.0001f;
        new GameObject("Loading").AddComponent<Loading>();
        Engine.Play(0.5f, 4);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(SceneManager.requested);
        Engine.Play(0.5f);
        Assert.Equal("menu", SceneManager.requested);
    }
}
