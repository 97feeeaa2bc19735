/*
 * Contract for API results, each of which reports its outcome as a Status through getStatus.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	using global::GooglePlayGames;
	using global::GooglePlayGames.BasicApi;
	using global::GooglePlayGames.BasicApi.Multiplayer;
	using global::UnityEngine;
	using Com.Google.Android.Gms.Common.Api;

	public interface Result
	{
		Status getStatus();
	}
}
