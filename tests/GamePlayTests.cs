/*
 * Tests GamePlay through Fresh.Play: Play sets the Level pref, builds the Play scene and runs one
 * half-second frame. Each test then adds time with Engine.Play and contacts with Touch. Assertions
 * read panels, texts, PlayerPrefs, render settings and the log of ad calls. Time runs only when a
 * test plays frames, so the counts of frames and their lengths set exactly what has elapsed.
 */
using System.Linq;
using System.Numerics;
using UnityEngine;
using Xunit;

public class GamePlayTests : Fresh
{
    [Fact]
    public void Start_sets_up_the_level_from_PlayerPrefs()
    {
        var game = Play(3).game;
        // Exactly one level object may stay active, and it must be the chosen one.
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, game.Level.Length).Where(l => game.Level[l].activeSelf));
        Assert.Equal(game.PlayerStartingPoint[3].position, game.transform.position);
        Assert.Equal(game.PlayerStartingPoint[3].rotation, game.transform.rotation);
        Assert.Equal("0 / 3", game.CheckText.text);
        // Together with Play's first frame this is 1.5 s, and the timer is still expected to read
        // the full 75.
        Engine.Play(0.5f, 2);
        Assert.Equal("75", game.TimerText.text);
    }

    [Theory]
    [InlineData(0, "ShinySky", 1, 1, "", true, "WindAndSnowSfx")]
    [InlineData(8, "ShinySky", 1, 1, "", false, "WindAndSnowSfx")]
    [InlineData(5, "RainySky", 0.8f, 0.3f, "RainParticles", false, "RainStormSfx")]
    [InlineData(12, "ShinySky", 1, 0.1f, "SnowParticles", true, "WindAndSnowSfx")]
    [InlineData(16, "ShinySky", 1, 1, "Dust", false, "DesertSfx")]
    public void Each_weather_group_sets_its_sky_light_effects_water_and_sound(int level, string sky, float ambient, float light, string effect, bool water, string sound)
    {
        var game = Play(level).game;
        Assert.Equal((sky, ambient, light), (RenderSettings.skybox.name, RenderSettings.ambientIntensity, game.Directlght.intensity));
        // Concat yields "" when no effect is active and would join names if several were, so each
        // row pins exactly which effect is on.
        Assert.Equal(effect, string.Concat(new[] { game.RainParticles, game.SnowParticles, game.Dust }.Where(o => o.activeInHierarchy).Select(o => o.name)));
        Assert.Equal(water, game.water.activeSelf);
        // Single throws unless exactly one of the three sounds plays.
        Assert.Equal(sound, new[] { game.WindAndSnowSfx, game.RainStormSfx, game.DesertSfx }.Single(s => s.isPlaying).gameObject.name);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(4, 4)]
    public void A_first_game_starts_at_mission_one_and_a_played_one_keeps_its_own(int before, int after)
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so 0 stands for a first game.
        PlayerPrefs.SetInt("MissionCheck", before);
        Play(0);
        Assert.Equal(after, PlayerPrefs.GetInt("MissionCheck"));
    }

    [Fact]
    public void Each_point_reached_counts_and_shows_the_next_with_the_arrow_on_it()
    {
        var game = Play(0).game;
        var route = game.CheckPoint;
        for (int p = 0; p < route.Length; p++)
        {
            // Checks that the arrow's forward axis points from the arrow to the current point.
            Near(Vector3.Normalize(route[p].transform.position - game.Arrow.transform.position), Forward(game.Arrow.transform));
            // The finish is only aimed at, never touched, so the loop stops before the level ends.
            if (p == route.Length - 1)
                break;
            Touch(game, route[p]);
            Engine.Play(0.1f);
            // Route index p holds "P" + (p + 1); Find skips inactive objects, so null means the
            // touched point is no longer active.
            Assert.Null(GameObject.Find("P" + (p + 1)));
            Assert.True(route[p + 1].activeSelf);
            Assert.Equal($"{p + 1} / 3", game.CheckText.text);
        }
    }

    [Fact]
    public void Once_the_route_is_used_up_a_contact_with_a_point_or_another_tag_changes_nothing()
    {
        var game = Play(0).game;
        GameObject Other(string tag)
        {
            var other = new GameObject("Other") { tag = tag };
            other.AddComponent<Collider>();
            return other;
        }
        Touch(game, game.CheckPoint[0]);
        Touch(game, game.CheckPoint[1]);
        // Any point counts as the next one, so this one uses up the route's last entry.
        var stray = Other("CheckPoints");
        // This third contact counts as the finish slot even though the object is not on the route.
        Touch(game, stray);
        Assert.Equal(("3 / 3", false), (game.CheckText.text, stray.activeInHierarchy));
        foreach (var other in new[] { Other("CheckPoints"), Other("Untagged") })
        {
            Touch(game, other);
            Assert.True(other.activeInHierarchy);
            Assert.Equal("3 / 3", game.CheckText.text);
        }
    }

    [Fact]
    public void The_finish_completes_the_level_and_shows_the_panel_8_seconds_later()
    {
        var game = Play(0).game;
        foreach (var point in game.CheckPoint)
            Touch(game, point);
        // MissionCheck goes from 0 to 1 at Start and is raised to 2 by finishing level 0.
        Assert.Equal(("3 / 3", 2), (game.CheckText.text, PlayerPrefs.GetInt("MissionCheck")));
        var car = game.GetComponent<Rigidbody>();
        Assert.Equal((true, RigidbodyConstraints.FreezeAll), (car.isKinematic, car.constraints));
        Assert.Equal((false, true, true, false), (game.Arrow.activeSelf, game.WinPartical.activeSelf, game.Camera.activeSelf, game.PlayPanel.activeSelf));
        var timer = game.TimerText.text;
        // Fifteen half-second frames are 7.5 s, just short of 8; the next frame reaches 8 s.
        Engine.Play(0.5f, 15);
        Assert.False(game.LevelCompletePanel.activeSelf);
        Engine.Play(0.5f);
        // The timer text must be unchanged from when the finish was reached.
        Assert.Equal((true, true, 0.0001f, timer), (game.LevelCompletePanel.activeSelf, game.NextBtn.activeSelf, Time.timeScale, game.TimerText.text));
        Assert.Contains("ShowAdOnLevelCompleteOrPause", log.ToString());
    }

    [Theory]
    [InlineData(3, 4, 5)]
    [InlineData(3, 9, 9)]
    public void The_finish_unlocks_the_next_level_only_from_the_newest_one(int level, int before, int after)
    {
        PlayerPrefs.SetInt("MissionCheck", before);
        var game = Play(level).game;
        // CheckPoint.Last() is the Finish, so the level completes without the points before it
        // being touched.
        Touch(game, game.CheckPoint.Last());
        Assert.Equal(after, PlayerPrefs.GetInt("MissionCheck"));
    }

    [Theory]
    [InlineData(30, 31, 8, false)]
    [InlineData(5, 5, 26, true)]
    public void OnLevelComplete_hides_next_at_the_last_level_and_waits_longer_on_a_level_up(int level, int mission, int seconds, bool next)
    {
        PlayerPrefs.SetInt("MissionCheck", mission);
        var game = Play(level).game;
        game.OnLevelComplete();
        // seconds * 2 - 1 half-second frames end half a second short; for level 30 that is 15
        // frames, 7.5 s.
        Engine.Play(0.5f, seconds * 2 - 1);
        Assert.False(game.LevelCompletePanel.activeSelf);
        Engine.Play(0.5f);
        Assert.Equal((true, next), (game.LevelCompletePanel.activeSelf, game.NextBtn.activeSelf));
    }

    [Fact]
    public void The_timer_counts_down_each_second_and_ends_the_game_at_zero()
    {
        var game = Play(0).game;
        Engine.Play(0.5f, 2);
        Assert.Equal("60", game.TimerText.text);
        // With Play's first frame and the two half-second frames above, 60 s of frames have now
        // run, and the text reads 2.
        Engine.Play(1, 58);
        Assert.Equal(("2", false), (game.TimerText.text, game.GameOverPanel.activeSelf));
        Engine.Play(1);
        Assert.Equal((true, false, 0.0001f), (game.GameOverPanel.activeSelf, game.PlayPanel.activeSelf, Time.timeScale));
    }

    [Fact]
    public void Water_mutes_freezes_the_car_and_fails_the_level_3_1_seconds_later()
    {
        var game = Play(0).game;
        Touch(game, game.water);
        Assert.Equal((0f, false), (AudioListener.volume, game.PlayPanel.activeSelf));
        Engine.Play(0.1f);
        Assert.True(game.GetComponent<Rigidbody>().isKinematic);
        // Play's first frame came before the touch. After it, 0.1 s plus five half-second frames
        // make 2.6 s, and the sixth frame passes 3.1 s.
        Engine.Play(0.5f, 5);
        Assert.False(game.GameOverPanel.activeSelf);
        Engine.Play(0.5f);
        Assert.Equal((true, 0.0001f), (game.GameOverPanel.activeSelf, Time.timeScale));
        Assert.Contains("ShowAdOnLevelFail", log.ToString());
    }

    [Fact]
    public void The_snow_zone_brings_snow_sky_light_and_wind()
    {
        var game = Play(1).game;
        // The zone needs a collider for Touch; only its "snow" tag tells it apart from other
        // objects.
        var zone = new GameObject("SnowZone") { tag = "snow" };
        zone.AddComponent<Collider>();
        Touch(game, zone);
        Assert.Equal(("ShinySky", 0.1f), (RenderSettings.skybox.name, game.Directlght.intensity));
        Assert.True(game.SnowParticles.activeSelf);
        Assert.True(game.WindAndSnowSfx.isPlaying);
    }
}
