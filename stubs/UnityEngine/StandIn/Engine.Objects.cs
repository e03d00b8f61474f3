// Stand-in for Unity's object lifecycle (Awake/OnEnable/Start/OnDisable/OnDestroy, deferred Destroy, lookups): plain.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public static partial class Engine
    {
        internal enum Message { Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnDisable, OnDestroy }
        static readonly string[] s_MessageNames = Enum.GetNames(typeof(Message));

        internal static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        internal static readonly List<Component> s_Components = new List<Component>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Component> s_Held = new List<Component>();
        static readonly List<(Object Obj, double Due)> s_PendingDestroy = new List<(Object, double)>();
        internal static bool s_Building;

        internal static void RegisterGameObject(GameObject go) { s_GameObjects.Add(go); }
        internal static void RegisterComponent(Component c)
        {
            s_Components.Add(c);
            if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            if (s_Building) s_Held.Add(c);
        }

        // ---- activation ----
        internal static void Activate(Component c)
        {
            if (c.m_Destroyed || !c.m_GameObject.LiveActive) return;
            if (!c.m_Awoken)
            {
                if (s_Building) return;   // held back until the scene is built
                c.m_Awoken = true;
                c.EngineAwake();
                if (c is MonoBehaviour mb) Call(mb, Message.Awake);
                if (c.m_Destroyed || !c.m_GameObject.LiveActive) return;
            }
            if (c is Behaviour b && b.enabled && !b.m_LiveEnabled)
            {
                b.m_LiveEnabled = true;
                b.EngineEnable();
                if (b is MonoBehaviour mb) Call(mb, Message.OnEnable);
            }
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.m_LiveEnabled) return;
            b.m_LiveEnabled = false;
            b.EngineDisable();
            if (b is MonoBehaviour mb) Call(mb, Message.OnDisable);
        }

        internal static void ActivateTree(GameObject go)
        {
            if (!go.LiveActive) return;
            foreach (Component c in go.m_Components.ToArray()) Activate(c);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) ActivateTree(child.m_GameObject);
        }

        internal static void DeactivateTree(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is Behaviour b) Disable(b);
                if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
                if (child.m_GameObject.m_ActiveSelf) DeactivateTree(child.m_GameObject);
        }

        // ---- destruction ----
        internal static void QueueDestroy(Object obj, float t)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.m_GameObject;
            if (go != null && go.IsAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss: " + obj.name); return; }
            s_PendingDestroy.Add((obj, Time.s_Time + Math.Max(0f, t)));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 8 && s_PendingDestroy.Count > 0; pass++)
            {
                var due = new List<Object>();
                for (int i = 0; i < s_PendingDestroy.Count; i++)
                    if (s_PendingDestroy[i].Due <= Time.s_Time + 1e-9) { due.Add(s_PendingDestroy[i].Obj); s_PendingDestroy.RemoveAt(i--); }
                if (due.Count == 0) break;
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Component c) DestroyComponent(c);
            else obj.m_Destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.LiveActive) DeactivateTree(go);
            var all = new List<GameObject>();
            CollectTree(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.m_Components.ToArray())
                {
                    if (c.m_Awoken && c is MonoBehaviour mb) Call(mb, Message.OnDestroy);
                    c.EngineDestroy();
                }
            go.m_Transform.Link(null);
            foreach (GameObject g in all)
            {
                foreach (Component c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
        }
        static void CollectTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_Transform.m_Children) CollectTree(child.m_GameObject, all);
        }

        static void DestroyComponent(Component c)
        {
            if (c is Transform) { Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead."); return; }
            if (c is Behaviour b) Disable(b);
            if (c is MonoBehaviour mb) StopCoroutines(mb, null);
            if (c.m_Awoken && c is MonoBehaviour mb2) Call(mb2, Message.OnDestroy);
            c.EngineDestroy();
            List<Component> list = c.m_GameObject.m_Components;
            for (int i = 0; i < list.Count; i++) if (ReferenceEquals(list[i], c)) { list.RemoveAt(i); break; }
            c.m_Destroyed = true;
        }

        static void Compact()
        {
            s_GameObjects.RemoveAll(g => g.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Behaviours.RemoveAll(b => b.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
        }

        // ---- messages ----
        static readonly Dictionary<Type, MethodInfo[]> s_MessageCache = new Dictionary<Type, MethodInfo[]>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo[] MessagesOf(Type type)
        {
            if (s_MessageCache.TryGetValue(type, out MethodInfo[] found)) return found;
            found = new MethodInfo[s_MessageNames.Length];
            for (int i = 0; i < found.Length; i++)
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = t.GetMethod(s_MessageNames[i], AnyInstance, null, Type.EmptyTypes, null);
                    if (m != null && !m.ContainsGenericParameters) { found[i] = m; break; }
                }
            s_MessageCache[type] = found;
            return found;
        }

        internal static void Call(MonoBehaviour mb, Message message)
        {
            if (mb.m_Messages == null)
            {
                MethodInfo[] methods = MessagesOf(mb.GetType());
                mb.m_Messages = new Action[methods.Length];
                for (int i = 0; i < methods.Length; i++)
                    if (methods[i] != null)
                    {
                        MethodInfo m = methods[i];
                        mb.m_Messages[i] = m.ReturnType == typeof(void)
                            ? (Action)m.CreateDelegate(typeof(Action), mb)
                            : () => m.Invoke(mb, null);
                    }
            }
            Action a = mb.m_Messages[(int)message];
            if (a == null) return;
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        static void Broadcast(Message message)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                if (mb.m_LiveEnabled && mb.m_Started && !mb.m_Destroyed) Call(mb, message);
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                    if (mb.m_LiveEnabled && !mb.m_Started && !mb.m_Destroyed)
                    {
                        any = true;
                        mb.m_Started = true;
                        Call(mb, Message.Start);
                    }
                if (!any) break;
            }
        }

        static readonly Dictionary<(Type, string, Type), MethodInfo> s_SendCache = new Dictionary<(Type, string, Type), MethodInfo>();

        /// <summary>Calls `method` on every MonoBehaviour of go that declares it (disabled ones too), with arg
        /// when the method takes one parameter; exceptions are printed and recorded.</summary>
        internal static void SendMessage(GameObject go, string method, object arg)
        {
            if ((object)go == null || go.m_Destroyed) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.m_Destroyed) continue;
                var key = (mb.GetType(), method, arg?.GetType());
                if (!s_SendCache.TryGetValue(key, out MethodInfo m))
                {
                    // With an argument a one-parameter method taking it is preferred; without, a parameterless one.
                    MethodInfo one = null, none = null;
                    for (Type t = key.Item1; t != null && t != typeof(MonoBehaviour) && one == null && none == null; t = t.BaseType)
                        foreach (MethodInfo cand in t.GetMethods(AnyInstance))
                        {
                            if (cand.Name != method || cand.ContainsGenericParameters) continue;
                            ParameterInfo[] ps = cand.GetParameters();
                            if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) one ??= cand;
                            if (ps.Length == 0) none ??= cand;
                        }
                    m = arg == null ? none ?? one : one ?? none;
                    s_SendCache[key] = m;
                }
                if (m == null) continue;
                try { m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null); }
                catch (Exception e) { Report(e); }
            }
        }

        // ---- lookups ----
        /// <summary>Live components of type T on objects active in hierarchy (enabled or not), creation order, as a snapshot.</summary>
        internal static IEnumerable<T> Live<T>() where T : Component
        {
            var list = new List<T>();
            foreach (Component c in s_Components)
                if (c is T t && !c.m_Destroyed && c.m_GameObject.LiveActive) list.Add(t);
            return list;
        }

        internal static IEnumerable<T> FindLive<T>() where T : Object
        {
            var list = new List<T>();
            if (typeof(T) == typeof(GameObject) || typeof(T) == typeof(Object))
                foreach (GameObject go in s_GameObjects) if (go is T t && go.LiveActive) list.Add(t);
            if (typeof(T) != typeof(GameObject))
                foreach (Component c in s_Components) if (c is T t && !c.m_Destroyed && c.m_GameObject.LiveActive) list.Add(t);
            return list;
        }

        internal static GameObject FindGameObject(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') < 0)
            {
                foreach (GameObject go in s_GameObjects) if (go.m_Name == name && go.LiveActive) return go;
                return null;
            }
            bool rooted = name.StartsWith("/");
            string trimmed = name.Trim('/');
            int slash = trimmed.IndexOf('/');
            string first = slash < 0 ? trimmed : trimmed.Substring(0, slash), rest = slash < 0 ? "" : trimmed.Substring(slash + 1);
            foreach (GameObject go in s_GameObjects)
            {
                if (go.m_Name != first || !go.LiveActive || (rooted && go.m_Transform.m_Parent != null)) continue;
                Transform t = rest.Length == 0 ? go.m_Transform : go.m_Transform.Find(rest);
                if (t != null && t.m_GameObject.LiveActive) return t.m_GameObject;
            }
            return null;
        }

        static readonly Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();
        /// <summary>A Component type by class name (as GetComponent(string) takes it), searched in every loaded assembly.</summary>
        internal static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (s_TypeCache.TryGetValue(name, out Type found)) return found;
            foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t))
                    {
                        if (found == null || t.FullName == name) found = t;
                    }
            }
            s_TypeCache[name] = found;
            return found;
        }

        /// <summary>Copies the serialized fields as Instantiate does; UnityEngine.Object references are kept.</summary>
        internal static void CopySerialized(object from, object to) { Serializer.CopyFields(from, to, null, 0); }
    }
}
