// Stand-in for the Unity scene "Index" (build index 1): the title, chapter choice, language list and developer buttons.
using UnityEngine;

public static class IndexScene
{
    public static void Build()
    {
    }
}
