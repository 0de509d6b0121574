/*
 * Stand-in for Google Play Games: Activate makes it the active social platform, sign-in
 * succeeds, achievement reports are recorded by id and answer true, and the achievements UI is
 * printed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                if (callback != null) callback(true);
            }
        }

        static PlayGamesPlatform _instance = new PlayGamesPlatform();
        ILocalUser user = new LocalUser();

        /// <summary>Reported progress by achievement id.</summary>
        public static Dictionary<string, double> Progress = new Dictionary<string, double>();
        /// <summary>Incremented steps by achievement id.</summary>
        public static Dictionary<string, int> Steps = new Dictionary<string, int>();

        public static PlayGamesPlatform Instance { get { return _instance; } }
        public ILocalUser localUser { get { return user; } }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = _instance;
            return _instance;
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            int before;
            Steps.TryGetValue(achievementID, out before);
            Steps[achievementID] = before + steps;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            UnityEngine.Debug.Log("PlayGames: achievements UI shown");
        }
    }
}
