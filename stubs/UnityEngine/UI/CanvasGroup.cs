// Stand-in for Unity's UnityEngine.CanvasGroup: keeps values; Selectable and Engine.Click read them up the hierarchy.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        [SerializeField] bool m_Interactable = true;
        [SerializeField] bool m_BlocksRaycasts = true;

        public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
        public bool blocksRaycasts { get { return m_BlocksRaycasts; } set { m_BlocksRaycasts = value; } }

        internal static bool AllowsInteraction(Transform t) { return Allows(t, g => g.m_Interactable); }
        internal static bool AllowsRaycasts(Transform t) { return Allows(t, g => g.m_BlocksRaycasts); }

        static bool Allows(Transform t, System.Func<CanvasGroup, bool> flag)
        {
            // The walk always climbs to the root; Unity stops at a group set to
            // ignoreParentGroups, which this stub lacks.
            for (; t != null; t = t.m_Parent)
                foreach (Component c in t.m_GameObject.m_Components)
                    if (c is CanvasGroup g && g.enabled && !flag(g)) return false;
            return true;
        }
    }
}
