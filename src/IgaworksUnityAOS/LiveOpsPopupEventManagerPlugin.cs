/*
 * Wraps the Android popup event manager from a Java plugin, created with the current Unity
 * activity and a bridge object that forwards Java callbacks to the given C# listener.
 */
using UnityEngine;

namespace IgaworksUnityAOS
{
	class LiveOpsPopupEventManagerPlugin
	{
		AndroidJavaObject popupEventMgrAndroidObject;

		public LiveOpsPopupEventManagerPlugin (IgawLiveOpsPopupUnityEventListener listener)
		{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject obj_Activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");

			popupEventMgrAndroidObject = new AndroidJavaObject ("com.igaworks.unity.plugin.IgawLiveOpsPopupEventManager", obj_Activity, new AJPLiveOpsPopupUnityEventListener (listener));
		}


	}	
}
