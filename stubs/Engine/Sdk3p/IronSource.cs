// Stand-in for the ironSource ads SDK (IronSource, IronSourceEvents, IronSourcePlacement): a rewarded video is always available.
using System;
using UnityEngine;

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    public bool isRewardedVideoAvailable()
    {
        Debug.Log("[ironSource stand-in] isRewardedVideoAvailable: true");
        return true;
    }

    // The video "plays" until the next frame, then the rewarded and closed events are raised.
    public void showRewardedVideo()
    {
        Debug.Log("[ironSource stand-in] showRewardedVideo");
        // The placement is always DefaultRewardedVideo, whatever placement the game set up.
        SdkFrame.Later(() => IronSourceEvents.RaiseRewardedAndClosed(new IronSourcePlacement("DefaultRewardedVideo")));
    }
}

public class IronSourcePlacement
{
    readonly string m_PlacementName;

    public IronSourcePlacement(string placementName)
    {
        m_PlacementName = placementName;
    }

    public string getPlacementName()
    {
        return m_PlacementName;
    }
}

public static class IronSourceEvents
{
    /// <summary>
    /// Never raised here, so subscribers never hear of a change; the real SDK raises it as
    /// availability changes.
    /// </summary>
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action onRewardedVideoAdClosedEvent;

    static IronSourceEvents()
    {
        Host.OnReset += () =>
        {
            onRewardedVideoAvailabilityChangedEvent = null;
            onRewardedVideoAdRewardedEvent = null;
            onRewardedVideoAdClosedEvent = null;
        };
    }

    internal static void RaiseRewardedAndClosed(IronSourcePlacement placement)
    {
        Debug.Log("[ironSource stand-in] onRewardedVideoAdRewardedEvent " + placement.getPlacementName());
        onRewardedVideoAdRewardedEvent?.Invoke(placement);
        Debug.Log("[ironSource stand-in] onRewardedVideoAdClosedEvent");
        onRewardedVideoAdClosedEvent?.Invoke();
    }
}
