/*
 * Runs the end-of-run sequence. GameOver works out the run's profit, adds it to the wallet,
 * records unlocks and achievements, saves preferences and arms the animation. Update then plays
 * three timed phases in order: the result panel (or the stage-complete panel when the moon was
 * reached) grows from zero to full size, then the clowney count (or the height in infinite mode)
 * counts up, then the total profit counts up. Each phase lasts AnimationTime seconds and resets
 * _startTime when it finishes, so the next phase starts from zero. Start must run first, because
 * it caches the panels, labels and clown parts and dresses the clown in the selected cosmetics.
 */
using System;
using System.Globalization;
using System.Linq;
using Assets.Resources.Scripts;
using UnityEngine;
using UnityEngine.UI;

public class GameOverManager : MonoBehaviour, GameComponent
{
    /// <summary>
    /// Seconds per animation phase. A phase that is 0.2 s in has fracComplete 0.5 and shows half
    /// its target value.
    /// </summary>
    private const float AnimationTime = 0.4f;
    public GameObject LeftLeg;
    public GameObject RightLeg;
    public GameObject Head;
    public GameObject Body;
    public GameObject LeftArm;
    public GameObject RightArm;

    private RectTransform _panel;

    private Text _total;
    private Text _time;
    private Text _clowneys;
    private Text _altitude;
    private Text _unlocks;
    private Text _unlocked;

    /// <summary>
    /// Both panels scale from _originalScale (zero width and height, z kept at 1) up to
    /// _targetScale.
    /// </summary>
    private Vector3 _targetScale;
    private Vector3 _originalScale;

    private RectTransform _completePanel;

    private bool _animationComplete;
    private bool _totalComplete;
    private bool _timeComplete;
    private bool _clowneysComplete;
    private bool _altitudeComplete;
    

    /// <summary>
    /// Set only by GameOver; until then Update does nothing.
    /// </summary>
    private bool _gameOver;
    private float _currentClowneys;
    private float _currentHeight;

    private float _profit;
    private float _currentTotal;
    private float _currentTime;
    /// <summary>
    /// Time.time when the current animation phase began; it is reset as each phase ends.
    /// </summary>
    private float _startTime;

    void Start()
    {
        var clown = GameObject.Find("GameOverClown");

        // Clown parts are found by child name under GameOverClown, so renaming a child breaks this
        // lookup.
        LeftLeg = clown.transform.FindChild("GameOverLeftLeg").gameObject;
        RightLeg = clown.transform.FindChild("GameOverRightLeg").gameObject;
        LeftArm = clown.transform.FindChild("GameOverLeftArm").gameObject;
        RightArm = clown.transform.FindChild("GameOverRightArm").gameObject;
        Head = clown.transform.FindChild("GameOverHead").gameObject;
        Body = clown.transform.FindChild("GameOverBody").gameObject;

        _panel = GameObject.FindGameObjectWithTag("GameOver").GetComponent<RectTransform>();
        _completePanel = GameObject.FindGameObjectWithTag("CompletedStage").GetComponent<RectTransform>();


        _targetScale = new Vector3(0.92f, 0.62f, 1);
        _originalScale = new Vector3(0,0,1);

        _total = GameObject.FindGameObjectWithTag("totalamount").GetComponent<Text>();
        _unlocks = GameObject.FindGameObjectWithTag("unlocks").GetComponent<Text>();
        _unlocked = GameObject.FindGameObjectWithTag("unlocked").GetComponent<Text>();
        
        _currentTime = 0;
        _clowneys = GameObject.FindGameObjectWithTag("clowneysamount").GetComponent<Text>();


        // Each texture path is the dictionary key at the player's selected index. Legs and arms
        // reuse the legs and body keys plus a side suffix, so every cosmetic needs matching Left
        // and Right assets in Resources.
        Head.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.HeadDictionary().Keys.ElementAt(Stats.Instance.SelectedHead));
        Body.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody));
        LeftLeg.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.LegsDictionary().Keys.ElementAt(Stats.Instance.SelectedLegs) + " Left Leg");
        RightLeg.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.LegsDictionary().Keys.ElementAt(Stats.Instance.SelectedLegs) + " Right Leg");
        LeftArm.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody) + " Left Arm");
        RightArm.GetComponent<RawImage>().texture = (Texture)Resources.Load(CosmeticDictionaries.BodyDictionary().Keys.ElementAt(Stats.Instance.SelectedBody) + " Right Arm");
    }

    void Update()
    {
        if (!_gameOver)
            return;

        // The panel animation comes first; the counters start only after it sets
        // _animationComplete.
        if (!_animationComplete)
        {
            // MoonReached is set to 1 by the moon trigger and reset to 0 on each launch. It picks
            // the stage-complete panel over the normal one.
            if (Stats.Instance.MoonReached == 1)
                AnimateCompletePanel();

            else
                AnimatePanel();
        }
        else
        {
            if (!_clowneysComplete)
                AnimateClowneys();

            else if (!_totalComplete)
                AnimateTotal();
        }
    }

    private void AnimateClowneys()
    {
        // Mathf.Lerp clamps its fraction to 1, so once AnimationTime has passed the value equals
        // the target exactly. Example: with Clowneys 30, at 0.2 s the label shows 15 Clowneys.
        float spentTime = Time.time - _startTime;
        float fracComplete = spentTime / AnimationTime;

        if (Stats.Instance.InfiniteMode)
        {
            _currentHeight = Mathf.Lerp(0, Stats.Instance.HeightReached, fracComplete);
            _clowneys.text = Mathf.Floor(_currentHeight).ToString(CultureInfo.CurrentCulture) + " Meters";
        }
        else
        {
            _currentClowneys = Mathf.Lerp(0, Stats.Instance.Clowneys, fracComplete);
            _clowneys.text = Mathf.Floor(_currentClowneys).ToString(CultureInfo.CurrentCulture) + " Clowneys";
        }

        // The phase ends only on an exact match with the value this mode animated, which the
        // clamped Lerp reaches at 0.4 s.
        if (Stats.Instance.InfiniteMode ? _currentHeight != Stats.Instance.HeightReached : _currentClowneys != Stats.Instance.Clowneys)
            return;

        _clowneysComplete = true;
        // Restarting the clock gives the total phase its own full 0.4 s.
        _startTime = Time.time;
    }

    private void AnimateTotal()
    {
        // Infinite mode has blank total labels, so this phase completes at once.
        if (Stats.Instance.InfiniteMode)
        {
            _totalComplete = true;
            return;
        }
        float spentTime = Time.time - _startTime;
        float fracComplete = spentTime/AnimationTime;

        _currentTotal = Mathf.Lerp(0, _profit, fracComplete);
        _total.text = Mathf.Floor(_currentTotal).ToString(CultureInfo.CurrentCulture) + " Clowneys";

        if (_currentTotal == _profit)
        {
            _totalComplete = true;
        }
    }

    public void GameOver()
    {
        // Infinite mode relabels the result fields and submits the height as a whole-number score.
        // Only normal mode checks unlocks.
        if (Stats.Instance.InfiniteMode)
        {
            ChangeTextForInfinite();
            Camera.main.GetComponent<AchievementProgress>().SubmitScore(Convert.ToInt64(Stats.Instance.HeightReached));
        }
        else
            CheckUnlocks();


        // The bath bonus is added to Clowneys before the profit formula, so it is multiplied along
        // with the rest.
        if (Stats.Instance.LandedInBath)
        {
            Stats.Instance.Clowneys += 20;
        }
        // Profit is (clowneys + floor(time × (1 + height/10))) × (1 + 0.05 × multiplier). Example:
        // 40 clowneys, time 12 and height 50 give floor(12 × 6) = 72, so 112; a multiplier of 2
        // scales that by 1.1 to 123.2.
        _profit = (Stats.Instance.Clowneys + Mathf.Floor(Stats.Instance.Time*(1 + Stats.Instance.HeightReached/10)))*(0.05f*Stats.Instance.ClowneyMultiplier + 1);
        Stats.Instance.Wallet += _profit;
        // Starting the clock and setting _gameOver here lets Update begin the panel animation.
        _startTime = Time.time;
        _gameOver = true;

        GameObject.Find("Main Camera").GetComponent<PlayerPrefsManager>().SavePrefs();

        // Must come after the profit and the save, because it clears LandedInBath and the per-run
        // counters that the lines above read.
        DetermineAchievements();

    }

    private void ChangeTextForInfinite()
    {
        GameObject.FindGameObjectWithTag("ClowneysTag").GetComponent<Text>().text = "Reached";
        GameObject.FindGameObjectWithTag("TotalTag").GetComponent<Text>().text = String.Empty;
        GameObject.FindGameObjectWithTag("totalamount").GetComponent<Text>().text = String.Empty;
    }

    private void DetermineAchievements()
    {
        var achievementHandler = Camera.main.GetComponent<AchievementProgress>();

        //Clonwey related
        achievementHandler.AddClowney((int) _profit);
        // Profit is truncated to an int for achievements, so 123.2 counts as 123.
        achievementHandler.ClowneysInASingleRun((int) _profit);

        //Bounces related
        if (Stats.Instance.BouncesThisRun >= 25)
            achievementHandler.BouncesInASingleRun(Stats.Instance.BouncesThisRun);

        //Penguins related
        if (Stats.Instance.PenguinsThisRun >= 15)
            achievementHandler.PenguinsInASingleRun();

        //balloons realted
        if (Stats.Instance.BalloonsThisRun >= 25)
            achievementHandler.BalloonsInASingleRun();

        //Trampolines realted
        if (Stats.Instance.TrampolinesThisRun >= 25)
            achievementHandler.TrampolinesInASingleRun();

        //Coffee related
        if (Stats.Instance.CoffeebeansThisRun >= 25)
            achievementHandler.CoffeeBeansInASingleRun();


        //Restart all variables
        Stats.Instance.BouncesThisRun = 0;
        Stats.Instance.PenguinsThisRun = 0;
        Stats.Instance.BalloonsThisRun = 0;
        Stats.Instance.TrampolinesThisRun = 0;
        Stats.Instance.CoffeebeansThisRun = 0;
        Stats.Instance.LandedInBath = false;

    }

    private void CheckUnlocks()
    {
        // UnlockRocket is reported on every qualifying run. The flag and the bonus line are
        // written only the first time, while RocketUnlocked is still 0.
        if (Stats.Instance.HeightReached >= Stats.RocketUnlockHeight)
        {
            Camera.main.GetComponent<AchievementProgress>().UnlockRocket();

            if (Stats.Instance.RocketUnlocked == 0)
            {
                Stats.Instance.RocketUnlocked = 1;
                UpdateUnlocksText("Rocket Unlocked");
            }
        }

        if (Stats.Instance.LandedInBath)
        {
            UpdateUnlocksText("Bathtub Landing");
        }
    }
    /// <summary>
    /// Appends a line to the bonus list and sets the header to Bonus. A line break is added only
    /// when text already exists, so Rocket Unlocked followed by Bathtub Landing gives two lines
    /// with no leading blank line.
    /// </summary>
    private void UpdateUnlocksText(string t)
    {
        _unlocked.text = "Bonus";
        var newText = _unlocks.text;
        newText += newText.Length > 0 ? "\r\n" : String.Empty;
        newText += t;
        _unlocks.text = newText;
    }


    private void AnimatePanel()
    {
        float spentTime = Time.time - _startTime;
        float fracComplete = spentTime / AnimationTime;

        // Vector3.Lerp also clamps, so the scale lands exactly on _targetScale after AnimationTime
        // and the check below passes.
        _panel.localScale = Vector3.Lerp(_originalScale, _targetScale, fracComplete);

        if (_panel.localScale != _targetScale)
            return;

        _animationComplete = true;
        _startTime = Time.time;

    }

    /// <summary>
    /// The same growth animation as AnimatePanel, applied to the stage-complete panel.
    /// </summary>
    private void AnimateCompletePanel()
    {
        float spentTime = Time.time - _startTime;
        float fracComplete = spentTime / AnimationTime;

        _completePanel.localScale = Vector3.Lerp(_originalScale, _targetScale, fracComplete);

        if (_completePanel.localScale != _targetScale)
            return;

        _animationComplete = true;
        _startTime = Time.time;

    }
}
