// Stand-in for Unity's UnityEngine.RuntimeAnimatorController and AnimatorOverrideController: an override plays its
// base controller's states.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		internal RuntimeAnimatorController() { }

		// The controller whose state machines an Animator plays.
		internal virtual AnimatorController Resolve() { return null; }
	}

	public class AnimatorOverrideController : RuntimeAnimatorController
	{
		[SerializeField] RuntimeAnimatorController m_Controller;

		public AnimatorOverrideController() { }

		public RuntimeAnimatorController runtimeAnimatorController { get { return m_Controller; } set { m_Controller = value; } }

		internal override AnimatorController Resolve() { return m_Controller != null ? m_Controller.Resolve() : null; }
	}
}
