// Stand-in for Unity's UnityEngine.Debug: plain, prints to Engine.Log.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
        /// <summary>
        /// This draws nothing, whereas Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }
}
