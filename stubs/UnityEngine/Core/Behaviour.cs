// Stand-in for Unity's UnityEngine.Behaviour: plain, only what the game calls.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        internal bool m_LiveEnabled;   // between OnEnable and OnDisable

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (value) { if (m_GameObject.LiveActive) Engine.Activate(this); }
                else Engine.Disable(this);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }

        // Engine hooks for built-in behaviours (animator, colliders, audio): called with OnEnable / OnDisable.
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
    }
}
