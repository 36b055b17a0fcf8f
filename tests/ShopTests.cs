/*
 * Exercises the upgrade shop and the cosmetics screen end to end by seeding PlayerPrefs, loading a
 * scene, tapping UI handlers through Run and then checking on-screen text, sprites, the shared
 * Stats object and what was written back to PlayerPrefs. Each test sets its prefs before Load, so
 * the scene starts from those saved values. Prices, ranks and locks are pinned as exact strings
 * and numbers, so a change to any price table or label shows up here.
 */
using System.Linq;
using Assets.Resources.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : GameTest
{
    [Fact]
    public void BuyingAnUpgradeRaisesItsRankForItsCost()
    {
        // Seeded before Load so the scene reads a 500 wallet on start, which the first assertion
        // confirms as text.
        PlayerPrefs.SetFloat("Clowneys", 500);
        Load("UpgradeScene");
        Assert.Equal("500", TextOf("Clowney"));
        Run("tap UpgradeManager.SelectUpgrade 0");
        Assert.Equal("Cannoneer", TextOf("UpgradeName"));
        Assert.Equal("Current rank: 0", TextOf("CurrentRank"));
        Assert.Equal("Allows you to jump higher", TextOf("Description"));
        // Rank 0 costs 150; after buying, 500 - 150 leaves 350 and the next rank shows 300.
        Assert.Equal("150", TextOf("NextRankCost"));
        Run("tap UpgradeManager.BuyUpgrade");
        Assert.Equal(1, Stats.CannonLevel);
        Assert.Equal("350", TextOf("Clowney"));
        Assert.Equal("Current rank: 1", TextOf("CurrentRank"));
        Assert.Equal("300", TextOf("NextRankCost"));
        // The purchase must reach PlayerPrefs as well as Stats, both the rank under UpgradedCannon
        // and the reduced wallet under Clowneys.
        Assert.Equal(1, PlayerPrefs.GetInt("UpgradedCannon"));
        Assert.Equal(350, PlayerPrefs.GetFloat("Clowneys"));
    }

    [Fact]
    public void UpgradeCostsRanksAndLocks()
    {
        // A 9000 wallet is deliberately 1000 short of the 10000 Sponsoring rank, so the purchase
        // must be refused.
        PlayerPrefs.SetFloat("Clowneys", 9000);
        PlayerPrefs.SetInt("UpgradedMovement", 10);
        PlayerPrefs.SetInt("ClowneyMultiplier", 1);
        Load("UpgradeScene");
        Run("tap UpgradeManager.SelectUpgrade 4");
        Assert.Equal("Sponsoring", TextOf("UpgradeName"));
        Assert.Equal("Receive 10% more Clowneys at the end of each game", TextOf("Description"));
        Assert.Equal("10000", TextOf("NextRankCost"));
        Run("tap UpgradeManager.BuyUpgrade");
        // A refused buy leaves both the wallet and the multiplier exactly as seeded.
        Assert.Equal(9000, Stats.Wallet);
        Assert.Equal(1, Stats.ClowneyMultiplier);

        Run("tap UpgradeManager.SelectUpgrade 1");
        // With the movement rank saved at 10, selecting it still shows the panel, but with the
        // locked movement icon and its own text.
        Assert.Null(GameObject.Find("LockedItems"));
        Assert.Equal("Textures/UpgradeScreen/move_upgrade_locked", Get<Image>("UpgradeInfo").sprite.name);
        Assert.Equal("You're like an angel, such elegance!", TextOf("Description"));

        // Upgrades 5 and 6 share one 250 meter unlock message and differ only in the icon name
        // spliced into the sprite path.
        foreach (var (upgrade, icon) in new[] { (5, "charges"), (6, "rocket") })
        {
            Run("tap UpgradeManager.SelectUpgrade " + upgrade);
            Assert.Null(GameObject.Find("LockedItems"));
            Assert.Equal("Unlock this upgrade by reaching 250 meters", TextOf("Description"));
            Assert.Equal("Textures/UpgradeScreen/" + icon + "_upgrade_locked", Get<Image>("UpgradeInfo").sprite.name);
        }
        // Without RocketUnlocked and FishbowlUnlocked the charges button has no sprite and no
        // Helmet object exists; the next test flips both prefs.
        Assert.Null(Get<Image>("RocketChargesUpgrade").sprite);
        Assert.Null(GameObject.Find("Helmet"));
    }

    [Fact]
    public void RocketAndFishBowlUpgradesOpenOnceUnlocked()
    {
        PlayerPrefs.SetInt("RocketUnlocked", 1);
        PlayerPrefs.SetInt("FishbowlUnlocked", 1);
        Load("UpgradeScene");
        Assert.Equal("Textures/UpgradeScreen/charges_upgrade", Get<Image>("RocketChargesUpgrade").sprite.name);
        Assert.Equal("Textures/UpgradeScreen/rocket_upgrade", Get<Image>("RocketSpeedUpgrade").sprite.name);
        Assert.NotNull(GameObject.Find("Helmet"));
        Run("tap UpgradeManager.SelectUpgrade 5");
        Assert.Equal("Increase the amount of Rocket Charges to 1", TextOf("Description"));
        Assert.Equal("5000", TextOf("NextRankCost"));
    }

    [Fact]
    public void WalletIsHiddenInInfiniteMode()
    {
        PlayerPrefs.SetInt("CompletedGame", 1);
        Load("MainMenu");
        Run("tap MainScreen.GoToUpgradeScreenInfinite");
        Assert.False(Get<Text>("Clowney").enabled);
        Assert.False(Get<Image>("ClowneyIcon").enabled);
    }

    [Fact]
    public void EverySavedStatIsLoadedBack()
    {
        Load("tutorial");
        var saved = ("Wallet CannonLevel MovementLevel BaloonLevel RocketCharges RocketUnlocked HelmetUnlocked RocketSpeed "
            + "CannonConfetti ClowneyAmount ClowneyMultiplier BirdPooUpgrade HelmetUpgrade HeightHighScore TutorialAir "
            + "TutorialAimShootandMove TutorialBounceAndClowneys TutorialRocket SelectedHead SelectedBody SelectedLegs "
            + "AbrahamHead AbrahamSunglassesHead BasicHead BikerHead BlueOrangeHead GreenRedHead IrishHead LionHead NoHatHead "
            + "SunglassesHead YetiHead AlienHead AbrahamBody BasicBody BikerBody FunkyBody IrishBody LionBody AlienBody "
            + "AbrahamLegs BasicLegs BikerLegs FunkyLegs IrishLegs LionLegs AlienLegs").Split(' ');
        for (var i = 0; i < saved.Length; i++)
        {
            var property = typeof(Stats).GetProperty(saved[i]);
            // Each property gets a distinct value, i + 2, boxed as int or float to match its type,
            // so two stats sharing a key would load the wrong number.
            property.SetValue(Stats, property.PropertyType == typeof(int) ? (object)(i + 2) : (float)(i + 2));
        }
        Camera.main.GetComponent<PlayerPrefsManager>().SavePrefs();
        // Clearing the private static instance field drops the in-memory Stats, so the check after
        // the next load cannot pass from the old object.
        typeof(Stats).GetField("instance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).SetValue(null, null);

        Load("UpgradeScene");
        for (var i = 0; i < saved.Length; i++)
            Assert.Equal((float)(i + 2), System.Convert.ToSingle(typeof(Stats).GetProperty(saved[i]).GetValue(Stats)));
        // BetaPlayer is never set in this test yet must read 1 after the load.
        Assert.Equal(1, Stats.BetaPlayer);
    }

    [Fact]
    public void OldSavesAreRefundedAndReset()
    {
        PlayerPrefs.SetFloat("Clowneys", 100);
        PlayerPrefs.SetInt("UpgradedCannon", 12);
        PlayerPrefs.SetInt("UpgradedMovement", 3);
        PlayerPrefs.SetInt("GravityLevel", 2);
        Load("UpgradeScene");
        // Expected wallet is 100 + 150 + 9900 + 450 = 10600.
        Assert.Equal(100 + 150 + 150 * 66 + 150 * 3, Stats.Wallet);
        Assert.Equal(0, Stats.CannonLevel);
        Assert.Equal(0, Stats.MovementLevel);
        // GetInt returning the -1 default shows the GravityLevel key was deleted, not merely set
        // to zero.
        Assert.Equal(-1, PlayerPrefs.GetInt("GravityLevel", -1));
        // Loading a second time must not refund again; the wallet stays at 10600.
        Load("UpgradeScene");
        Assert.Equal(100 + 150 + 150 * 66 + 150 * 3, Stats.Wallet);
    }

    [Fact]
    public void BuyingAnOutfitTakesItsPriceAndWearsIt()
    {
        PlayerPrefs.SetFloat("Clowneys", 2000);
        Load("cosmetics");
        Assert.Equal("2000", TextOf("UserClowneys"));
        Assert.Equal("0", TextOf("ClownCost"));
        // Two BodyLeft taps from the starting body land on the Funky Body, whose arm textures
        // change with it.
        Run("tap CosmeticsManager.ButtonClicked BodyLeft", "tap CosmeticsManager.ButtonClicked BodyLeft");
        Assert.Equal("Textures/Cosmetics/Body/Funky Body", Get<RawImage>("BodyDefault").texture.name);
        Assert.Equal("Textures/Cosmetics/Body/Funky Body Left Arm", Get<RawImage>("LeftArmDefault").texture.name);
        Assert.Equal("1000", TextOf("BodyCost"));
        Assert.Equal("Textures/Cosmetics/pricetag", Get<RawImage>("BodyPriceTag").texture.name);
        Assert.Equal("Textures/Cosmetics/buybutton", Get<Image>("BuyButton").sprite.name);
        Run("tap CosmeticsManager.Buy");
        Assert.Equal("1000", TextOf("UserClowneys"));
        Assert.Equal(1, PlayerPrefs.GetInt("FunkyBody"));
        // Buying both marks FunkyBody as owned and selects it, stored as body index 5.
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedBody"));
        // An owned part shows no price, a bought price tag and the select button in place of buy.
        Assert.Equal("", TextOf("BodyCost"));
        Assert.Equal("Textures/Cosmetics/pricetagboughtflipped", Get<RawImage>("BodyPriceTag").texture.name);
        Assert.Equal("Textures/Cosmetics/selectButton", Get<Image>("BuyButton").sprite.name);
    }

    [Fact]
    public void CosmeticsWrapAndCostTooMuchForAThinWallet()
    {
        PlayerPrefs.SetFloat("Clowneys", 500);
        Load("cosmetics");
        // One right tap on legs and one on head both reach the Abraham parts, adding up to a 20000
        // total.
        Run("tap CosmeticsManager.ButtonClicked LegsRight", "tap CosmeticsManager.ButtonClicked HeadRight");
        Assert.Equal("Textures/Cosmetics/Legs/Abraham Legs Right Leg", Get<RawImage>("RightLegDefault").texture.name);
        Assert.Equal("Textures/Cosmetics/Head/Abraham Head", Get<RawImage>("HeadDefault").texture.name);
        Assert.Equal("20000", TextOf("ClownCost"));
        Run("tap CosmeticsManager.Buy");
        // With 500 Clowneys the buy is refused and the head stays unowned.
        Assert.Equal(500, Stats.Wallet);
        Assert.Equal(0, Stats.AbrahamHead);
        // Eleven more HeadRight taps land back on the Basic Head; the total drops by 10000 once
        // the Abraham head is no longer chosen.
        Run(Enumerable.Repeat("tap CosmeticsManager.ButtonClicked HeadRight", 11).ToArray());
        Assert.Equal("Textures/Cosmetics/Head/Basic Head", Get<RawImage>("HeadDefault").texture.name);
        Assert.Equal("", TextOf("HeadCost"));
        Assert.Equal("10000", TextOf("ClownCost"));
    }

    [Fact]
    public void AlienPartsStayLockedUntilTheGameIsCompleted()
    {
        PlayerPrefs.SetFloat("Clowneys", 500);
        Load("cosmetics");
        // The tag object is kept so its texture, button and scale can be watched across later
        // taps.
        var tag = GameObject.Find("HeadPriceTag");
        Run("tap CosmeticsManager.ButtonClicked HeadLeft");
        Assert.Equal("Textures/Cosmetics/pricetaglockedflipped", tag.GetComponent<RawImage>().texture.name);
        // The locked tag stays interactable while its currency icon is hidden.
        Assert.True(tag.GetComponent<Button>().interactable);
        Assert.False(Get<Image>("HeadPriceTagIcon").enabled);
        var scale = tag.transform.localScale.x;
        // Twenty frames later the locked tag has grown, and moving to another head resets it to
        // unit scale.
        Frames(20);
        Assert.True(tag.transform.localScale.x > scale);
        Run("tap CosmeticsManager.ButtonClicked HeadRight");
        Assert.Equal(new Vector3(1, 1, 1), tag.transform.localScale);
        Run("tap CosmeticsManager.ButtonClicked HeadLeft");
        Run("tap CosmeticsManager.Buy");
        // Buying a locked alien part changes neither ownership nor the wallet.
        Assert.Equal(0, Stats.AlienHead);
        Assert.Equal(500, Stats.Wallet);
        Run("tap CosmeticsManager.ShowAlienPanel");
        Assert.NotNull(GameObject.Find("AlienPanel"));
        Run("tap CosmeticsManager.RemoveAlienPanel");
        Assert.Null(GameObject.Find("AlienPanel"));

        // With CompletedGame set and the scene reloaded, the same head is bought and selected as
        // head index 11.
        PlayerPrefs.SetInt("CompletedGame", 1);
        Load("cosmetics");
        Run("tap CosmeticsManager.ButtonClicked HeadLeft", "tap CosmeticsManager.Buy");
        Assert.Equal(1, Stats.AlienHead);
        Assert.Equal(11, PlayerPrefs.GetInt("SelectedHead"));
    }
}
