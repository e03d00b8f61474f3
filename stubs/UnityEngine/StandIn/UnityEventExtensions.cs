// Stand-in for Unity's inspector event wiring: scenes add persistent listeners the way the inspector stores them.
using UnityEngine.Events;

namespace UnityEngine.StandIn
{
    public static class UnityEventExtensions
    {
        /// <summary>Adds an inspector-style persistent call: invoked by reflection on target, copied and re-pointed
        /// by Instantiate. Without argument, a UnityEvent&lt;T0&gt; passes its own value (or calls a parameterless method).
        /// Throws ArgumentException when target has no fitting method.</summary>
        public static void AddPersistentListener(this UnityEventBase evt, Object target, string method, object argument = null)
        {
            evt.AddPersistent(target, method, argument);
        }
    }
}
