/*
 * Result of loading player stats: being a Result it carries a Status, and getPlayerStats returns
 * the stats.
 */
namespace Com.Google.Android.Gms.Games.Stats
{
	using global::GooglePlayGames;
	using global::GooglePlayGames.BasicApi;
	using global::GooglePlayGames.BasicApi.Multiplayer;
	using global::UnityEngine;

	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		PlayerStats getPlayerStats();
	}
}
