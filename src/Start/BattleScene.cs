// Stand-in for the Unity scene "Battle" (build index 3); the battle helper replaces this placeholder.
public static class BattleScene
{
    public static void Build()
    {
    }
}
