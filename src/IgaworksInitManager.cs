/*
 * Starts the Android analytics plugin by initializing it, then reporting application start and
 * session start in that order, with a log line before and after.
 */
using UnityEngine;

public class IgaworksInitManager : MonoBehaviour
{
    public static void Init() {
        print("-> Igaworks Init !");
        IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startApplication();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
        print("-> Igaworks Ready !");
    }
}
