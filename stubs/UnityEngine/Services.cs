// Stand-ins (not the vendors' code) for the ads service and the Play Games leaderboards: nothing
// leaves this machine. An ad ends Finished unless the host asked for Skipped; a score is kept and
// printed under its board id.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		internal static void Reset() { initialized = false; }
		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady(string placementId) { return initialized; }
		public static void Show() { Show("default", null); }

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result = Engine.skipNextAd ? ShowResult.Skipped : ShowResult.Finished;
			Engine.skipNextAd = false;
			Engine.Print("ad: " + placementId + " " + result);
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}

namespace UnityEngine
{
	public class LocalUser
	{
		public void Authenticate(Action<bool> callback) { callback(true); }
	}

	public static class Social
	{
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public static readonly LocalUser localUser = new LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			scores[board] = score;
			Engine.Print("leaderboard " + board + ": " + score);
			callback(true);
		}

		public static void ShowLeaderboardUI()
		{
			Engine.Print("leaderboards: " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate() { }
	}
}
