/*
 * Tests PauseGame's buttons on a Play scene at level 0. Pause and resume are checked through the
 * panel, AudioListener.volume, Time.timeScale and the ad calls in the log. Scene buttons are
 * checked through SceneManager.requested and PauseGame's static flags. The steering buttons are
 * checked through RCC_Settings and the shared button objects.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseGameTests : Fresh
{
    [Fact]
    public void Pause_shows_the_panel_and_stops_play_and_resume_brings_it_back()
    {
        AudioListener.volume = 0.3f;
        var pause = Play(0).pause;
        // With no SoundCheck pref the first frame raises the volume to 1.
        Assert.Equal(1, AudioListener.volume);
        pause.PGame();
        Assert.True(pause.Paused.activeSelf);
        Assert.Equal((0f, 0.0001f), (AudioListener.volume, Time.timeScale));
        Assert.Contains("ShowAdOnLevelCompleteOrPause", log.ToString());
        // Clearing the log makes the resume check see only the calls made from here on.
        log.GetStringBuilder().Clear();
        pause.RGame();
        Assert.False(pause.Paused.activeSelf);
        Assert.Equal((1f, 1f), (AudioListener.volume, Time.timeScale));
        Assert.Contains("ShowTopLeftBanner", log.ToString());
    }

    [Fact]
    public void With_sound_off_start_and_resume_leave_the_volume_as_it_is()
    {
        PlayerPrefs.SetInt("SoundCheck", 1);
        AudioListener.volume = 0.3f;
        var pause = Play(0).pause;
        Assert.Equal(0.3f, AudioListener.volume);
        pause.PGame();
        pause.RGame();
        // With SoundCheck 1, resuming leaves the volume at 0 rather than at the 0.3 it had before
        // pausing.
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void Reload_home_and_next_load_their_scenes_and_remove_the_native_ads()
    {
        // Fresh does not reset these static flags, so the test clears them itself before checking
        // they get set.
        PauseGame.IsSplashShow = PauseGame.IsNextLevelButtonClick = false;
        var pause = Play(0).pause;
        pause.Reload();
        Assert.Equal("Play", SceneManager.requested);
        Assert.Contains("RemoveBottomRightNativeAd", log.ToString());
        pause.Home();
        Assert.Equal(("Loading", true), (SceneManager.requested, PauseGame.IsSplashShow));
        pause.Next();
        Assert.Equal(("Main", true), (SceneManager.requested, PauseGame.IsNextLevelButtonClick));
    }

    [Fact]
    public void Steering_buttons_set_the_mode_and_cycle()
    {
        var (game, pause) = Play(0);
        void Press(Action button, bool wheel, bool tilt, bool ster, bool tillt, bool both)
        {
            button();
            Assert.Equal((wheel, tilt), (RCC_Settings.Instance.useSteeringWheelForSteering, RCC_Settings.Instance.useAccelerometerForSteering));
            Assert.Equal((ster, tillt, both), (pause.ster.activeSelf, pause.tillt.activeSelf, pause.Both.activeSelf));
        }
        // Each row gives the two RCC flags, then which of the steer, tilt and both buttons are
        // shown.
        Press(pause.Steer, true, false, false, true, false);
        Press(pause.Tilt, false, true, false, false, true);
        Press(pause.BothWay, false, false, true, false, false);
        Press(game.Steer, true, false, false, true, false);
        // GamePlay's Tilt shows the steer button, whereas PauseGame's Tilt shows the both button.
        Press(game.Tilt, false, true, true, false, false);
    }
}
