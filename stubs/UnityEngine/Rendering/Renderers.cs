// Stand-in for Unity's UnityEngine.Renderer, SpriteRenderer, MeshRenderer, SkinnedMeshRenderer and TextMesh: keep values only.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        [SerializeField] int m_SortingOrder;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>
        /// material returns the same object as sharedMaterial here, unlike Unity, where reading
        /// material gives the renderer its own copy.
        /// </summary>
        public Material material { get { return m_Material; } set { m_Material = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }

        /// <summary>World box: the sprite's size scaled by lossyScale, around the transform (zero size without a sprite).</summary>
        public Bounds bounds
        {
            get
            {
                Sprite s = (this as SpriteRenderer)?.sprite;
                if (s == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 scale = transform.lossyScale;
                Bounds b = s.bounds;
                Vector3 size = Vector3.Scale(b.size, scale);
                return new Bounds(transform.position + transform.rotation * Vector3.Scale(b.center, scale),
                                  new Vector3(System.Math.Abs(size.x), System.Math.Abs(size.y), System.Math.Abs(size.z)));
            }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SkinnedMeshRenderer : Renderer
    {
        /// <summary>
        /// Leaves the mesh unchanged, unlike Unity, which fills it with the current pose.
        /// </summary>
        public void BakeMesh(Mesh mesh) { }
    }

    public sealed class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Color m_Color = Color.white;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
