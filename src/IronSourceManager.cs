/*
 * Wraps the IronSource SDK's rewarded-video events behind static callbacks on one persistent
 * instance. Awake must run before any static accessor or Init, because they all go through
 * _Instance. Init subscribes this instance's handlers to the SDK events once, and each handler
 * forwards to whichever callback is currently assigned. Each callback holds a single handler,
 * since assigning one replaces the previous one.
 */
using UnityEngine;
using System;

public class IronSourceManager : MonoBehaviour
{
	static IronSourceManager _Instance;

    public static Action OnGetRewardedCallback
    {
        get
        {
            // Throws if no instance has woken yet, because _Instance is dereferenced directly.
            return _Instance._onGetRewardedCallback;
        }
        set
        {
            // Plain assignment replaces any earlier handler instead of adding to it.
            _Instance._onGetRewardedCallback = null;
            _Instance._onGetRewardedCallback = value;
        }
    }

    public static Action OnClosedVideoCallback
    {
        get
        {
            return _Instance._onClosedVideoCallback;
        }
        set
        {
            _Instance._onClosedVideoCallback = null;
            _Instance._onClosedVideoCallback = value;
        }
    }

    public static Action<bool> OnVideoAvailabilityCallback
    {
        get
        {
            return _Instance._onVideoAvailabilityCallback;
        }
        set
        {
            _Instance._onVideoAvailabilityCallback = null;
            _Instance._onVideoAvailabilityCallback = value;
        }
    }

    bool _isInit = false;
    Action _onGetRewardedCallback = null;
    Action _onClosedVideoCallback = null;
    Action<bool> _onVideoAvailabilityCallback = null;

    public static bool IsRewardedVideoAvailable
    {
        get
        {
            return IronSource.Agent.isRewardedVideoAvailable();
        }
    }

    private void Awake()
    {
        // The first instance persists across scenes, and later duplicates destroy themselves.
        if (_Instance == null)
        {
            _Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (_Instance != this)
        {
            Destroy(gameObject);
        }
    }

    public static void Init()
    {
        // The _isInit guard stops handlers from being subscribed twice, which would fire every
        // callback twice.
        if (_Instance != null && !_Instance._isInit)
        {
            IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += _Instance.OnRewardedVideoAvailabilityChanged;
            IronSourceEvents.onRewardedVideoAdRewardedEvent += _Instance.OnRewardedVideoGetRewarded;
            IronSourceEvents.onRewardedVideoAdClosedEvent += _Instance.OnRewardedVideoClosed;
            _Instance._isInit = true;
        }
    }

    public static void ShowRewardedVideo()
    {
        // Does nothing when no video is available, so no callback fires in that case.
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
        }
    }

    void OnRewardedVideoAvailabilityChanged(bool state)
    {
        // An event with no callback assigned is dropped.
        if (_onVideoAvailabilityCallback != null)
            _onVideoAvailabilityCallback.Invoke(state);
    }

    void OnRewardedVideoClosed()
    {
        if (_onClosedVideoCallback != null)
            _onClosedVideoCallback.Invoke();
    }

    void OnRewardedVideoGetRewarded(IronSourcePlacement placement)
    {
        if (_onGetRewardedCallback != null)
            _onGetRewardedCallback.Invoke();
    }
}
