// Stand-in for the IGAWorks Android plugin pieces the game names: InitPlugin and Common's start calls are only logged.
using UnityEngine;

namespace IgaworksUnityAOS
{
    public class IgaworksUnityPluginAOS
    {
        public static void InitPlugin()
        {
            Debug.Log("[Igaworks stand-in] InitPlugin");
        }

        public class Common
        {
            public static void startApplication()
            {
                Debug.Log("[Igaworks stand-in] startApplication");
            }

            public static void startSession()
            {
                Debug.Log("[Igaworks stand-in] startSession");
            }
        }
    }

    class AJPLiveOpsPopupUnityEventListener : AndroidJavaProxy
    {
        public AJPLiveOpsPopupUnityEventListener(IgawLiveOpsPopupUnityEventListener listener)
            : base("IgawLiveOpsPopupUnityEventListener")
        {
        }
    }
}

// Named only by the using aliases in iGAW.cs.
namespace IgaworksUnityAOS.IgawCommon
{
    class CallbackTypeList
    {
    }

    class IgawReceiveEvent
    {
    }
}

namespace IgaworksUnityAOS.IgawAdPopcorn
{
    class IgawAdPopcornBuilder
    {
    }
}

namespace IgaworksUnityAOS.IgawAdRP
{
    class IgawAdRPBuilder
    {
    }
}
