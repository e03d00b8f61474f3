// Stand-in for Unity's UnityEngine.Application: plain, only what the game calls (Unity 5 LoadLevel API).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Application
    {
        internal static string s_LoadedLevelName = "";

        public static string loadedLevelName { get { return s_LoadedLevelName; } }
        public static string persistentDataPath
        {
            get { System.IO.Directory.CreateDirectory(Engine.PersistentDataPath); return Engine.PersistentDataPath; }
        }

        /// <summary>Requests the load; it runs at the end of the current frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }

        /// <summary>Web-player call into the page's JavaScript: does nothing here.</summary>
        public static void ExternalCall(string functionName, params object[] args) { }
        /// <summary>No rendering here: does nothing.</summary>
        public static void CaptureScreenshot(string filename) { }
    }
}
