// Stand-in for the Google Analytics v4 plugin: a live instance whose calls are only logged.
using UnityEngine;

public class GoogleAnalyticsV4
{
    public static readonly GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();

    public void LogScreen(string title)
    {
        Debug.Log("[GoogleAnalyticsV4 stand-in] LogScreen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Debug.Log("[GoogleAnalyticsV4 stand-in] LogEvent " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
