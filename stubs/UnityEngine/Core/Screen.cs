// Stand-in for Unity's UnityEngine.Screen: plain, a fixed 720x1280 portrait phone screen.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }
}
