/*
 * Player stats contract: loadPlayerStats takes an API client and a forceReload flag, and returns a
 * PendingResult typed to the load-stats result object.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	using global::GooglePlayGames;
	using global::GooglePlayGames.BasicApi;
	using global::GooglePlayGames.BasicApi.Multiplayer;
	using global::UnityEngine;
	using Com.Google.Android.Gms.Common.Api;

	public interface Stats
	{
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient apiClient, bool forceReload);
	}
}
