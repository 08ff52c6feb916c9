// Generated from: com.google.android.gms.common.api.Result.java
namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Anything handed back as a result exposes its outcome through getStatus.
	/// </summary>
	public interface Result
	{
		Status getStatus();
	}

	/// <summary>
	/// Receives one finished result; the constraint limits R to types implementing Result, such as
	/// Stats_LoadPlayerStatsResult.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		void onResult(R arg_Result_1);
	}
	
}
// Generated from: com.google.android.gms.games.stats.Stats.java
namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Player stats come back as a PendingResult of the stats result object.
	/// </summary>
	public interface Stats
	{
		global::Com.Google.Android.Gms.Common.Api.PendingResult<global::Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(global::Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
	
}
