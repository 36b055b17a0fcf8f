/*
 * Forwards gameplay events to the game service. Running totals advance incremental achievements
 * through the Play Games platform, while per-run totals unlock achievements outright once they
 * pass fixed thresholds; a score can also be posted, or the leaderboard shown. Other scripts reach
 * this through Camera.main.GetComponent<AchievementProgress>(), so the main camera must carry it.
 * Every request is fire-and-forget and the callbacks ignore the success flag, apart from the debug
 * logs in the bounce thresholds, so nothing is retried and no state is kept here. Altitude calls
 * the two metre methods from its GameOver with the run's floored best height.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementProgress : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The score goes through Unity's Social API. The callback discards its result, so a failed
    /// submission is lost without any notice.
    /// </summary>
    public void SubmitScore(long score)
    {
        Social.ReportScore(score, "YOUR_LEADERBOARD_ID",
            (bool succes) => {
            });
    }

    /// <summary>
    /// Opens the service's own leaderboard screen for the same board that SubmitScore writes to.
    /// </summary>
    public void ShowLeaderboard()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
    }

    /// <summary>
    /// Every bar bounce adds one step to each of four incremental achievements at once. The one
    /// needing the fewest steps therefore completes first.
    /// </summary>
    public void AddBounce()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_01", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_02", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_03", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_04", 1, (bool successCallback) => {
       });
    }
    /// <summary>
    /// BounceScript calls this in addition to AddBounce whenever the bar has a child, so a
    /// trampoline bounce advances both sets of achievements.
    /// </summary>
    public void AddTrampolineBounce()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_05", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_06", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_07", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_08", 1, (bool successCallback) => {
       });
    }


    /// <summary>
    /// Follows the same four-achievement, one-step pattern as AddBounce.
    /// </summary>
    public void TouchPenguin()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_09", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_10", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_11", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_12", 1, (bool successCallback) => {
       });
    }
    /// <summary>
    /// The whole amount goes in one call per achievement; for example, 37 clowneys advances each of
    /// the four by 37, and an amount of 0 still sends a request.
    /// </summary>
    public void AddClowney(int clowneys)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_13", clowneys, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_14", clowneys, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_15", clowneys, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_16", clowneys, (bool successCallback) => {
       });
    }

    /// <summary>
    /// Advances four achievements by one step per coin collected.
    /// </summary>
    public void CollectedClowneyCoin()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_17", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_18", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_19", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_20", 1, (bool successCallback) => {
       });
    }
    /// <summary>
    /// Advances four achievements by one step per bean collected.
    /// </summary>
    public void CollectCoffeeBean()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_21", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_22", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_23", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_24", 1, (bool successCallback) => {
       });
    }
    /// <summary>
    /// BaloonController calls this on every balloon catch, so each catch is one step for all four
    /// achievements.
    /// </summary>
    public void CaughtBalloon()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_25", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_26", 1, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_27", 1, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_28", 1, (bool successCallback) => {
       });
    }





    /// <summary>
    /// The amount is the run's floored best height, so a run peaking at 123.7 adds 123 steps to
    /// each; heights build up across runs.
    /// </summary>
    public void TotalMetres(int metres)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_29", metres, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
        "YOUR_ACHIEVEMENT_ID_30", metres, (bool successCallback) => {
        });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_31", metres, (bool successCallback) => {
       });
        GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement(
       "YOUR_ACHIEVEMENT_ID_32", metres, (bool successCallback) => {
       });
    }

    /// <summary>
    /// The checks are separate ifs, not else-ifs, so every lower threshold is reported as well: 120
    /// bounces unlocks the 25, 50 and 100 achievements. Each call resends unlocks already earned.
    /// </summary>
    public void BouncesInASingleRun(int bounces)
    {
        if (bounces >= 25)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_33", 100.0, (bool success) => { Debug.Log("25 Success:" + success); });
        }
        if (bounces >= 50)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_34", 100.0, (bool success) => { Debug.Log("50 Success:" + success); });
        }
        if (bounces >= 100)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_35", 100.0, (bool success) => { Debug.Log("100 Success:" + success); });
        }
        if (bounces >= 200)
        {
            Social.ReportProgress("YOUR_ACHIEVEMENT_ID_36", 100.0, (bool success) => { Debug.Log("200 Success:" + success); });
        }
    }
    /// <summary>
    /// As with bounces, every threshold passed is reported; for example, 230 metres triggers the
    /// first three checks.
    /// </summary>
    public void MetresInASingleRun(int metres)
    {
        if (metres >= 50) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_37", 100.0, (bool success) => { }); }
        if (metres >= 100) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_38", 100.0, (bool success) => { }); }
        if (metres >= 200) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_39", 100.0, (bool success) => { }); }
        if (metres >= 500) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_53", 100.0, (bool success) => { }); }
    }

    /// <summary>
    /// For example, 600 clowneys passes the 200 and 500 checks and reports both.
    /// </summary>
    public void ClowneysInASingleRun(int clowneys)
    {
        if (clowneys >= 200) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_40", 100.0, (bool success) => { }); }
        if (clowneys >= 500) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_41", 100.0, (bool success) => { }); }
        if (clowneys >= 1000) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_42", 100.0, (bool success) => { }); }
        if (clowneys >= 2000) { Social.ReportProgress("YOUR_ACHIEVEMENT_ID_43", 100.0, (bool success) => { }); }
    }
    /// <summary>
    /// Nothing is checked here; the caller decides when the condition is met, and each call unlocks
    /// the achievement at 100%.
    /// </summary>
    public void PenguinsInASingleRun()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_44", 100.0, (bool success) => { });
    }
    public void BalloonsInASingleRun()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_45", 100.0, (bool success) => { });
    }
    public void TrampolinesInASingleRun()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_46", 100.0, (bool success) => { });
    }

    public void CoffeeBeansInASingleRun()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_47", 100.0, (bool success) => { });
    }

    /// <summary>
    /// Unconditional unlock; the caller decides when it applies.
    /// </summary>
    public void AlphaPlayer()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_48", 100.0, (bool success) => { });
    }
    public void BetaPlayer()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_49", 100.0, (bool success) => { });
    }

    /// <summary>
    /// Unconditional unlock, reported at 100% like the other one-off achievements below.
    /// </summary>
    public void UnlockRocket()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_50", 100.0, (bool success) => { });
    }
    public void UnlockFishbowl()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_51", 100.0, (bool success) => { });
    }
    public void AllUpgrades()
    {
        Social.ReportProgress("YOUR_ACHIEVEMENT_ID_52", 100.0, (bool success) => { });
    }
}
