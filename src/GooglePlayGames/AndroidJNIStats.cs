/*
 * Delegate that reports a double progress value for a string id and takes a bool callback.
 */
namespace GooglePlayGames
{
  using System;
  using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
  using GooglePlayGames.OurUtils;
  using UnityEngine;

    internal delegate void ReportProgress(string id, double progress,
    Action<bool> callback);
}
