/*
 * Wraps the AppsFlyer SDK for the game in a single MonoBehaviour that survives scene loads. Awake
 * keeps the first instance, destroys any later duplicate and, if _isAutoInit is set, calls Init,
 * which configures the key, debug flag and app id and starts the SDK once. The static Log methods
 * each build a string dictionary of event values and send it with trackRichEvent. They send
 * nothing unless an instance exists and Init has completed, so calls made before that are dropped
 * without any message.
 */
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerManager : MonoBehaviour
{
    /// <summary>
    /// The kept instance; every static method reads its flags through this field.
    /// </summary>
    private static AppsFlyerManager _Instance = null;

    public bool _isAutoInit = true;
    public bool _isDebug = true;
    /// <summary>
    /// Set only at the end of Init; it blocks a second SDK start and gates all event logging.
    /// </summary>
    private bool _isInit = false;

    private const string _devKey = "YOUR_APPSFLYER_DEV_KEY";
    private const string _appId = "YOUR_APP_ID";

    private void Awake()
    {
        if(_Instance == null)
        {
            // Keeps this object across scene loads so the instance and its initialized state
            // outlive the first scene.
            DontDestroyOnLoad(this);
            _Instance = this;

            if (_isAutoInit)
            {
                Init();
            }
        }
        else if(_Instance != this)
        {
            // A manager placed in a later scene removes its own GameObject, leaving the first one
            // in charge.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Can be called by hand when _isAutoInit is false, but only after an instance's Awake; called
    /// earlier, it only logs.
    /// </summary>
    public static void Init()
    {
        if(_Instance != null)
        {
            if(!_Instance._isInit)
            {
                //This is your AppsFlyer devkey
                AppsFlyer.setAppsFlyerKey(_devKey);
                AppsFlyer.setIsDebug(_Instance._isDebug);

                //For Android only, add your app id
                AppsFlyer.setAppID(_appId); 

                //Initialization method - case sensitive
                AppsFlyer.init(_devKey, "AppsFlyerTrackerCallbacks"); 

                // Repeated Init calls skip everything above once this is true.
                _Instance._isInit = true;
                Debug.Log("-> AppsFlyer Init !");
            }
        }
        else
        {
            Debug.Log("-> AppsFlyer is not inited");
        }
    }

    public static void LogStageEvent(string type, string stageIndex)
    {
        if (_Instance != null && _Instance._isInit)
        {
            Debug.Log("-> AppsFlyer LogStageEvent !");

            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_content_type", type);
            eventValues.Add("af_level", stageIndex);

            AppsFlyer.trackRichEvent("af_level_achieved", eventValues);

            Debug.Log("-> AppsFlyer LogStageEvent end !");
        }
    }

    public static void LogTutorialEndEvent() {
        if (_Instance != null && _Instance._isInit) {
            Debug.Log("-> AppsFlyer LogStageEvent !");

            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_content_type", "Tutorial End");

            // Uses the same event name as LogStageEvent but sends only a content type, with no
            // level value.
            AppsFlyer.trackRichEvent("af_level_achieved", eventValues);

            Debug.Log("-> AppsFlyer LogStageEvent end !");
        }
    }

    public static void LogCostEvent(string id, string currency, string revenue, string quantity)
    {
        if (_Instance != null && _Instance._isInit)
        {
            Debug.Log("-> AppsFlyer LogCostEvent !");

            Dictionary<string, string> eventValues = new Dictionary<string, string>();
            eventValues.Add("af_content_id", id);
            eventValues.Add("af_currency", currency);
            eventValues.Add("af_revenue", revenue);
            eventValues.Add("af_quantity", quantity);

            // The id is appended to the prefix, so id "gem100" gives the event name
            // "af_purchasezgem100", one event name per product id.
            string eventName = string.Format("af_purchasez{0}", id);

            AppsFlyer.trackRichEvent(eventName, eventValues);

            Debug.Log("-> AppsFlyer LogCostEvent end !");
        }
    }
}
