// Stand-in for Unity's Social API: it passes each call to the active platform, which Google Play
// Games' stand-in becomes once PlayGamesPlatform.Activate runs. With none active, nobody signs in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		/// <summary>
		/// Starts null here, whereas Unity sets a default platform, so until one is activated
		/// reports fail and nobody signs in.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser => Active?.localUser ?? Nobody.Instance;
		public static void ReportScore(long score, string board, Action<bool> callback) => Call(p => p.ReportScore(score, board, callback), callback);
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Call(p => p.ReportProgress(achievementID, progress, callback), callback);
		public static void ShowLeaderboardUI() => Active?.ShowLeaderboardUI();

		static void Call(Action<ISocialPlatform> call, Action<bool> callback)
		{
			if (Active != null) call(Active);
			else callback?.Invoke(false);
		}

		sealed class Nobody : ILocalUser
		{
			public static readonly Nobody Instance = new Nobody();
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}
