/*
 * Stands in for the Google Play Games plug-in, a sign-in service that isn't rebuilt. Sign-in
 * succeeds when the environment variable PLAY_GAMES_ACCOUNT names an account (that is the email)
 * and fails otherwise; callbacks answer at once. The best score per leaderboard, achievement
 * progress and steps are kept in memory and printed; the two Show...UI calls print what is kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesLocalUser : ILocalUser
    {
        public string Email { get; private set; }

        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            Email = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
            authenticated = !string.IsNullOrEmpty(Email);
            Debug.Log(authenticated ? "Play Games: signed in as " + Email : "Play Games: sign-in failed");
            callback(authenticated);
        }
    }

    public class PlayGamesPlatform : ISocialPlatform
    {
        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }

        public readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        public readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        public readonly Dictionary<string, int> steps = new Dictionary<string, int>();
        readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

        public ILocalUser localUser { get { return user; } }

        /// <summary>
        /// The configuration is ignored in this stub; the plug-in sets up its client from it.
        /// </summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Instance = new PlayGamesPlatform();
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        /// <summary>
        /// Always null in this stub, while the plug-in returns a code after a sign-in that
        /// requested one.
        /// </summary>
        public string GetServerAuthCode()
        {
            return null;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = Math.Max(score, scores.TryGetValue(board, out long best) ? best : long.MinValue);
            Debug.Log("Play Games: score " + score + " on " + board);
            callback(true);
        }

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            Debug.Log("Play Games: " + achievementID + " at " + percent + "%");
            callback(true);
        }

        public void IncrementAchievement(string achievementID, int stepsToIncrement, Action<bool> callback)
        {
            steps[achievementID] = stepsToIncrement + (steps.TryGetValue(achievementID, out int done) ? done : 0);
            Debug.Log("Play Games: " + achievementID + " at step " + steps[achievementID]);
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            Debug.Log("Achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%").Concat(steps.Select(s => s.Key + " step " + s.Value))));
        }

        public void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            /// <summary>
            /// Ignored in this stub, and Build returns an empty configuration; the plug-in's
            /// builder records each request in the configuration it builds.
            /// </summary>
            public Builder RequestServerAuthCode(bool forceRefresh)
            {
                return this;
            }

            public Builder RequestEmail()
            {
                return this;
            }

            public Builder RequestIdToken()
            {
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
