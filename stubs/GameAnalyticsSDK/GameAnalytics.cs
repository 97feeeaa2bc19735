// Plain stand-in for the GameAnalytics service (no analytics server here): prints each event.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("GameAnalytics design event: " + eventName);
        }
    }
}
