// Stand-in for the Google Play Games plug-in: not rebuilt. The local player signs in when asked;
// reported scores and achievements are kept and printed; a leaderboard is printed with the scores
// reported to it. The remaining types are declarations that src/GooglePlayGames names.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;
		public static bool DebugLogEnabled { get; set; }
		public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

		/// <summary>Scores reported, by leaderboard id.</summary>
		public readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();
		/// <summary>Progress reported, by achievement id.</summary>
		public readonly Dictionary<string, double> Achievements = new Dictionary<string, double>();
		readonly LocalUser user = new LocalUser();
		public ILocalUser localUser => user;

		public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration) => instance = new PlayGamesPlatform();

		/// <summary>Makes this the platform that Social speaks to.</summary>
		public static PlayGamesPlatform Activate() => (PlayGamesPlatform)(Social.Active = Instance);

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!Scores.ContainsKey(board)) Scores[board] = new List<long>();
			Scores[board].Add(score);
			Debug.Log("Play Games: score " + score + " reported to " + board);
			callback?.Invoke(user.authenticated);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Achievements[achievementID] = progress;
			Debug.Log("Play Games: achievement " + achievementID + " at " + progress);
			callback?.Invoke(user.authenticated);
		}

		public void ShowLeaderboardUI() => Debug.Log("Play Games: leaderboards " + string.Join(", ", Scores.Keys));

		public void ShowLeaderboardUI(string leaderboardId) =>
			Debug.Log("Play Games: leaderboard " + leaderboardId + ": " + string.Join(", ", Scores.TryGetValue(leaderboardId, out List<long> s) ? s.OrderByDescending(x => x) : Enumerable.Empty<long>()));

		sealed class LocalUser : ILocalUser
		{
			public bool authenticated { get; private set; }
			public void Authenticate(Action<bool> callback)
			{
				authenticated = true;
				Debug.Log("Play Games: local player signed in");
				callback?.Invoke(true);
			}
		}
	}
}

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}

	public enum CommonStatusCodes { Success = 0 }
	public enum ResponseStatus { Success = 1 }
	public class PlayerStats { }
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation { }
	public class TurnBasedMatch { }
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}
