// Stand-in for Google Play games (a sign-in service: a plain stand-in). It signs in a stand-in player and keeps what is reported to it.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();
		readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();

		public static PlayGamesPlatform Activate()
		{
			PlayGamesPlatform platform = new PlayGamesPlatform();
			Social.Active = platform;
			return platform;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		/// <summary>
		/// Keeps each board's best score in memory, whereas Play Games sends scores to its servers.
		/// </summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (user.authenticated && (!scores.ContainsKey(board) || score > scores[board])) scores[board] = score;
			callback(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (user.authenticated) achievements[achievementID] = Math.Max(progress, achievements.GetValueOrDefault(achievementID));
			callback(user.authenticated);
		}

		/// <summary>
		/// Logs the board instead of opening Play Games' leaderboard screen.
		/// </summary>
		public void ShowLeaderboardUI(string board)
		{
			Debug.Log(string.Format("[play games] leaderboard {0}: {1}", board, scores.ContainsKey(board) ? scores[board] + " by " + user.userName : "no score"));
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("[play games] achievements:" + (achievements.Count == 0 ? " none" : ""));
			foreach (var a in achievements) Debug.Log(string.Format("[play games]   {0} {1}%", a.Key, a.Value));
		}
	}
}
