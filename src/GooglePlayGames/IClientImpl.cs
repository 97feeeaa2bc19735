/*
 * Platform client contract: deliver player stats with a status code to a callback through a native
 * client pointer, build the platform configuration, create a token client with an optional reset,
 * and set popup gravity.
 */
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;
using System;
using UnityEngine;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);
        TokenClient CreateTokenClient(bool reset);
        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
