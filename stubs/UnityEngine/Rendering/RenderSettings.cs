// Stand-in for Unity's UnityEngine.RenderSettings: keeps the value only.
namespace UnityEngine
{
    public sealed class RenderSettings
    {
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }
}
