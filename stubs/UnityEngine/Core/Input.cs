// Stand-in for Unity's UnityEngine.Input: plain, mouse button 0 and position only (set by Engine.SetMouse).
namespace UnityEngine
{
    public sealed class Input
    {
        static bool s_Down, s_NextDown;
        static Vector3 s_Position, s_NextPosition;

        internal static void Set(bool down, Vector2 position) { s_NextDown = down; s_NextPosition = position; }
        internal static void BeginFrame() { s_Down = s_NextDown; s_Position = s_NextPosition; }
        internal static void ResetAll() { s_Down = s_NextDown = false; s_Position = s_NextPosition = Vector3.zero; }

        public static Vector3 mousePosition { get { return s_Position; } }
        /// <summary>
        /// Only button 0 is tracked and any other button always reads false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Down; }
    }
}
