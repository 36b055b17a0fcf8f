/*
 * Runs an upgrade shop. Each upgrade type is an integer key into a table of per-rank prices, and
 * the player's current rank for that type, read from Stats.Instance, decides both the price and
 * whether the type is maxed. SelectUpgrade fills a tagged info panel and, through GetCost, records
 * the selected type and its price. BuyUpgrade then spends that recorded price, raises the rank,
 * redraws the panel through SelectUpgrade and saves prefs. SetCosts must have run, as it does in
 * Start, before any selection indexes the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Resources.Scripts;
using UnityEngine.UI;

public class UpgradeManager : MonoBehaviour
{

    /// <summary>
    /// Type keys serve as SelectUpgrade's argument, as keys of _costsTable and as switch labels.
    /// The ClowneyMultiplier key advances the ClowneyAmount stat, while the ClowneyEndMultiplier
    /// key advances the ClowneyMultiplier stat.
    /// </summary>
    private const int LaunchPower = 0;
    private const int MoveSpeed = 1;
    private const int BaloonSpeed = 2;
    private const int ClowneyMultiplier = 3;
    private const int ClowneyEndMultiplier = 4;
    private const int RocketCharges = 5;
    private const int RocketSpeed = 6;
    private const int BirdPooUpgrade = 7;
    private const int HelmetUpgrade = 8;

    /// <summary>
    /// UpgradePanel and LockedItems are shown on every selection, and LockedItems is hidden again
    /// whenever the chosen upgrade is maxed or not yet unlocked.
    /// </summary>
    public GameObject UpgradePanel;
    public GameObject LockedItems;
    public GameObject Helmet;

    /// <summary>
    /// Wallet display, found by the Clowney tag in Start and rewritten after each purchase.
    /// </summary>
    private Text _clowneys;

    private Text _currentRank;
    /// <summary>
    /// Selection state: SelectUpgrade sets the type before calling GetCost, which stores the price
    /// here for BuyUpgrade to charge.
    /// </summary>
    private int _selectedUpgrade;
    private int _selectedUpgradeCost;

    private Dictionary<int, List<int>> _costsTable;


    private PlayerMovement _playerMovement;


    private void SetCosts()
    {
        // Each list's count is the number of ranks, and the entry at index n is the price of going
        // from rank n to rank n + 1. For example, LaunchPower at rank 2 costs 650, and the two
        // three-entry types max out at rank 3.
        _costsTable = new Dictionary<int, List<int>>
        {
            { LaunchPower, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { MoveSpeed, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { BaloonSpeed, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { ClowneyMultiplier, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { ClowneyEndMultiplier, new List<int> {5000, 10000, 20000}},
            { RocketCharges, new List<int> {5000, 10000, 20000}},
            { RocketSpeed, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { BirdPooUpgrade, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
            { HelmetUpgrade, new List<int> {150, 300, 650, 1000, 1500, 2000, 3000, 4500, 7000, 10000}},
        };
    }

    // Use this for initialization
    void Start()
    {

        // CheckUnlocks doesn't touch the costs table; SetCosts builds it next, and SelectUpgrade
        // and GetCost cannot index it before that.
        CheckUnlocks();

        SetCosts();

        _clowneys = GameObject.FindGameObjectWithTag("Clowney").GetComponent<Text>();

        // In infinite mode the wallet text and the Image on its first child are hidden, though the
        // text is still filled in below.
        if (Stats.Instance.InfiniteMode)
        {
            _clowneys.enabled = false;
            _clowneys.transform.GetChild(0).GetComponent<Image>().enabled = false;
        }

        
        _clowneys.text = Stats.Instance.Wallet.ToString(CultureInfo.InvariantCulture);

        // Helmet is hidden while HelmetUnlocked is 0; the null check lets this run when Helmet
        // isn't assigned.
        if (Stats.Instance.HelmetUnlocked == 0 && Helmet != null)
        {
            Helmet.SetActive(false); 
        }
    }

    /// <summary>
    /// Only when RocketUnlocked equals 1 are the two rocket tiles, found by tag, given their
    /// unlocked sprites. A missing object is skipped by the null checks. A UnityException, which
    /// FindGameObjectWithTag throws for a tag not defined in the project, is swallowed so that
    /// Start carries on.
    /// </summary>
    private void CheckUnlocks()
    {
        try
        {
            if (Stats.Instance.RocketUnlocked != 1) return;

            var rocketChargeImage = GameObject.FindGameObjectWithTag("RocketChargesUpgrade");
            if (rocketChargeImage != null)
            {
                rocketChargeImage.GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Textures/UpgradeScreen/charges_upgrade");
            }

            var rocketSpeedImage = GameObject.FindGameObjectWithTag("RocketSpeedUpgrade");
            if (rocketSpeedImage != null)
            {
                rocketSpeedImage.GetComponent<Image>().sprite =
                    Resources.Load<Sprite>("Textures/UpgradeScreen/rocket_upgrade");
            }
        }
        catch (UnityException) { }
    }

    /// <summary>
    /// Shows the info panel for one upgrade type. A maxed or still-locked type hides LockedItems
    /// and shows its locked sprite and a closing message. An available type shows its sprite,
    /// current rank and next price. The panel's Text and Image components are looked up by tag on
    /// every call, so those tags must exist in the scene.
    /// </summary>
    public void SelectUpgrade(int upgradeType)
    {

        UpgradePanel.SetActive(true);
        LockedItems.SetActive(true);

        var image = GameObject.FindGameObjectWithTag("UpgradeInfoTag")
            .GetComponent<Image>();

        var nameUpgrade = GameObject.FindGameObjectWithTag("UpgradeName").
            GetComponent<Text>();

        _currentRank = GameObject.FindGameObjectWithTag("CurrentRank").
            GetComponent<Text>();

        var description = GameObject.FindGameObjectWithTag("Description").
            GetComponent<Text>();

        var NextRank = GameObject.FindGameObjectWithTag("NextRank").
            GetComponent<Text>();

        var upgradeCost = GameObject.FindGameObjectWithTag("NextRankCost").
            GetComponent<Text>();

        // Must be set before the switch, because GetCost reads _selectedUpgrade to pick both the
        // price list and the rank.
        _selectedUpgrade = upgradeType;

        switch (upgradeType)
        {

            case LaunchPower:
                // A type is maxed when its rank equals the list count. With ten LaunchPower
                // prices, CannonLevel 10 is the top rank, and ranks 0 to 9 stay valid indices for
                // GetCost in the else branch.
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.CannonLevel)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/launch_upgrade_locked");
                    nameUpgrade.text = "Cannoneer";
                    description.text = "Upgrade this again, and you'll be blown to pieces";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/launch_upgrade");
                    nameUpgrade.text = "Cannoneer";
                    _currentRank.text = "Current rank: " + Stats.Instance.CannonLevel;
                    description.text = "Allows you to jump higher";
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            case MoveSpeed:
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.MovementLevel)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/move_upgrade_locked");
                    nameUpgrade.text = "Aerodynamics";
                    description.text = "You're like an angel, such elegance!";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/move_upgrade");
                    nameUpgrade.text = "Aerodynamics";
                    _currentRank.text = "Current rank: " + Stats.Instance.MovementLevel;
                    description.text = "Allows you to move faster";
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            case BaloonSpeed:
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.BaloonLevel)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/baloon_upgrade_locked");
                    nameUpgrade.text = "Helium";
                    description.text = "You have some epic balloons!";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/baloon_upgrade");
                    nameUpgrade.text = "Helium";
                    description.text = "Strong balloons can lift a house!";
                    _currentRank.text = "Current rank: " + Stats.Instance.BaloonLevel;
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            // This key is ranked by the ClowneyAmount stat, not by the stat of the same name.
            case ClowneyMultiplier:
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.ClowneyAmount)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/multiplier_upgrade_locked");
                    nameUpgrade.text = "Deflation";
                    description.text = "You must be a millionaire already! You don't need this anymore";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/multiplier_upgrade");
                    nameUpgrade.text = "Deflation";
                    description.text = "Coins will be worth a bit more";
                    _currentRank.text = "Current rank: " + Stats.Instance.ClowneyAmount;
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            case ClowneyEndMultiplier:
                // This type has only three prices, so ClowneyMultiplier rank 3 is maxed.
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.ClowneyMultiplier)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/clowney_upgrade_locked");
                    nameUpgrade.text = "Sponsoring";
                    description.text = "You have a lot of sponsors!!";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/clowney_upgrade");
                    nameUpgrade.text = "Sponsoring";
                    // The text promises the next rank's bonus at 5% per rank: at ClowneyMultiplier
                    // 1 it reads "Receive 10% more".
                    description.text = "Receive "
                        + (Stats.Instance.ClowneyMultiplier + 1) * 5 + "% more Clowneys at the end of each game";
                    _currentRank.text = "Current rank: " + Stats.Instance.ClowneyMultiplier;
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            case RocketCharges:

                // Rocket upgrades check the unlock flag before the rank, so a locked rocket shows
                // the locked sprite whatever its rank.
                if (Stats.Instance.RocketUnlocked == 0)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/charges_upgrade_locked");
                    nameUpgrade.text = "Fuel Tank";
                    description.text = "Unlock this upgrade by reaching 250 meters";

                }
                else if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.RocketCharges)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/charges_upgrade_locked");
                    nameUpgrade.text = "Fuel Tank";
                    description.text = "You have completely upgraded your Fuel Tank";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/charges_upgrade");
                    nameUpgrade.text = "Fuel Tank";
                    // Shows the charge count after buying; for example, RocketCharges 2 gives "to
                    // 3".
                    description.text = "Increase the amount of Rocket Charges to " + (Stats.Instance.RocketCharges + 1);
                    _currentRank.text = "Current rank: " + Stats.Instance.RocketCharges;
                    upgradeCost.text = GetCost().ToString();
                }

                break;

            case RocketSpeed:

                if (Stats.Instance.RocketUnlocked == 0)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/rocket_upgrade_locked");
                    nameUpgrade.text = "Booster";
                    description.text = "Unlock this upgrade by reaching 250 meters";

                }
                else if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.RocketSpeed)
                {
                    LockedItems.SetActive(false);
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/rocket_upgrade_locked");
                    nameUpgrade.text = "Booster";
                    description.text = "You have completely upgraded your Skittle Poopers Power";

                }
                else
                {
                    image.sprite = Resources.Load<Sprite>("Textures/UpgradeScreen/rocket_upgrade");
                    nameUpgrade.text = "Booster";
                    description.text = "Increase your rockets power";
                    _currentRank.text = "Current rank: " + Stats.Instance.RocketSpeed;
                    upgradeCost.text = GetCost().ToString();
                }


                break;

            case BirdPooUpgrade:

                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.BirdPooUpgrade)
                {
                    LockedItems.SetActive(false);
                    image.sprite =
                        Resources.Load<Sprite>("Textures/UpgradeScreen/birdpoo_upgrade_locked");
                    nameUpgrade.text = "Bird Poo Cleaner";
                    description.text = "Bird poo is no match for you!";

                }
                else
                {
                    image.sprite =
                        Resources.Load<Sprite>("Textures/UpgradeScreen/birdpoo_upgrade");
                    nameUpgrade.text = "Bird Poo Cleaner";
                    description.text = "Remove that poo a bit faster!";
                    _currentRank.text = "Current rank: " + Stats.Instance.BirdPooUpgrade;
                    upgradeCost.text = GetCost().ToString();
                }


                break;

            case HelmetUpgrade:

                // Here availability depends only on the HelmetUpgrade rank, not on HelmetUnlocked.
                if (_costsTable[_selectedUpgrade].ToArray().Length == Stats.Instance.HelmetUpgrade)
                {
                    LockedItems.SetActive(false);
                    image.sprite =
                        Resources.Load<Sprite>("Textures/UpgradeScreen/airlevel_upgrade_locked");
                    nameUpgrade.text = "Fish Bowl";
                    description.text = "You already have a very big bowl on your head!";

                }
                else
                {
                    image.sprite =
                        Resources.Load<Sprite>("Textures/UpgradeScreen/airlevel_upgrade");
                    nameUpgrade.text = "Fish Bowl";
                    description.text = "Your life depends on this breathing tank";

                    _currentRank.text = "Current rank: " + Stats.Instance.HelmetUpgrade;
                    upgradeCost.text = GetCost().ToString();
                }


                break;
        }

        // Written for every type, including maxed and locked ones.
        NextRank.text = "Next Rank:";
    }

    /// <summary>
    /// Looks up the selected type's price list and indexes it by that type's current rank in
    /// Stats.Instance, then stores the result in _selectedUpgradeCost for BuyUpgrade. It is called
    /// only from the non-maxed branches of SelectUpgrade, where the rank is below the list count.
    /// </summary>
    private int GetCost()
    {

        var list = _costsTable[_selectedUpgrade];

        var cost = 0;

        switch (_selectedUpgrade)
        {
            case LaunchPower:
                // The index equals the current rank, so CannonLevel 0 gives the first price, 150.
                cost = list[Stats.Instance.CannonLevel];
                break;

            case MoveSpeed:
                cost = list[Stats.Instance.MovementLevel];
                break;

            case BaloonSpeed:
                cost = list[Stats.Instance.BaloonLevel];
                break;

            case ClowneyMultiplier:
                cost = list[Stats.Instance.ClowneyAmount];
                break;

            case ClowneyEndMultiplier:
                cost = list[Stats.Instance.ClowneyMultiplier];
                break;

            case RocketCharges:
                cost = list[Stats.Instance.RocketCharges];
                break;

            case RocketSpeed:
                cost = list[Stats.Instance.RocketSpeed];
                break;

            case BirdPooUpgrade:
                cost = list[Stats.Instance.BirdPooUpgrade];
                break;

            case HelmetUpgrade:
                cost = list[Stats.Instance.HelmetUpgrade];
                break;

        }

        _selectedUpgradeCost = cost;

        return cost;
    }

    /// <summary>
    /// If the wallet covers the price stored by the last GetCost, charges it, raises the matching
    /// rank by one, redraws the panel, saves prefs and refreshes the wallet text. With too little
    /// money nothing changes. Example: with a wallet of 500 and CannonLevel 1 costing 300, the
    /// wallet drops to 200, the rank becomes 2, and the redraw prices rank 2 at 650.
    /// </summary>
    public void BuyUpgrade()
    {

        // Using >= lets a purchase spend the wallet down to exactly 0.
        if (Stats.Instance.Wallet >= _selectedUpgradeCost)
        {

            Stats.Instance.Wallet -= _selectedUpgradeCost;

            print(_selectedUpgrade);

            switch (_selectedUpgrade)
            {

                case LaunchPower:
                    Stats.Instance.CannonLevel += 1;
                    break;

                case MoveSpeed:
                    Stats.Instance.MovementLevel += 1;
                    break;

                case BaloonSpeed:
                    Stats.Instance.BaloonLevel += 1;
                    break;

                case RocketCharges:
                    Stats.Instance.RocketCharges += 1;
                    break;

                case RocketSpeed:
                    Stats.Instance.RocketSpeed += 1;
                    break;

                case ClowneyEndMultiplier:
                    Stats.Instance.ClowneyMultiplier += 1;
                    break;

                case ClowneyMultiplier:
                    Stats.Instance.ClowneyAmount += 1;
                    break;

                case BirdPooUpgrade:
                    Stats.Instance.BirdPooUpgrade += 1;
                    break;

                case HelmetUpgrade:
                    Stats.Instance.HelmetUpgrade += 1;
                    break;
            }

            // Re-selecting the same type recomputes the price for the new rank, or switches to the
            // maxed display once the rank reaches the list count.
            SelectUpgrade(_selectedUpgrade);
            // SavePrefs runs after both the wallet and the rank have changed, and the
            // PlayerPrefsManager is taken from this same GameObject.
            GetComponent<PlayerPrefsManager>().SavePrefs();

            _clowneys.text = Stats.Instance.Wallet.ToString();
        }
    }
}
