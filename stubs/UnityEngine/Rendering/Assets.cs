// Stand-in for Unity's asset types (Sprite, Texture, Texture2D, Material, Mesh, AudioClip): blank placeholders with names and sizes.
using System.Collections.Generic;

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
        readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
        internal Material() { }
        public Material(Material source) { m_Name = source.m_Name; foreach (var kv in source.m_Ints) m_Ints[kv.Key] = kv.Value; }
        public void SetInt(string name, int value) { m_Ints[name] = value; }
        public int GetInt(string name) { return m_Ints.TryGetValue(name, out int v) ? v : 0; }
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
