// Stand-in for Unity's Time and Screen (not the engine): frames of 1/30 s run by the Host, a 1920 x 1080 screen.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.FrameTime * timeScale;
        public static float unscaledDeltaTime => Host.FrameTime;
        public static float time => (float)Host.time;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
