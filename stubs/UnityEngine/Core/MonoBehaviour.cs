// Stand-in for Unity's UnityEngine.MonoBehaviour: plain, only what the game calls (coroutines; messages found by reflection).
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_Started;
        internal Action[] m_Messages;   // bound lazily by Engine.Call

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null."); return null; }
            return Engine.StartCoroutine(this, routine, null);
        }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.FindCoroutineMethod(GetType(), methodName, value != null);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            IEnumerator routine;
            try { routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); return null; }
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }
        /// <summary>
        /// No StopCoroutine(Coroutine) overload exists here, unlike Unity, so the handle returned
        /// by StartCoroutine cannot be used to stop its coroutine.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.m_Routine == routine); }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_MethodName == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(this, null); }
    }
}
