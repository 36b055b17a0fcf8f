/*
 * Checks the menu scenes by loading a scene, sending tap commands through Program.Run, and
 * asserting on the next scene loaded, the texts shown and the Stats and preference values left
 * behind. Each test starts from the reset in the GameTest constructor, so any preference a test
 * relies on, such as CompletedGame, is written before Load.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuBannerCountsTheDaysAndSlides()
    {
        Load("MainMenu");
        // The deadline has passed, so days is negative and the banner reads, for example, "Alpha
        // ends in -3 days!".
        var days = (new DateTime(2015, 9, 19) - DateTime.Now).Days;
        Assert.True(days < 0);
        Assert.Equal("Alpha ends in " + days + " days!", TextOf("AlphaText"));
        var banner = GameObject.Find("AlphaText").transform;
        Assert.Equal(new Vector3(298, 602, 0), banner.position);
        // The banner moves 2 units left and 2 up each frame: 112 frames carry it 224 units, from
        // (298, 602) to (74, 826), and the next frame puts it back at (300, 600).
        Frames(112);
        Assert.Equal(new Vector3(74, 826, 0), banner.position);
        Frames(1);
        Assert.Equal(new Vector3(300, 600, 0), banner.position);
    }

    [Fact]
    public void MainMenuButtonsLoadTheirScenes()
    {
        Load("MainMenu");
        // Without the CompletedGame preference the infinite button is disabled, and tapping its
        // handler anyway neither changes the scene nor turns on InfiniteMode.
        Assert.False(Get<Button>("Infinite").interactable);
        Run("tap MainScreen.GoToUpgradeScreenInfinite");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        foreach (var (button, level) in new[] { ("GoToUpgradeScreen", "UpgradeScene"), ("GoToTutorial", "tutorial"), ("GoToCosmetics", "cosmetics") })
        {
            Load("MainMenu");
            Run("tap MainScreen." + button);
            Assert.Equal(level, Application.loadedLevelName);
        }
        Assert.False(Stats.InfiniteMode);
    }

    [Fact]
    public void InfiniteButtonWorksOnceTheGameIsCompleted()
    {
        PlayerPrefs.SetInt("CompletedGame", 1);
        Load("MainMenu");
        Assert.True(Get<Button>("Infinite").interactable);
        Run("tap MainScreen.GoToUpgradeScreenInfinite");
        Assert.Equal("UpgradeScene", Application.loadedLevelName);
        Assert.True(Stats.InfiniteMode);
    }

    [Fact]
    public void TutorialPagesTurnAndLeadToTheShop()
    {
        Load("tutorial");
        Run("tap Tutorial.Next");
        Assert.Equal("Tutorial page 2 of 11", TextOf("TutorialText"));
        Assert.Equal("Tutorial/page_2", Get<Image>("TutorialImage").sprite.name);
        Run("tap Tutorial.Previous");
        Assert.Equal("Tutorial page 1 of 11", TextOf("TutorialText"));
        Run("tap Tutorial.Previous");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Load("tutorial");
        Stats.Wallet = 42;
        // Ten taps go from page 1 to page 11. The eleventh tap leaves the tutorial for the shop
        // and saves the wallet as the Clowneys preference.
        Run(Enumerable.Repeat("tap Tutorial.Next", 10).ToArray());
        Assert.Equal("Tutorial page 11 of 11", TextOf("TutorialText"));
        Run("tap Tutorial.Next");
        Assert.Equal("UpgradeScene", Application.loadedLevelName);
        Assert.Equal(42, PlayerPrefs.GetFloat("Clowneys"));
    }

    [Fact]
    public void SceneButtonsLoadTheirScenes()
    {
        foreach (var (button, level) in new[] { ("Restart", "Bravoria scéne"), ("GoToMainScreen", "MainMenu"), ("UpgradeScreen", "UpgradeScene") })
        {
            LoadGame();
            Run("tap GameManager." + button);
            Assert.Equal(level, Application.loadedLevelName);
        }
    }
}
