// Stand-in for the Unity engine: Screen (window size and mode), Resolution, Cursor.
namespace UnityEngine
{
    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        // The desktop's mode; the host may change it before the game starts.
        internal static Resolution desktop = new Resolution { width = 1920, height = 1080 };

        public static int width { get; private set; } = 1024;
        public static int height { get; private set; } = 768;
        public static bool fullScreen { get; set; }

        // The monitor's current mode: the game's size in full screen, else the desktop.
        public static Resolution currentResolution
        {
            get { return fullScreen ? new Resolution { width = width, height = height } : desktop; }
        }

        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        // The cursor last set (null: the system arrow), for the host to show.
        internal static Texture2D texture;
        internal static Vector2 hotspot;

        public static void SetCursor(Texture2D tex, Vector2 hotSpot, CursorMode mode) { texture = tex; hotspot = hotSpot; }
    }
}
