// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityEvent<T0>, UnityAction): runtime listeners plus inspector-style persistent calls.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    // One inspector entry: target object, method name and an optional fixed argument (Object, int, float, string, bool or enum).
    [Serializable]
    internal sealed class PersistentCall
    {
        internal enum Mode { Dynamic, Object, Int, Float, String, Bool, Enum }
        [SerializeField] internal Object m_Target;
        [SerializeField] internal string m_MethodName;
        [SerializeField] internal Mode m_Mode;
        [SerializeField] internal Object m_ObjectArgument;
        [SerializeField] internal int m_IntArgument;
        [SerializeField] internal float m_FloatArgument;
        [SerializeField] internal string m_StringArgument;
        [SerializeField] internal bool m_BoolArgument;
        [SerializeField] internal string m_EnumType;

        internal object Argument
        {
            get
            {
                switch (m_Mode)
                {
                    case Mode.Object: return m_ObjectArgument;
                    case Mode.Int: return m_IntArgument;
                    case Mode.Float: return m_FloatArgument;
                    case Mode.String: return m_StringArgument;
                    case Mode.Bool: return m_BoolArgument;
                    case Mode.Enum: return Enum.ToObject(Type.GetType(m_EnumType), m_IntArgument);
                    default: return null;
                }
            }
        }
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        [SerializeField] List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        internal virtual Type DynamicType { get { return null; } }

        internal void AddPersistent(Object target, string method, object argument)
        {
            if ((object)target == null) throw new ArgumentNullException(nameof(target));
            var call = new PersistentCall { m_Target = target, m_MethodName = method };
            switch (argument)
            {
                // A null argument makes a Dynamic call, which here may bind either a method taking
                // the event's own argument or a parameterless one, while Unity keeps these apart
                // as its event-defined and void modes.
                case null: call.m_Mode = PersistentCall.Mode.Dynamic; break;
                case Object o: call.m_Mode = PersistentCall.Mode.Object; call.m_ObjectArgument = o; break;
                case Enum e: call.m_Mode = PersistentCall.Mode.Enum; call.m_IntArgument = Convert.ToInt32(e); call.m_EnumType = e.GetType().AssemblyQualifiedName; break;
                case int i: call.m_Mode = PersistentCall.Mode.Int; call.m_IntArgument = i; break;
                case float f: call.m_Mode = PersistentCall.Mode.Float; call.m_FloatArgument = f; break;
                case string s: call.m_Mode = PersistentCall.Mode.String; call.m_StringArgument = s; break;
                case bool b: call.m_Mode = PersistentCall.Mode.Bool; call.m_BoolArgument = b; break;
                default: throw new ArgumentException("A persistent listener argument must be an Object, int, float, string, bool or enum, not " + argument.GetType());
            }
            if (Find(target.GetType(), method, call.m_Mode == PersistentCall.Mode.Dynamic ? DynamicType : argument.GetType(), call.m_Mode == PersistentCall.Mode.Dynamic) == null)
                throw new ArgumentException("No method '" + method + "' on " + target.GetType().Name + " fits this event" + (argument == null ? "" : " with argument " + argument));
            m_PersistentCalls.Add(call);
        }

        static readonly Dictionary<(Type, string, Type, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();

        // With an argument type: a one-parameter method taking it; dynamic calls may also use a parameterless one.
        static MethodInfo Find(Type type, string name, Type argType, bool allowNoArgs)
        {
            var key = (type, name, argType, allowNoArgs);
            if (s_Cache.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo noArgs = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.ContainsGenericParameters) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && argType != null && ps[0].ParameterType.IsAssignableFrom(argType)) { found = m; break; }
                    if (ps.Length == 0 && noArgs == null) noArgs = m;
                }
            if (found == null && (allowNoArgs || argType == null)) found = noArgs;
            return s_Cache[key] = found;
        }

        internal void InvokePersistent(object dynamicArg)
        {
            foreach (PersistentCall call in m_PersistentCalls.ToArray())
            {
                if (call.m_Target == null) continue;
                bool dynamic = call.m_Mode == PersistentCall.Mode.Dynamic;
                object arg = dynamic ? dynamicArg : call.Argument;
                MethodInfo m = Find(call.m_Target.GetType(), call.m_MethodName, dynamic ? DynamicType : arg?.GetType(), dynamic);
                if (m == null) continue;
                try { m.Invoke(call.m_Target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> m_Calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Calls.Add(call); }
        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in m_Calls.ToArray()) a();
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        internal override Type DynamicType { get { return typeof(T0); } }

        /// <summary>
        /// Unlike Unity's UnityEvent&lt;T0&gt;, which also runs listeners added at run time, this
        /// Invoke runs only the persistent calls, so a one-argument event can be given calls only
        /// through AddPersistent here.
        /// </summary>
        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
        }
    }
}
