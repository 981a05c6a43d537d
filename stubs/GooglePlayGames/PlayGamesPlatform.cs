// Stand-in for Google Play Games: signs in a local player, keeps scores per leaderboard, prints.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static readonly PlayGamesPlatform Instance = new PlayGamesPlatform();
        readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        public static void Activate() { Social.Active = Instance; Console.WriteLine("[play games] activated"); }

        public bool IsAuthenticated() { return authenticated; }

        /// <summary>
        /// Signs in at once and always succeeds here; Google Play Games may show a sign-in screen
        /// and can fail.
        /// </summary>
        public void Authenticate(Action<bool> done)
        {
            authenticated = true;
            Console.WriteLine("[play games] signed in as LocalPlayer");
            done(true);
        }

        /// <summary>
        /// Scores stay in memory and are only printed; nothing reaches a leaderboard service.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> done)
        {
            List<long> list;
            if (!scores.TryGetValue(board, out list))
                scores[board] = list = new List<long>();
            list.Add(score);
            Console.WriteLine("[play games] score " + score + " to " + board);
            done(true);
        }

        public void ReportProgress(string id, double progress, Action<bool> done) { Console.WriteLine("[play games] achievement " + id + " " + progress + "%"); done(true); }

        public void ShowAchievementsUI() { Console.WriteLine("[play games] achievements UI"); }

        public void ShowLeaderboardUI()
        {
            Console.WriteLine("[play games] leaderboards (" + scores.Count + ")");
            foreach (string board in scores.Keys)
                ShowLeaderboardUI(board);
        }

        public void ShowLeaderboardUI(string board)
        {
            List<long> list;
            scores.TryGetValue(board, out list);
            Console.WriteLine("[play games] leaderboard " + board + ": "
                + (list == null ? "no scores" : string.Join(", ", list.OrderByDescending(s => s))));
        }
    }
}
