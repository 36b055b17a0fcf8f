/*
 * Plays runs of the game scene frame by frame and checks the clown's launch, steering, bouncing,
 * pickups, booster and game-over payout. Most tests clear the bars with LaunchedWithoutBars or
 * NoBars, so only the bars a test spawns can meet the clown. They then set its position and speed
 * with PlaceFalling or Hover and step with Engine.Frame, Frames or a wait command. Each 2 * 9.81f
 * / 60 term is the gravity the physics step adds over two frames.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : GameTest
{
    [Fact]
    public void TheClownWearsTheSelectedOutfit()
    {
        // The saved indices 3, 5 and 2 choose the Blue-Orange head, the Funky body and the Funky
        // legs, and the game-over panel shows the same outfit.
        PlayerPrefs.SetInt("SelectedHead", 3);
        PlayerPrefs.SetInt("SelectedBody", 5);
        PlayerPrefs.SetInt("SelectedLegs", 2);
        LoadGame();
        Assert.Equal("Textures/Cosmetics/Head/Blue-Orange Head", Get<SpriteRenderer>("Head").sprite.name);
        Assert.Equal("Textures/Cosmetics/Body/Funky Body", Get<SpriteRenderer>("Body").sprite.name);
        Assert.Equal("Textures/Cosmetics/Body/Funky Body Right Arm", Get<SpriteRenderer>("RightArm").sprite.name);
        Assert.Equal("Textures/Cosmetics/Legs/Funky Legs Left Leg", Get<SpriteRenderer>("LeftLeg").sprite.name);
        Run("shoot");
        Assert.Equal("Textures/Cosmetics/Head/Blue-Orange Head", Get<RawImage>("GameOverHead").texture.name);
        Assert.Equal("Textures/Cosmetics/Body/Funky Body Left Arm", Get<RawImage>("GameOverLeftArm").texture.name);
        Assert.Equal("Textures/Cosmetics/Legs/Funky Legs Right Leg", Get<RawImage>("GameOverRightLeg").texture.name);
    }

    [Fact]
    public void TheCannonLaunchesTheClownAndStartsTheCounters()
    {
        PlayerPrefs.SetInt("UpgradedCannon", 2);
        LaunchedWithoutBars();
        Assert.Null(GameObject.Find("Clown").transform.parent);
        // With UpgradedCannon at 2 the launch speed is 13 along the unit vector of (0.2, 0.6),
        // whose length is sqrt(0.04 + 0.36) = sqrt(0.4). The y part has also lost two frames of
        // gravity, about 0.33.
        Assert.Equal(13 * 0.2f / MathF.Sqrt(0.4f), Body.velocity.x, 3);
        Assert.Equal(13 * 0.6f / MathF.Sqrt(0.4f) - 2 * 9.81f / 60, Body.velocity.y, 3);
        Assert.Equal("0", TextOf("Clowney"));
        // After 125 frames the clock shows 0:02, the altimeter reads the clown's y plus 4.6, and
        // the camera sits on the clown at z = -10.
        Frames(125);
        Assert.Equal("0:02", TextOf("Clock"));
        Assert.Equal((Player.transform.position.y + 4.6f).ToString("F1") + " meters", TextOf("AltitudeMeter"));
        Assert.Equal(Player.transform.position.x, Camera.main.transform.position.x);
        Assert.Equal(Player.transform.position.y, Camera.main.transform.position.y);
        Assert.Equal(-10, Camera.main.transform.position.z);
    }

    [Fact]
    public void HoldingAHalfOfTheScreenSteersTheClownUpToItsTopSpeed()
    {
        PlayerPrefs.SetInt("UpgradedMovement", 1);
        LoadGame();
        NoBars();
        // Half a second of holding reaches the top speed of 6. Holding the other side reverses it
        // to -6, and releasing keeps that speed.
        Run("shoot", "hold right", "wait 0.5");
        Assert.Equal(6, Body.velocity.x, 3);
        Run("hold left", "wait 1.3");
        Assert.Equal(-6, Body.velocity.x, 3);
        Run("release", "wait 0.3");
        Assert.Equal(-6, Body.velocity.x, 3);
    }

    [Fact]
    public void LandingOnABarThrowsTheClownUpAndPaysItsColour()
    {
        LaunchedWithoutBars();
        PlaceFalling(0, 3);
        var bar = Spawn(p => p.platform, 0, 2.3f).GetComponent<BounceScript>();
        Engine.Frame();
        // A clown falling from y = 3 onto a bar at 2.3 is thrown up at 7 times the bar's
        // multiplier, gets the bar's clowneys and plays a bounce sound, and the bar is used up.
        Assert.Equal(7 * bar.BounceMultiplier, Body.velocity.y, 3);
        Assert.Equal(bar.Clooneys.ToString(), TextOf("Clowney"));
        Assert.StartsWith("Music/Bounce/Bounce", Get<AudioSource>("SoundEffects").LastOneShot.name);
        Assert.Equal(1, Stats.BouncesThisRun);
        Assert.Empty(All<BounceScript>());
    }

    [Fact]
    public void BarsClampTheLandingSpeedAndLetARisingClownThrough()
    {
        LaunchedWithoutBars();
        PlaceFalling(0, 3);
        Body.velocity = new Vector2(0, 1);
        Spawn(p => p.platform, 0, 2.3f);
        // A rising clown passes through and the bar stays. The speed only loses gravity, 1 - 2 *
        // 9.81 / 60 ≈ 0.67, which lies between 0.5 and 1.
        Frames(2);
        Assert.Single(All<BounceScript>());
        Assert.True(Body.velocity.y > 0.5f && Body.velocity.y < 1);

        NoBars();
        PlaceFalling(0, 3);
        Body.velocity = new Vector2(0, -20);
        var bar = Spawn(p => p.platform, 0, 2.3f).GetComponent<BounceScript>();
        Engine.Frame();
        // A fall at 20 per second is thrown back at 15 times the multiplier, not 20 times.
        Assert.Equal(15 * bar.BounceMultiplier, Body.velocity.y, 3);

        PlaceFalling(0, 3);
        bar = Spawn(p => p.platform, 0, 2.3f).GetComponent<BounceScript>();
        // A trampoline made a child of the bar adds 1.5 to the bar's multiplier and counts as one
        // trampoline this run.
        Spawn(p => p.trampoline, 0, 2.65f).transform.parent = bar.transform;
        Engine.Frame();
        Assert.Equal(7 * (bar.BounceMultiplier + 1.5f), Body.velocity.y, 3);
        Assert.Equal(1, Stats.TrampolinesThisRun);
    }

    [Fact]
    public void EachBarColourHasItsClowneysAndBounce()
    {
        LoadGame();
        NoBars();
        for (var i = 0; i < 200; i++)
            Spawn(p => p.platform, i % 20 - 10, i / 20);
        Engine.Frame();
        var colours = new[] { ("black", 1, 1f), ("lightBlue", 2, 1f), ("pink", 3, 1.1f), ("red", 4, 1.25f), ("yellow", 5, 1.5f) };
        var bars = All<BounceScript>();
        foreach (var bar in bars)
        {
            // A bar's clowneys, 1 to 5, fix its colour and bounce: for example, 4 means the red
            // sprite and a multiplier of 1.25.
            var (colour, clowneys, bounce) = colours.Single(c => c.Item2 == bar.Clooneys);
            Assert.Equal("Textures/bars/bar_" + colour, bar.GetComponent<SpriteRenderer>().sprite.name);
            Assert.Equal(bounce, bar.BounceMultiplier);
        }
        Assert.Equal(5, bars.Select(b => b.Clooneys).Distinct().Count());
    }

    [Fact]
    public void TheFirstLandingEverShowsTheBounceTutorial()
    {
        PlayerPrefs.SetInt("TutorialAimShootandMove", 1);
        Load("Bravoria scéne");
        NoBars();
        Run("shoot");
        PlaceFalling(0, 3);
        Spawn(p => p.platform, 0, 2.3f);
        Engine.Frame();
        // Only the aim tutorial is marked seen, so the first landing pauses at page 6 and marks
        // the bounce tutorial seen. Two Next taps close it and restore normal speed.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Tutorial page 6 of 11", TextOf("TutorialText"));
        Assert.Equal(1, PlayerPrefs.GetInt("TutorialBounceAndClowneys"));
        Run("tap Tutorial.Next");
        Assert.Equal("Tutorial page 7 of 11", TextOf("TutorialText"));
        Run("tap Tutorial.Next");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("TutorialPanel"));
    }

    [Fact]
    public void PickupsAddClowneysLiftFuelAndAirOnce()
    {
        PlayerPrefs.SetInt("ClowneyAmount", 2);
        PlayerPrefs.SetInt("UpgradedBaloon", 4);
        LaunchedWithoutBars();
        var at = Player.transform.position;
        Spawn(p => p.clooney, at.x, at.y);
        Spawn(p => p.fuelUp, at.x, at.y);
        Spawn(p => p.bubble, at.x, at.y);
        Frames(10);
        // With ClowneyAmount at 2, one coin shows 7. The fuel adds one booster charge, the bubble
        // sets oxygen to 60, and every pickup is gone once taken.
        Assert.Equal("7", TextOf("Clowney"));
        Assert.Equal("1", TextOf("BoosterText"));
        Assert.Equal(60, Player.GetComponent<PlayerMovement>().OxygenLevel);
        Assert.Empty(All<ClooneyController>());
        Assert.Empty(All<FuelUpController>());
        Assert.Empty(All<AirBubble>());

        at = Player.transform.position;
        var balloon = Spawn(p => p.baloon, at.x, at.y);
        Engine.Frame();
        // With UpgradedBaloon at 4, the clown and the balloon rise together at 22.
        Assert.Equal(new Vector2(0, 22), Body.velocity);
        Assert.Equal(new Vector2(0, 22), balloon.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Stats.BalloonsThisRun);
    }

    [Fact]
    public void TheBoosterSpendsAChargeToLiftTheClown()
    {
        PlayerPrefs.SetInt("RocketCharges", 2);
        PlayerPrefs.SetInt("RocketSpeed", 2);
        LaunchedWithoutBars();
        Assert.Equal("2", TextOf("BoosterText"));
        var before = Body.velocity.y;
        Run("tap RocketScript.RocketBoost");
        // RocketSpeed 2 adds 20 upward, less two frames of gravity. A tap during the two-second
        // cooldown spends nothing, and with no charges left a tap gives no lift.
        Assert.Equal(before + 20 - 2 * 9.81f / 60, Body.velocity.y, 3);
        Assert.Equal("1", TextOf("BoosterText"));
        Assert.False(Get<Button>("BoosterButton").interactable);
        Assert.True(Get<ParticleSystem>("Rocket").isPlaying);
        Run("tap RocketScript.RocketBoost");
        Assert.Equal("1", TextOf("BoosterText"));
        Run("wait 2");
        Assert.True(Get<Button>("BoosterButton").interactable);
        Run("tap RocketScript.RocketBoost");
        Assert.Equal("0", TextOf("BoosterText"));
        Run("wait 2");
        before = Body.velocity.y;
        Run("tap RocketScript.RocketBoost");
        Assert.Equal(before - 2 * 9.81f / 60, Body.velocity.y, 3);
    }

    [Fact]
    public void LandingInTheTubPaysABonusInThatRunOnly()
    {
        LaunchedWithoutBars();
        PlaceFalling(4, -2.5f);
        // Dropped at x = 4 the clown lands in the tub. After the restart, x = -4 misses it,
        // showing that the 20-clowney bonus and its text belonged to that run only.
        while (!Stats.LandedInBath)
            Engine.Frame();
        Assert.True(Get<ParticleSystem>("Tub").isPlaying);
        Run("wait 1.5");
        Assert.Equal(20, Stats.Clowneys);
        Assert.Equal("Bonus", TextOf("unlocked"));
        Assert.Equal("Bathtub Landing", TextOf("unlocks"));

        Run("tap GameManager.Restart");
        NoBars();
        Run("shoot");
        PlaceFalling(-4, -2.5f);
        Run("wait 1.5");
        Assert.Equal(0, Stats.Clowneys);
        Assert.Equal("", TextOf("unlocks"));
    }

    [Fact]
    public void GameOverPaysTheRunsProfitWithTheSponsoringBonus()
    {
        PlayerPrefs.SetFloat("Clowneys", 100);
        PlayerPrefs.SetInt("ClowneyMultiplier", 2);
        LaunchedWithoutBars();
        Spawn(p => p.clooney, Player.transform.position.x, Player.transform.position.y);
        // Hovering at 15.5 gives 15.5 + 4.6 = 20.1, counted as 20 metres. With ClowneyMultiplier 2
        // the profit is (5 + floor(time * 3)) * 1.1: a time of 7 gives 26 * 1.1 = 28.6, so 100
        // becomes 128.6 and the panel shows 28.
        Hover(15.5f, 5);
        Run("wait 4");
        Assert.Equal(20, Stats.HeightReached);
        Assert.InRange(Stats.Time, 6, 8);
        var profit = (5 + Mathf.Floor(Stats.Time * 3f)) * 1.1f;
        Assert.Equal(100 + profit, Stats.Wallet);
        Assert.Equal(Stats.Wallet, PlayerPrefs.GetFloat("Clowneys"));
        Assert.Equal(new Vector3(0.92f, 0.62f, 1), GameObject.Find("GameOver").transform.localScale);
        Assert.Equal("5 Clowneys", TextOf("clowneysamount"));
        Assert.Equal(Mathf.Floor(profit) + " Clowneys", TextOf("totalamount"));
        Assert.Equal("Music/Game Over/Game Over", Camera.main.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void ReachingTwoHundredFiftyMetresUnlocksTheRocketAndKeepsTheBestHeight()
    {
        LaunchedWithoutBars();
        // A short hover at 250 gives 250 + 4.6 = 254.6, saved as 254, which unlocks the rocket and
        // completes achievement 50. A later short run leaves that best untouched and shows no
        // unlock.
        Hover(250, 0.1f);
        Run("wait 8");
        Assert.Equal(1, PlayerPrefs.GetInt("RocketUnlocked"));
        Assert.Equal("Rocket Unlocked", TextOf("unlocks"));
        Assert.Equal(254, PlayerPrefs.GetInt("HeighestHight"));
        Assert.Equal(100, Social.Progress["YOUR_ACHIEVEMENT_ID_50"]);

        Run("tap GameManager.Restart");
        NoBars();
        Run("shoot", "wait 4");
        Assert.True(Stats.HeightReached < 10);
        Assert.Equal(254, PlayerPrefs.GetInt("HeighestHight"));
        Assert.Equal("", TextOf("unlocks"));
    }
}
