// Stand-in for Unity's UnityEngine.RectTransform: plain, only what the game calls (anchoredPosition = localPosition.xy;
// the anchors only place the children when the rect is resized).
// sizeDelta starts at zero, so only what a scene sizes can cover another graphic (see Engine.Click).
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        [SerializeField] Vector2 m_SizeDelta;
        [SerializeField] Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f), m_AnchorMax = new Vector2(0.5f, 0.5f);

        internal RectTransform() { }

        public Vector2 anchoredPosition
        {
            get { return new Vector2(m_LocalPosition.x, m_LocalPosition.y); }
            set { m_LocalPosition = new Vector3(value.x, value.y, m_LocalPosition.z); }
        }
        public Vector2 anchorMin { get { return m_AnchorMin; } set { m_AnchorMin = value; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { m_AnchorMax = value; } }
        // A resize keeps each child where its anchors hold it (e.g. on the bottom edge); the children's sizes stay.
        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set
            {
                foreach (Transform c in m_Children)
                    if (c is RectTransform r)
                        r.m_LocalPosition += Vector3.Scale((r.m_AnchorMin + r.m_AnchorMax) * 0.5f - new Vector2(0.5f, 0.5f), value - m_SizeDelta);
                m_SizeDelta = value;
            }
        }
        // Whether the screen point lies inside this rect (centred on the position, scaled as the object is).
        internal bool Covers(Vector3 point)
        {
            Vector3 scale = lossyScale, at = position;
            return Mathf.Abs(point.x - at.x) <= Mathf.Abs(m_SizeDelta.x * scale.x) * 0.5f
                && Mathf.Abs(point.y - at.y) <= Mathf.Abs(m_SizeDelta.y * scale.y) * 0.5f
                && m_SizeDelta.x != 0f && m_SizeDelta.y != 0f;
        }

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
