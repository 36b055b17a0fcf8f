/*
 * Drives whole game runs to check the world around the clown: which bars and items are spawned
 * ahead, penguin splats, the fish bowl and oxygen above 800 metres, the moon ending and infinite
 * mode. Tests seed PlayerPrefs, launch the clown and then move or hold it at set heights for set
 * times, asserting on objects in the scene, Stats, time scale and UI.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void TheWorldFillsAheadOfTheClown()
    {
        PlayerPrefs.SetInt("RocketCharges", 1);
        PlayerPrefs.SetInt("TutorialAir", 1);
        LoadGame();
        // Eight bars exist before the shot; hovering at 300 must grow that to 30, all within 15 of
        // the clown's height.
        Assert.Equal(8, All<BounceScript>().Length);
        Run("shoot");
        Hover(300, 120);
        Assert.Equal(30, All<BounceScript>().Length);
        Assert.All(All<BounceScript>(), b => Assert.InRange(b.transform.position.y, 285, 315));
        Assert.NotEmpty(All<ClooneyController>());
        Assert.NotEmpty(All<BaloonController>());
        Assert.NotEmpty(All<FuelUpController>());
        Assert.NotEmpty(All<PenguinController>());
        // Clouds are counted by sprite name prefix so the count can be taken again after moving
        // higher.
        Func<int> countClouds = () => All<SpriteRenderer>().Count(r => r.sprite != null && r.sprite.name.StartsWith("Textures/Clouds/cloud_"));
        var clouds = countClouds();
        Assert.True(clouds > 0);
        Assert.Empty(All<AirBubble>());
        var penguins = All<PenguinController>().Length;

        // At least one bar carries a child object.
        Assert.Contains(All<BounceScript>(), b => b.transform.childCount > 0);
        Assert.DoesNotContain(All<SpriteRenderer>(), r => r.gameObject.name == "Star");
        // Stars appear only after climbing to 900, where the cloud and penguin counts must stay
        // unchanged.
        Hover(900, 10);
        Assert.Contains(All<SpriteRenderer>(), r => r.gameObject.name == "Star");
        Assert.Equal(clouds, countClouds());
        Assert.Equal(penguins, All<PenguinController>().Length);
        // Air bubbles stay absent outside infinite mode, even at 900.
        Assert.Empty(All<AirBubble>());
        Assert.All(All<BounceScript>(), b => Assert.InRange(b.transform.position.y, 875, 915));
    }

    [Fact]
    public void ABarUnderTheGroundGoesAwayAndOffTheCount()
    {
        LoadGame();
        // A bar placed under the ground is added to the counter by hand; after two frames it must
        // be gone and the counter back in step with the bars left.
        Spawn(p => p.platform, 0, -6);
        Populator.CurrentPlatformAmount++;
        Frames(2);
        Assert.Equal(All<BounceScript>().Length, Populator.CurrentPlatformAmount);
    }

    [Fact]
    public void PenguinsFlyAtTheClownAndCoverTheScreenOnceAtATime()
    {
        PlayerPrefs.SetInt("BirdPooUpgrade", 2);
        LaunchedWithoutBars();
        // Zeroing gravity and velocity holds the clown still so only the penguin moves.
        Body.gravityScale = 0;
        Body.velocity = new Vector2(0, 0);
        var penguin = Spawn(p => p.penguin, Player.transform.position.x + 2, Player.transform.position.y);
        Frames(20);
        // After 20 frames the gap from the start of 2 must be 2 - 0.6 = 1.4, compared to two
        // decimal places.
        Assert.Equal(2 - 20 * 1.8f / 60, penguin.transform.position.x - Player.transform.position.x, 2);
        Frames(20);
        var poo = Get<CanvasGroup>("BirdSplat");
        Assert.Equal(1, poo.alpha);
        Assert.Equal(1, Stats.PenguinsThisRun);
        // A second penguin hitting while the splat shows must not raise the count above 1.
        Spawn(p => p.penguin, Player.transform.position.x - 0.5f, Player.transform.position.y);
        Frames(2);
        Assert.Equal(1, Stats.PenguinsThisRun);
        // The splat stays fully visible at 9.5 seconds and is gone by 10.
        Run("wait 9.5");
        Assert.Equal(1, poo.alpha);
        Run("wait 0.5");
        Assert.Equal(0, poo.alpha);
    }

    [Fact]
    public void TheFishBowlGivesAirAboveEightHundredMetres()
    {
        PlayerPrefs.SetInt("UpgradeAirLevel", 1);
        LaunchedWithoutBars();
        var movement = Player.GetComponent<PlayerMovement>();
        Hover(850, 1.1f);
        Assert.Equal(1, Get<CanvasGroup>("RemainingAirTime").alpha);
        Assert.Equal("Textures/fishbowl", Get<SpriteRenderer>("Fishbowl").sprite.name);
        // After 1.1 seconds above 850 with the fish bowl, oxygen is between 48 and 49 and shown as
        // m:ss.
        Assert.InRange(movement.OxygenLevel, 48, 49);
        Assert.Equal(TimeSpan.FromSeconds(movement.OxygenLevel).ToString(@"m\:ss"), TextOf("RemainingAirTime"));
        // Stepping in 0.1 second hovers stops once oxygen is 16 or less, before the glow starts;
        // one more second starts it.
        while (movement.OxygenLevel > 16)
            Hover(850, 0.1f);
        Assert.Null(Get<Animator>("GlowContainer").Last);
        Assert.True(Player.GetComponent<BoxCollider2D>().enabled);
        Hover(850, 1);
        Assert.Equal("Glow", Get<Animator>("GlowContainer").Last);
        // Sixteen more seconds drain oxygen to 0 and disable the clown's collider; dropping back
        // to 500 removes the fish bowl sprite.
        Hover(850, 16);
        Assert.Equal(0, movement.OxygenLevel);
        Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
        Hover(500, 1.1f);
        Assert.Null(Get<SpriteRenderer>("Fishbowl").sprite);
    }

    [Fact]
    public void WithoutAFishBowlTheClownSuffocatesAndFallsThroughTheBars()
    {
        LaunchedWithoutBars();
        Hover(850, 1.1f);
        // The first time above 850 without a fish bowl, the game pauses on tutorial page 10,
        // unlocks the helmet and starts the glow; two Next taps resume it.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Tutorial page 10 of 11", TextOf("TutorialText"));
        Assert.Equal(1, Stats.HelmetUnlocked);
        Assert.Equal("Glow", Get<Animator>("GlowContainer").Last);
        Run("tap Tutorial.Next", "tap Tutorial.Next");
        Assert.Equal(1, Time.timeScale);
        // With its collider off the falling clown keeps a downward velocity through a bar just
        // below it, and that bar stays.
        PlaceFalling(0, 853);
        Spawn(p => p.platform, 0, 852.3f);
        Frames(5);
        Assert.True(Body.velocity.y < 0);
        Assert.Single(All<BounceScript>());

        // After a restart the height is reached again without a pause, and the collider is still
        // disabled.
        Run("tap GameManager.Restart");
        NoBars();
        Run("shoot");
        Hover(850, 1.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Player.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void LandingOnTheMoonCompletesTheGameAndAUfoTakesTheClown()
    {
        PlayerPrefs.SetInt("UpgradeAirLevel", 1);
        LaunchedWithoutBars();
        PlaceFalling(0, 1003.6f);
        Frames(10);
        // Landing on the moon records CompletedGame and stops the clown; a single UFO has carried
        // it off five seconds later.
        Assert.Equal(1, PlayerPrefs.GetInt("CompletedGame"));
        Assert.Equal(new Vector2(0, 0), Body.velocity);
        var ufo = All<UfoController>().Single();
        Run("wait 5");
        Assert.Equal(ufo.transform.position, Player.transform.position);
        Assert.False(Player.GetComponent<PlayerMovement>().Launched);
        // The end screen shows CompletedStage at its set scale, hides GameOver at zero scale and
        // moves the clown under CompletedStage.
        Assert.Equal(new Vector3(0.92f, 0.62f, 1), GameObject.Find("CompletedStage").transform.localScale);
        Assert.Equal(new Vector3(0, 0, 1), GameObject.Find("GameOver").transform.localScale);
        Assert.Equal(GameObject.Find("CompletedStage").transform, GameObject.Find("GameOverClown").transform.parent);

        Run("tap GameManager.GoToMainScreen");
        // Completing the game makes the Infinite button on the main menu interactable.
        Assert.True(Get<Button>("Infinite").interactable);
    }

    [Fact]
    public void InfiniteModeHasNoMoonNorCoinsButAirBubblesAndALeaderboard()
    {
        PlayerPrefs.SetInt("TutorialAir", 1);
        PlayerPrefs.SetInt("TutorialAimShootandMove", 1);
        PlayerPrefs.SetInt("CompletedGame", 1);
        Load("MainMenu");
        // Infinite mode is reached from the main menu with both tutorials marked done so no pause
        // interrupts the run.
        Run("tap MainScreen.GoToUpgradeScreenInfinite", "tap GameManager.Restart", "shoot");
        Assert.False(Get<CircleCollider2D>("Moon").enabled);
        Hover(900, 20);
        Assert.NotEmpty(All<AirBubble>());
        Assert.Empty(All<ClooneyController>());
        // Disabling the Populator stops new spawns so the clown can fall straight to 0 and end the
        // run.
        Camera.main.GetComponent<Populator>().enabled = false;
        Hover(0, 0.1f);
        Run("wait 3");
        Assert.Equal("Reached", TextOf("ClowneysTag"));
        // The end screen reports the height reached, 904, and the same score is posted to the
        // leaderboard.
        Assert.Equal("904 Meters", TextOf("clowneysamount"));
        Assert.Equal(904, Social.Scores["YOUR_LEADERBOARD_ID"]);
    }
}
