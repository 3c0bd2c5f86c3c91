// Stand-in for the Play Games service (GooglePlayGames): sign-in of a local player, the best score
// per leaderboard and the progress per achievement; its leaderboard and achievement screens print.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool signedIn;
		public bool authenticated { get { return signedIn; } }
		public void Authenticate(Action<bool> callback)
		{
			// Signs in at once and always succeeds, with no account prompt; the real Play Games
			// sign-in can fail or be cancelled and answers later.
			signedIn = true;
			Engine.Out.WriteLine("play games: signed in");
			callback(true);
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }

		BasicApi.PlayGamesLocalUser user = new BasicApi.PlayGamesLocalUser();
		public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		public readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		/// <summary>Makes Play Games the active social platform.</summary>
		public static PlayGamesPlatform Activate()
		{
			if (Instance == null) Instance = new PlayGamesPlatform();
			Social.Active = Instance;
			Engine.Out.WriteLine("play games: activated");
			return Instance;
		}

		public ILocalUser localUser { get { return user; } }

		public void SignOut() { user.signedIn = false; Engine.Out.WriteLine("play games: signed out"); }

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!user.signedIn) { callback(false); return; }
			long best;
			if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
			Engine.Out.WriteLine("play games: score " + score + " to " + board);
			callback(true);
		}

		public void ReportProgress(string achievementID, double value, Action<bool> callback)
		{
			if (!user.signedIn) { callback(false); return; }
			progress[achievementID] = value;
			Engine.Out.WriteLine("play games: achievement " + achievementID + " " + value + "%");
			callback(true);
		}

		public void ShowLeaderboardUI(string board)
		{
			long best;
			bestScores.TryGetValue(board, out best);
			Engine.Out.WriteLine("play games leaderboard " + board + ": best " + best);
		}

		public void ShowAchievementsUI()
		{
			Engine.Out.WriteLine("play games achievements: " + progress.Count);
			foreach (KeyValuePair<string, double> p in progress) Engine.Out.WriteLine("  " + p.Key + " " + p.Value + "%");
		}
	}
}
