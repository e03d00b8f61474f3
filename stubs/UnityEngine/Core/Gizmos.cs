// Stand-in for Unity's UnityEngine.Gizmos: editor drawing, no-ops here.
namespace UnityEngine
{
    public sealed class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
