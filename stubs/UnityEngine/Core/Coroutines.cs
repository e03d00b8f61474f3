// Stand-in for Unity's coroutine types (Coroutine and the yield instructions): plain, only what the game calls.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { Frame, Scaled, Fixed, EndOfFrame, Nested }
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;
        internal Wait m_Wait;
        internal long m_Stamp;
        internal double m_Until;
        internal List<Coroutine> m_Waiters;
        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    /// <summary>
    /// Unity also has WaitForSecondsRealtime, WaitUntil and WaitWhile; this stub has none of them.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
