// Stand-in for the Google Play Games service (sign-in, achievements, leaderboards), not rebuilt:
// Activate makes it Social.Active; Authenticate signs in a stand-in user and answers true; scores
// and achievements reported are kept for reading and answered true; the leaderboard screen logs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

// The scripts import this namespace of the service's API; nothing in it is called.
namespace GooglePlayGames.BasicApi { internal static class Api { } }

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		public readonly List<(string Board, long Score)> Scores = new List<(string, long)>();
		public bool authenticated { get; private set; }
		public ILocalUser localUser { get { return this; } }

		public static PlayGamesPlatform Activate()
		{
			Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			return Instance;
		}
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
		public void SignOut() { authenticated = false; }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Achievements[achievementID] = progress; callback(true); }
		public void ReportScore(long score, string board, Action<bool> callback) { Scores.Add((board, score)); callback(true); }
		public void ShowLeaderboardUI(string leaderboardId) { Debug.Log("ShowLeaderboardUI " + leaderboardId); }
	}
}
