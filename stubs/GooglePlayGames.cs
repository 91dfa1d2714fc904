// A plain stand-in for the Google Play Games sign-in service: it signs in unless PLAY_GAMES_OFFLINE is set,
// and keeps the achievements and scores it is given for this run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public bool authenticated;
        public HashSet<string> achievements = new HashSet<string>();
        public Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform();
        }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAY_GAMES_OFFLINE"));
            callback(authenticated);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated && (!bestScores.TryGetValue(board, out long best) || score > best))
            {
                bestScores[board] = score;
            }
            callback(authenticated);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated && progress >= 100)
            {
                achievements.Add(achievementID);
            }
            callback(authenticated);
        }

        public void ShowAchievementsUI()
        {
            // Writes the unlocked IDs through Debug.Log, while the real platform opens the Play
            // Games achievements screen; the leaderboard method likewise only logs best scores.
            Debug.Log("Achievements unlocked: " + string.Join(", ", achievements));
        }

        public void ShowLeaderboardUI()
        {
            foreach (KeyValuePair<string, long> board in bestScores)
            {
                Debug.Log("Leaderboard " + board.Key + ": " + board.Value);
            }
        }
    }
}
