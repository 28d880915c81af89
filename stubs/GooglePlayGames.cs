// Plain stand-in for the Google Play Games sign-in and leaderboard service, written for this
// project: it keeps the best score reported per leaderboard id, answers each report, and "shows"
// the leaderboard by printing those scores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

        /// <summary>Best score reported per leaderboard id.</summary>
        public Dictionary<string, long> Best { get; } = new Dictionary<string, long>();

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!Best.TryGetValue(board, out long best) || score > best)
            {
                Best[board] = score;
            }
            callback(true);
        }

        public void ShowLeaderboardUI() => ShowLeaderboardUI(null);

        public void ShowLeaderboardUI(string board)
        {
            Console.WriteLine("[leaderboard] " + string.Join(", ", Best.Where(p => board == null || p.Key == board).Select(p => p.Key + ": " + p.Value)));
        }
    }
}
