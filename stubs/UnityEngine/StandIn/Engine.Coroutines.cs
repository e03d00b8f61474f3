// Stand-in for Unity's coroutine scheduler: plain (yield null, WaitForSeconds, WaitForFixedUpdate, WaitForEndOfFrame, nested).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static partial class Engine
    {
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static long s_FixedPhase, s_EndOfFramePhase;

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (owner.m_Destroyed || !owner.m_GameObject.LiveActive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            if (co.m_Done) return;
            bool more;
            try { more = co.m_Routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (co.m_Done) return;   // stopped from inside its own step
            if (!more) { Finish(co); return; }
            object y = co.m_Routine.Current;
            co.m_Wait = Coroutine.Wait.Frame;
            co.m_Stamp = Time.s_FrameCount;
            switch (y)
            {
                case WaitForSeconds w:
                    co.m_Wait = Coroutine.Wait.Scaled; co.m_Until = Time.s_Time + w.m_Seconds; break;
                case WaitForFixedUpdate _:
                    co.m_Wait = Coroutine.Wait.Fixed; co.m_Stamp = s_FixedPhase; break;
                case WaitForEndOfFrame _:
                    co.m_Wait = Coroutine.Wait.EndOfFrame; co.m_Stamp = s_EndOfFramePhase; break;
                case Coroutine inner:
                    WaitOn(co, inner); break;
                case IEnumerator nested:
                    WaitOn(co, StartCoroutine(co.m_Owner, nested, null)); break;
            }
        }

        static void WaitOn(Coroutine co, Coroutine inner)
        {
            if (inner == null || inner.m_Done) return;   // treated as yield null
            co.m_Wait = Coroutine.Wait.Nested;
            (inner.m_Waiters ??= new List<Coroutine>()).Add(co);
        }

        static void Finish(Coroutine co)
        {
            co.m_Done = true;
            if (co.m_Waiters == null) return;
            foreach (Coroutine w in co.m_Waiters.ToArray())
                if (!w.m_Done && w.m_Wait == Coroutine.Wait.Nested) Step(w);
        }

        static void RunCoroutines(Coroutine.Wait phase)
        {
            if (phase == Coroutine.Wait.Fixed) s_FixedPhase++;
            if (phase == Coroutine.Wait.EndOfFrame) s_EndOfFramePhase++;
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                bool resume;
                switch (co.m_Wait)
                {
                    case Coroutine.Wait.Frame: resume = phase == Coroutine.Wait.Frame && Time.s_FrameCount > co.m_Stamp; break;
                    case Coroutine.Wait.Scaled: resume = phase == Coroutine.Wait.Frame && Time.s_FrameCount > co.m_Stamp && Time.s_Time >= co.m_Until - 1e-6; break;
                    case Coroutine.Wait.Fixed: resume = phase == Coroutine.Wait.Fixed && co.m_Stamp < s_FixedPhase; break;
                    case Coroutine.Wait.EndOfFrame: resume = phase == Coroutine.Wait.EndOfFrame && co.m_Stamp < s_EndOfFramePhase; break;
                    default: resume = false; break;
                }
                if (resume) Step(co);
            }
        }

        /// <summary>Stops the owner's coroutines that match (all when match is null).</summary>
        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines)
                if (!co.m_Done && ReferenceEquals(co.m_Owner, owner) && (match == null || match(co))) co.m_Done = true;
        }

        internal static MethodInfo FindCoroutineMethod(Type type, string name, bool withArgument)
        {
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(AnyInstance))
                {
                    if (m.Name != name || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                    int n = m.GetParameters().Length;
                    if (n == (withArgument ? 1 : 0)) return m;
                    if (n <= 1) fallback ??= m;
                }
            return fallback;
        }
    }
}
