/*
 * Declares two identically shaped internal listener interfaces, one in IgaworksUnityAOS and one in
 * IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager, each with a popup-click callback
 * and a cancel-button callback.
 */
namespace IgaworksUnityAOS
{
	using UnityEngine;
	using System.Runtime.CompilerServices;
	using global::IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager;
	using CallbackTypeList = global::IgaworksUnityAOS.IgawCommon.CallbackTypeList;
	using IgawAdPopcornBuilder = global::IgaworksUnityAOS.IgawAdPopcorn.IgawAdPopcornBuilder;
	using IgawAdRPBuilder = global::IgaworksUnityAOS.IgawAdRP.IgawAdRPBuilder;
	using IgawReceiveEvent = global::IgaworksUnityAOS.IgawCommon.IgawReceiveEvent;

	/// <summary>
	/// Namespace members are found before imported types, so the bare name here means this
	/// interface, not the imported one.
	/// </summary>
	interface IgawLiveOpsPopupUnityEventListener
	{
		void onPopupClick();
        void onCancelPopupBtnClick();
	}
}

namespace IgaworksUnityAOS.IgaworksUnityAOS.IgawLiveOpsPopupEventManager
{
    interface IgawLiveOpsPopupUnityEventListener
    {
        void onPopupClick();
        void onCancelPopupBtnClick();
    }
}
