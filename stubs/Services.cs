// Stand-ins for the outside services the game calls: the 2D Toolkit sprite renderer (tk2dSprite), the
// analytics service (GoogleAnalyticsV3), the rewarded-ad service (AdmobRewardManager) and the game's
// cloud backend server (NCMB).
using System;
using UnityEngine;

// 2D Toolkit's sprite renderer: records the name of the sprite it is told to show.
public class tk2dSprite : MonoBehaviour
{
    public string SpriteName { get; private set; } = "";

    public void SetSprite(string spriteName) => SpriteName = spriteName;
}

// The analytics service: each event is logged.
public class GoogleAnalyticsV3
{
    public static readonly GoogleAnalyticsV3 instance = new GoogleAnalyticsV3();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("Analytics " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }
}

// The rewarded-ad service: no ad is loaded; only a test's own call sets IsLode.
public class AdmobRewardManager
{
    public static readonly AdmobRewardManager Instance = new AdmobRewardManager();

    public bool IsLode { get; set; }
}

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(string message) : base(message)
        {
        }
    }

    // The game's cloud backend server: answers its current time (this machine's clock) and keeps
    // the player data handed to it. A test's own call can put it offline.
    public static class NCMBServer
    {
        public static bool IsOffline { get; set; }

        public static string SavedData { get; private set; }

        public static void FetchTime(Action<NCMBException, DateTime> callback)
        {
            if (IsOffline) callback(new NCMBException("offline"), default);
            else callback(null, DateTime.Now);
        }

        public static void Save(string data, Action<NCMBException> callback)
        {
            if (IsOffline)
            {
                callback(new NCMBException("offline"));
                return;
            }
            SavedData = data;
            callback(null);
        }
    }
}
