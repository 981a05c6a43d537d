// Stand-in for Unity's Social API: forwards to Active (null until PlayGamesPlatform.Activate).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>
        /// Unity's Social.Active falls back to a built-in platform, so its calls never meet a null
        /// Active as these do.
        /// </summary>
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string id, double progress, Action<bool> done) { Active.ReportProgress(id, progress, done); }
        public static void ReportScore(long score, string board, Action<bool> done) { Active.ReportScore(score, board, done); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> done);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string id, double progress, Action<bool> done);
        void ReportScore(long score, string board, Action<bool> done);
        void ShowAchievementsUI();
    }
}
