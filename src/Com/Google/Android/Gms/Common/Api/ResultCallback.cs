/*
 * Generic callback contract whose onResult receives a result of a type constrained to implement
 * Result.
 */
namespace Com.Google.Android.Gms.Common.Api
{
	using global::GooglePlayGames;
	using global::GooglePlayGames.BasicApi;
	using global::GooglePlayGames.BasicApi.Multiplayer;
	using global::UnityEngine;

	public interface ResultCallback<R> where R : Result
	{
		void onResult(R result);
	}
}
