// Stand-in for the Unity scene "Main" (build index 2); the hub helper replaces this placeholder.
public static partial class MainScene
{
    public static void Build()
    {
    }
}
