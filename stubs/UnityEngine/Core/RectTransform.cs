// Stand-in for Unity's UnityEngine.RectTransform: plain, only what the game calls (anchoredPosition = localPosition.xy).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta = new Vector2(100f, 100f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
        public Rect rect { get { return new Rect(-m_SizeDelta.x * 0.5f, -m_SizeDelta.y * 0.5f, m_SizeDelta.x, m_SizeDelta.y); } }

        // AddComponent<RectTransform>() on an object with a plain Transform: the RectTransform takes its place.
        internal static RectTransform Replace(GameObject go)
        {
            Transform old = go.m_Transform;
            var rt = new RectTransform
            {
                m_LocalPosition = old.m_LocalPosition, m_LocalRotation = old.m_LocalRotation, m_LocalScale = old.m_LocalScale,
                m_Parent = old.m_Parent, m_Children = old.m_Children, m_Awoken = old.m_Awoken,
            };
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            foreach (Transform c in rt.m_Children) c.m_Parent = rt;
            go.m_Components.Remove(old);
            old.m_Children = new System.Collections.Generic.List<Transform>();
            old.m_Destroyed = true;
            go.Attach(rt);
            return rt;
        }
    }
}
