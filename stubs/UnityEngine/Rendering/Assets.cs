// Stand-in for Unity's asset types (Sprite, Texture, Texture2D, Material, Mesh, AudioClip): blank placeholders with names and sizes.
namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture { }

    public sealed class Sprite : Object
    {
        [SerializeField] internal Bounds m_Bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
        internal Sprite() { }
        /// <summary>Local bounds in world units (the placeholder's size, centred on the pivot).</summary>
        public Bounds bounds { get { return m_Bounds; } }
    }

    public class Material : Object
    {
        internal Material() { }
        public void SetInt(string name, int value) { }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] internal float m_Length = 1f;
        internal AudioClip() { }
        public float length { get { return m_Length; } }
    }
}
