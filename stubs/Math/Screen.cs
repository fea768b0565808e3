// Stand-in for Unity's UnityEngine.Screen (core module): only the members this project uses.
namespace UnityEngine
{
    /// <summary>The game view: a fixed 1920 x 1080 pixel screen.</summary>
    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }
}
