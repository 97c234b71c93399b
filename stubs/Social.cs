// Stand-in for Unity's Social API (Game Center, not available here): a local platform, as Unity's own in the editor.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string id { get; }
	}
	public interface IScore
	{
		string leaderboardID { get; set; }
		long value { get; set; }
		string userID { get; }
	}
	public interface IAchievement
	{
		bool completed { get; }
	}
	public interface ILeaderboard
	{
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}

namespace UnityEngine
{
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public bool authenticated { get; set; }
			public string id => "0";
			public void Authenticate(Action<bool> callback) { authenticated = true; callback?.Invoke(true); }
		}
		class Score : IScore
		{
			public string leaderboardID { get; set; }
			public long value { get; set; }
			public string userID { get; set; }
			public override string ToString() => "Value: '" + value + "' Category: '" + leaderboardID + "' PlayerID: '" + userID + "'";
		}
		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
			public IScore[] scores { get; private set; } = new IScore[0];
			public void LoadScores(Action<bool> callback)
			{
				scores = ReportedScores.Where(s => s.leaderboardID == id).OrderByDescending(s => s.value).ToArray();
				callback?.Invoke(true);
			}
		}

		static LocalUser user = new LocalUser();
		public static ILocalUser localUser => user;
		public static int LeaderboardUIShown, AchievementsUIShown;
		public static readonly Dictionary<string, double> AchievementProgress = new Dictionary<string, double>();
		public static readonly List<IScore> ReportedScores = new List<IScore>();

		/// <summary>
		/// Only counts calls for tests to read, while Unity's opens the platform's leaderboard
		/// screen.
		/// </summary>
		public static void ShowLeaderboardUI() => LeaderboardUIShown++;
		public static void ShowAchievementsUI() => AchievementsUIShown++;
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			AchievementProgress[achievementID] = progress;
			callback?.Invoke(true);
		}
		/// <summary>
		/// Every report is kept, with the fixed local user id. LoadScores later filters these by
		/// board id, best first.
		/// </summary>
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			ReportedScores.Add(new Score { value = score, leaderboardID = board, userID = user.id });
			callback?.Invoke(true);
		}
		public static ILeaderboard CreateLeaderboard() => new Leaderboard();

		public static void ResetLocal()
		{
			user = new LocalUser();
			LeaderboardUIShown = AchievementsUIShown = 0;
			AchievementProgress.Clear();
			ReportedScores.Clear();
		}
	}
}
