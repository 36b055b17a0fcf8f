/*
 * Mirrors the shared Stats singleton to and from Unity PlayerPrefs, with one key per upgrade
 * level, unlock flag, tutorial flag and cosmetic item. Start first runs a one-time conversion:
 * when a saved cannon or movement level is above 10, those two levels and the gravity level are
 * turned back into currency through CalculateRefund, the levels are cleared, and the new balance
 * is written under "Clowneys". Start then calls LoadPrefs, so the refunded balance is what lands
 * in Stats.Instance.Wallet. SavePrefs writes the same keys back, so each key string must match in
 * both methods or saved values stop round-tripping.
 */
using Assets.Resources.Scripts;
using UnityEngine;

public class PlayerPrefsManager : MonoBehaviour
{
    private UpgradeManager upgradeManager;

    // Use this for initialization
    private void Start()
    {
        upgradeManager = Camera.main.GetComponent<UpgradeManager>();
        // Both levels come from PlayerPrefs.GetInt, which returns 0 for a missing key, so a
        // profile with nothing saved never enters this branch.
        if (PlayerPrefs.GetInt("UpgradedCannon") > 10 || PlayerPrefs.GetInt("UpgradedMovement") > 10)
        {
            // Starts from the stored balance rather than the in-memory Wallet, so the refunds are
            // added on top of what was saved.
            Stats.Instance.Wallet = PlayerPrefs.GetFloat("Clowneys");
            // Gravity is refunded like the other two, but its key is deleted below instead of
            // being set to 0.
            Stats.Instance.Wallet += CalculateRefund(PlayerPrefs.GetInt("GravityLevel"));
            Stats.Instance.Wallet += CalculateRefund(PlayerPrefs.GetInt("UpgradedCannon"));
            Stats.Instance.Wallet += CalculateRefund(PlayerPrefs.GetInt("UpgradedMovement"));
            PlayerPrefs.SetInt("UpgradedCannon", 0);
            PlayerPrefs.SetInt("UpgradedMovement", 0);
            PlayerPrefs.DeleteKey("GravityLevel");
            // Must run before LoadPrefs, which overwrites Wallet from this same key; without this
            // write the refund would be lost on load.
            PlayerPrefs.SetFloat("Clowneys", Stats.Instance.Wallet);
        }
        LoadPrefs();
    }

    /// <summary>
    /// Sums 150 × rank for rank 0 to level−1, which is 75·level·(level−1). For example, level 3
    /// gives 0 + 150 + 300 = 450, and level 11 gives 150 × 55 = 8250. A level of 0 or below returns
    /// 0 because the loop never runs.
    /// </summary>
    private int CalculateRefund(int level)
    {
        var cost = 0;
        for (var rank = 0; rank < level; rank++)
            cost += 150 * rank;
        return cost;
    }

    // Update is called once per frame
    private void Update()
    {
    }

    /// <summary>
    /// Writes the current Stats values into PlayerPrefs under the keys LoadPrefs reads back.
    /// "BetaPlayer" is set to 1 on every save regardless of Stats.
    /// </summary>
    public void SavePrefs()
    {
        PlayerPrefs.SetFloat("Clowneys", Stats.Instance.Wallet);
        PlayerPrefs.SetInt("UpgradedCannon", Stats.Instance.CannonLevel);
        PlayerPrefs.SetInt("UpgradedMovement", Stats.Instance.MovementLevel);
        PlayerPrefs.SetInt("UpgradedBaloon", Stats.Instance.BaloonLevel);
        PlayerPrefs.SetInt("RocketCharges", Stats.Instance.RocketCharges);
        PlayerPrefs.SetInt("RocketSpeed", Stats.Instance.RocketSpeed);
        PlayerPrefs.SetInt("CannonConfetti", Stats.Instance.CannonConfetti);
        PlayerPrefs.SetInt("ClowneyAmount", Stats.Instance.ClowneyAmount);
        PlayerPrefs.SetInt("ClowneyMultiplier", Stats.Instance.ClowneyMultiplier);
        PlayerPrefs.SetInt("BirdPooUpgrade", Stats.Instance.BirdPooUpgrade);
        PlayerPrefs.SetInt("RocketUnlocked", Stats.Instance.RocketUnlocked);
        // Stats names and key names differ here: HelmetUnlocked is stored as "FishbowlUnlocked"
        // and HelmetUpgrade as "UpgradeAirLevel". Renaming either key would orphan values already
        // saved under it.
        PlayerPrefs.SetInt("FishbowlUnlocked", Stats.Instance.HelmetUnlocked);
        PlayerPrefs.SetInt("UpgradeAirLevel", Stats.Instance.HelmetUpgrade);
        PlayerPrefs.SetInt("BetaPlayer", 1);
        // The height score is floored before saving, so 123.8 saves and later loads as 123.
        PlayerPrefs.SetInt("HeighestHight", Mathf.FloorToInt(Stats.Instance.HeightHighScore));
        PlayerPrefs.SetInt("TutorialAimShootandMove", Stats.Instance.TutorialAimShootandMove);
        PlayerPrefs.SetInt("TutorialBounceAndClowneys", Stats.Instance.TutorialBounceAndClowneys);
        PlayerPrefs.SetInt("TutorialRocket", Stats.Instance.TutorialRocket);
        PlayerPrefs.SetInt("TutorialAir", Stats.Instance.TutorialAir);

        //Cosmetics, Part 1 lol

        PlayerPrefs.SetInt("AbrahamHead", Stats.Instance.AbrahamHead);
        // Each cosmetic key stores the Stats int for one head, body or legs item, one key per
        // field.
        PlayerPrefs.SetInt("AbrahamSunglassesHead", Stats.Instance.AbrahamSunglassesHead);
        PlayerPrefs.SetInt("BasicHead", Stats.Instance.BasicHead);
        PlayerPrefs.SetInt("BikerHead", Stats.Instance.BikerHead);
        PlayerPrefs.SetInt("BlueOrangeHead", Stats.Instance.BlueOrangeHead);
        PlayerPrefs.SetInt("GreenRedHead", Stats.Instance.GreenRedHead);
        PlayerPrefs.SetInt("IrishHead", Stats.Instance.IrishHead);
        PlayerPrefs.SetInt("LionHead", Stats.Instance.LionHead);
        PlayerPrefs.SetInt("NoHatHead", Stats.Instance.NoHatHead);
        PlayerPrefs.SetInt("SunglassesHead", Stats.Instance.SunglassesHead);
        PlayerPrefs.SetInt("YetiHead", Stats.Instance.YetiHead);
        PlayerPrefs.SetInt("AlienHead", Stats.Instance.AlienHead);

        PlayerPrefs.SetInt("AbrahamBody", Stats.Instance.AbrahamBody);
        PlayerPrefs.SetInt("BasicBody", Stats.Instance.BasicBody);
        PlayerPrefs.SetInt("BikerBody", Stats.Instance.BikerBody);
        PlayerPrefs.SetInt("FunkyBody", Stats.Instance.FunkyBody);
        PlayerPrefs.SetInt("IrishBody", Stats.Instance.IrishBody);
        PlayerPrefs.SetInt("LionBody", Stats.Instance.LionBody);
        PlayerPrefs.SetInt("AlienBody", Stats.Instance.AlienBody);

        PlayerPrefs.SetInt("AbrahamLegs", Stats.Instance.AbrahamLegs);
        PlayerPrefs.SetInt("BasicLegs", Stats.Instance.BasicLegs);
        PlayerPrefs.SetInt("BikerLegs", Stats.Instance.BikerLegs);
        PlayerPrefs.SetInt("FunkyLegs", Stats.Instance.FunkyLegs);
        PlayerPrefs.SetInt("IrishLegs", Stats.Instance.IrishLegs);
        PlayerPrefs.SetInt("LionLegs", Stats.Instance.LionLegs);
        PlayerPrefs.SetInt("AlienLegs", Stats.Instance.AlienLegs);

        // These three are positions in the key order of the CosmeticDictionaries dictionaries, and
        // SpriteManager uses them to pick sprites at scene start.
        PlayerPrefs.SetInt("SelectedHead", Stats.Instance.SelectedHead);
        PlayerPrefs.SetInt("SelectedBody", Stats.Instance.SelectedBody);
        PlayerPrefs.SetInt("SelectedLegs", Stats.Instance.SelectedLegs);
    }

    /// <summary>
    /// Copies saved values back into Stats.Instance. Keys never written read as 0 or 0f, so an
    /// empty profile loads all zeros, apart from the three tutorial flags that fall back to their
    /// current Stats values.
    /// </summary>
    public void LoadPrefs()
    {
        Stats.Instance.Wallet = PlayerPrefs.GetFloat("Clowneys");
        Stats.Instance.CannonLevel = PlayerPrefs.GetInt("UpgradedCannon");
        Stats.Instance.MovementLevel = PlayerPrefs.GetInt("UpgradedMovement");
        Stats.Instance.BaloonLevel = PlayerPrefs.GetInt("UpgradedBaloon");
        Stats.Instance.RocketCharges = PlayerPrefs.GetInt("RocketCharges");
        Stats.Instance.RocketUnlocked = PlayerPrefs.GetInt("RocketUnlocked");
        Stats.Instance.HelmetUnlocked = PlayerPrefs.GetInt("FishbowlUnlocked");
        Stats.Instance.RocketSpeed = PlayerPrefs.GetInt("RocketSpeed");
        Stats.Instance.CannonConfetti = PlayerPrefs.GetInt("CannonConfetti");
        Stats.Instance.ClowneyAmount = PlayerPrefs.GetInt("ClowneyAmount");
        Stats.Instance.ClowneyMultiplier = PlayerPrefs.GetInt("ClowneyMultiplier");
        Stats.Instance.BirdPooUpgrade = PlayerPrefs.GetInt("BirdPooUpgrade");
        Stats.Instance.HelmetUpgrade = PlayerPrefs.GetInt("UpgradeAirLevel");
        Stats.Instance.HeightHighScore = PlayerPrefs.GetInt("HeighestHight");
        Stats.Instance.TutorialAir = PlayerPrefs.GetInt("TutorialAir");
        // SavePrefs never writes "AlphaPlayer", and it also never writes the volume or
        // "CompletedGame" keys read further down.
        Stats.Instance.AlphaPlayer = PlayerPrefs.GetInt("AlphaPlayer");
        Stats.Instance.BetaPlayer = PlayerPrefs.GetInt("BetaPlayer");
        // This overload returns the current Stats value when the key is absent, so a missing flag
        // keeps what Stats already held. "TutorialAir" above uses the plain overload and drops to
        // 0 instead.
        Stats.Instance.TutorialAimShootandMove = PlayerPrefs.GetInt("TutorialAimShootandMove",
            Stats.Instance.TutorialAimShootandMove);
        Stats.Instance.TutorialBounceAndClowneys = PlayerPrefs.GetInt("TutorialBounceAndClowneys",
            Stats.Instance.TutorialBounceAndClowneys);
        Stats.Instance.TutorialRocket = PlayerPrefs.GetInt("TutorialRocket", Stats.Instance.TutorialRocket);

        //Cosmetics, Part 2. Getting stuff. :D

        Stats.Instance.AbrahamHead = PlayerPrefs.GetInt("AbrahamHead");
        Stats.Instance.AbrahamSunglassesHead = PlayerPrefs.GetInt("AbrahamSunglassesHead");
        Stats.Instance.BasicHead = PlayerPrefs.GetInt("BasicHead");
        Stats.Instance.BikerHead = PlayerPrefs.GetInt("BikerHead");
        Stats.Instance.BlueOrangeHead = PlayerPrefs.GetInt("BlueOrangeHead");
        Stats.Instance.GreenRedHead = PlayerPrefs.GetInt("GreenRedHead");
        Stats.Instance.IrishHead = PlayerPrefs.GetInt("IrishHead");
        Stats.Instance.LionHead = PlayerPrefs.GetInt("LionHead");
        Stats.Instance.NoHatHead = PlayerPrefs.GetInt("NoHatHead");
        Stats.Instance.SunglassesHead = PlayerPrefs.GetInt("SunglassesHead");
        Stats.Instance.YetiHead = PlayerPrefs.GetInt("YetiHead");
        Stats.Instance.AlienHead = PlayerPrefs.GetInt("AlienHead");

        Stats.Instance.AbrahamBody = PlayerPrefs.GetInt("AbrahamBody");
        Stats.Instance.BasicBody = PlayerPrefs.GetInt("BasicBody");
        Stats.Instance.BikerBody = PlayerPrefs.GetInt("BikerBody");
        Stats.Instance.FunkyBody = PlayerPrefs.GetInt("FunkyBody");
        Stats.Instance.IrishBody = PlayerPrefs.GetInt("IrishBody");
        Stats.Instance.LionBody = PlayerPrefs.GetInt("LionBody");
        Stats.Instance.AlienBody = PlayerPrefs.GetInt("AlienBody");

        Stats.Instance.AbrahamLegs = PlayerPrefs.GetInt("AbrahamLegs");
        Stats.Instance.BasicLegs = PlayerPrefs.GetInt("BasicLegs");
        Stats.Instance.BikerLegs = PlayerPrefs.GetInt("BikerLegs");
        Stats.Instance.FunkyLegs = PlayerPrefs.GetInt("FunkyLegs");
        Stats.Instance.IrishLegs = PlayerPrefs.GetInt("IrishLegs");
        Stats.Instance.LionLegs = PlayerPrefs.GetInt("LionLegs");
        Stats.Instance.AlienLegs = PlayerPrefs.GetInt("AlienLegs");

        //Settings, Part 1.
        Stats.Instance.MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
        // Both volumes load as 0f when they were never stored.
        Stats.Instance.SoundsVolume = PlayerPrefs.GetFloat("SoundsVolume");

        //Getting player cosmetics
        Stats.Instance.SelectedHead = PlayerPrefs.GetInt("SelectedHead");
        Stats.Instance.SelectedBody = PlayerPrefs.GetInt("SelectedBody");
        Stats.Instance.SelectedLegs = PlayerPrefs.GetInt("SelectedLegs");

        // Read with the plain overload, so it is 0 unless something has stored it.
        Stats.Instance.CompletedGame = PlayerPrefs.GetInt("CompletedGame");
    }
}
