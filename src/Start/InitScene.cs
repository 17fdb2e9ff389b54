// Stand-in for the Unity scene "Init" (build index 0): the objects kept across scenes and the boot.
using UnityEngine;

public static class InitScene
{
    public static void Build()
    {
    }
}
