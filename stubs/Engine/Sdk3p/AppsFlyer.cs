// Stand-in for the AppsFlyer attribution SDK (legacy static API): each call is only logged.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
    public static void setAppsFlyerKey(string key)
    {
        Debug.Log("[AppsFlyer stand-in] setAppsFlyerKey " + key);
    }

    public static void setIsDebug(bool shouldEnable)
    {
        Debug.Log("[AppsFlyer stand-in] setIsDebug " + shouldEnable);
    }

    public static void setAppID(string appleAppId)
    {
        Debug.Log("[AppsFlyer stand-in] setAppID " + appleAppId);
    }

    /// <summary>
    /// callbackObject is only logged; the real SDK sends its attribution callbacks to that object.
    /// </summary>
    public static void init(string key, string callbackObject)
    {
        Debug.Log("[AppsFlyer stand-in] init " + key + " " + callbackObject);
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        Debug.Log("[AppsFlyer stand-in] trackRichEvent " + eventName + " " + string.Join(", ", eventValues.Select(kv => kv.Key + "=" + kv.Value)));
    }
}
