/*
 * Implementation hooks: build the native configuration and token client, and fetch player stats
 * through a callback from a raw API-client pointer.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
	    GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();

	    TokenClient CreateTokenClient(string playerId, bool reset);

	    void GetPlayerStats(IntPtr apiClientPtr,
				Action<CommonStatusCodes, PlayerStats> callback);
    }
}
