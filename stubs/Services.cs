// Stand-in for the engine's Social API and the Play Games service (not the services themselves):
// they keep what the game reports, in memory, and answer every request with success.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Stand-in member: the highest progress reported per achievement id.</summary>
        public static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();

        /// <summary>Stand-in member: the best score reported per leaderboard.</summary>
        public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!Progress.TryGetValue(achievementID, out var old) || progress > old)
                Progress[achievementID] = progress;
            callback(true);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Scores.TryGetValue(board, out var old) || score > old)
                Scores[board] = score;
            callback(true);
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>Stand-in member: the steps added per incremental achievement id.</summary>
        public readonly Dictionary<string, int> Steps = new Dictionary<string, int>();

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            Steps.TryGetValue(achievementID, out var old);
            Steps[achievementID] = old + steps;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine(UnityEngine.Social.Scores.TryGetValue(board, out var best)
                ? "Leaderboard " + board + ": best " + best
                : "Leaderboard " + board + ": no score yet");
        }
    }
}
