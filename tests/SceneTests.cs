/*
 * Checks behaviour shared across the scenes: Escape, the settings menu, the leaderboard,
 * achievement reports, the highscore line, the music and the first-game tutorial. The GameTest
 * constructor empties the Social and PlayGamesPlatform dictionaries, so each test sees only the
 * reports it caused itself.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTests : GameTest
{
    [Fact]
    public void EscapePausesAndAgainQuits()
    {
        LoadGame();
        var quit = GameObject.Find("Quit").transform;
        // The first Escape pauses the game and shows the quit panel, and CancelQuit hides it and
        // resumes. During a run, two presses request a quit after saving the wallet.
        Run("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new Vector3(1, 1, 1), quit.localScale);
        Run("tap GameManager.CancelQuit");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, 0), quit.localScale);
        Run("shoot", "wait 1", "key Escape", "key Escape");
        Assert.True(Engine.QuitRequested);
        Assert.Equal(1, Stats.Time);
        Assert.Equal(Stats.Wallet, PlayerPrefs.GetFloat("Clowneys"));
    }

    [Fact]
    public void SettingsMenuKeepsTheVolumes()
    {
        LoadGame();
        Run("tap GameManager.ShowMenu");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Get<CanvasGroup>("Menu").alpha);
        // The sliders are set directly and then read by the VolumeSliders tap. After a restart
        // their values come back from the MusicVolume and SoundsVolume preferences.
        Get<Slider>("MusicSlider").value = 0.5f;
        Get<Slider>("SoundsSlider").value = 0.25f;
        Run("tap GameManager.VolumeSliders", "tap GameManager.HideMenu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("Menu").transform.localScale);
        Assert.Equal(0.5f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.25f, Get<AudioSource>("SoundEffects").volume);

        Run("tap GameManager.Restart", "tap GameManager.ShowMenu");
        Assert.Equal(0.5f, Get<Slider>("MusicSlider").value);
        Assert.Equal(0.25f, Get<Slider>("SoundsSlider").value);
        Run("tap GameManager.HideMenu");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundsVolume"));
        Assert.Equal(0.5f, Camera.main.GetComponent<AudioSource>().volume);
        Assert.Equal(0.25f, Get<AudioSource>("SoundEffects").volume);
    }

    [Fact]
    public void TheLeaderboardShowsTheBestScore()
    {
        Load("UpgradeScene");
        Run("tap AchievementProgress.SubmitScore 120", "tap AchievementProgress.SubmitScore 80");
        var console = Console.Out;
        var output = new StringWriter();
        // The leaderboard prints to the console, so the output is captured here and the old writer
        // is restored in finally, even if the tap throws. Of 120 and 80, only the higher score is
        // kept.
        Console.SetOut(output);
        try
        {
            Run("tap GameManager.ShowLeaderboard");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("YOUR_LEADERBOARD_ID: best 120", output.ToString());
    }

    [Fact]
    public void EveryAchievementIsReported()
    {
        PlayerPrefs.SetInt("AlphaPlayer", 1);
        PlayerPrefs.SetInt("BetaPlayer", 1);
        PlayerPrefs.SetInt("FishbowlUnlocked", 1);
        LoadGame();
        // Substring(20) drops the "YOUR_ACHIEVEMENT_ID_" prefix, so the three flags must report
        // 48, 49 and 51.
        Assert.Equal(new[] { "48", "49", "51" }, Social.Progress.Keys.Select(id => id.Substring(20)).OrderBy(id => id));
        Run("tap AchievementProgress.BouncesInASingleRun 60");
        Assert.True(Social.Progress.ContainsKey("YOUR_ACHIEVEMENT_ID_34"));
        Assert.False(Social.Progress.ContainsKey("YOUR_ACHIEVEMENT_ID_35"));
        // Taps every public method that AchievementProgress declares, passing 2000 to those that
        // take an argument. Together, the progress and step reports must cover ids 01 to 53
        // exactly.
        foreach (var method in typeof(AchievementProgress).GetMethods().Where(m => m.DeclaringType == typeof(AchievementProgress)))
            Run("tap AchievementProgress." + method.Name + (method.GetParameters().Length > 0 ? " 2000" : ""));
        var reported = Social.Progress.Keys.Concat(PlayGamesPlatform.Instance.Steps.Keys).OrderBy(id => id);
        Assert.Equal(Enumerable.Range(1, 53).Select(i => "YOUR_ACHIEVEMENT_ID_" + i.ToString("D2")), reported);
        Assert.All(Social.Progress.Values, progress => Assert.Equal(100, progress));
        Assert.Equal(2000, PlayGamesPlatform.Instance.Steps["YOUR_ACHIEVEMENT_ID_13"]);
        Assert.Equal(1, PlayGamesPlatform.Instance.Steps["YOUR_ACHIEVEMENT_ID_01"]);
    }

    [Fact]
    public void TheHighscoreLineFollowsTheClownAtTheBestHeight()
    {
        LoadGame();
        // With no saved best the line waits at y = -10. With a best of 120 it stays at that height
        // and follows the clown's x.
        Assert.Equal(new Vector3(0.2f, -10, 0), GameObject.Find("HighscoreLine").transform.position);
        PlayerPrefs.SetInt("HeighestHight", 120);
        LoadGame();
        NoBars();
        Run("shoot", "wait 0.5");
        Assert.Equal(new Vector3(Player.transform.position.x, 120, 0), GameObject.Find("HighscoreLine").transform.position);
        Assert.Equal("Highscore:\r\n 120 meters", Get<TextMesh>("HighscoreText").text);
    }

    [Fact]
    public void EverySceneWithAGameManagerPlaysATrackAtTheSavedVolume()
    {
        PlayerPrefs.SetFloat("MusicVolume", 0.3f);
        foreach (var level in new[] { "UpgradeScene", "cosmetics", "Bravoria scéne" })
        {
            Load(level);
            var music = Camera.main.GetComponent<AudioSource>();
            // Each of these scenes plays one of three tracks at the saved music volume of 0.3.
            Assert.Contains(music.clip.name, new[] { "Music/Dog", "Music/Meatball", "Music/Run" });
            Assert.True(music.isPlaying);
            Assert.Equal(0.3f, music.volume);
        }
    }

    [Fact]
    public void TheFirstGameShowsTheTutorialOnce()
    {
        Load("Bravoria scéne");
        // A first game pauses on page 1 with the UI scaled to zero. The third Next tap closes the
        // tutorial, shows the UI, resumes play and marks it seen, so the next load starts
        // unpaused.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Tutorial page 1 of 11", TextOf("TutorialText"));
        Assert.Equal(new Vector3(0, 0, 0), GameObject.Find("UI").transform.localScale);
        Run("tap Tutorial.Next", "tap Tutorial.Next");
        Assert.Equal("Tutorial page 3 of 11", TextOf("TutorialText"));
        Run("tap Tutorial.Next");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("TutorialPanel"));
        Assert.Equal(new Vector3(1, 1, 1), GameObject.Find("UI").transform.localScale);
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialAimShootandMove"));

        Load("Bravoria scéne");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("TutorialPanel"));
    }

    [Fact]
    public void PreviousOnTheFirstTutorialPageLeavesTheGameAtNormalSpeed()
    {
        Load("Bravoria scéne");
        Run("tap Tutorial.Previous");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("tap MainScreen.GoToUpgradeScreen", "tap GameManager.Restart", "shoot", "wait 1");
        // Leaving the tutorial for the menu must not leave time stopped, so after a second the
        // clown is no longer at (0.2, -3.4).
        Assert.NotEqual(new Vector3(0.2f, -3.4f, 0), Player.transform.position);
    }
}
