// Generated from: com.google.android.gms.games.stats.Stats.LoadPlayerStatsResult.java
namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// A Result that also carries the loaded player stats alongside its status.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : global::Com.Google.Android.Gms.Common.Api.Result
	{
		PlayerStats getPlayerStats();
	}
	
}
