// Stand-in for Unity's UnityEngine.Object: plain, only what the game calls (fake null, Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal readonly int m_Id = ++s_NextId;
        internal bool m_Destroyed;
        internal string m_Name = "";

        public string name
        {
            get { return this is Component c ? c.gameObject.m_Name : m_Name; }
            set { if (this is Component c) c.gameObject.m_Name = value ?? ""; else m_Name = value ?? ""; }
        }

        public int GetInstanceID() { return m_Id; }

        public override string ToString() { return m_Destroyed ? "null" : name + " (" + GetType().FullName + ")"; }
        public override int GetHashCode() { return m_Id; }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return Compare(this, (Object)other);
        }

        static bool IsNull(Object o) { return (object)o == null || o.m_Destroyed; }
        static bool Compare(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator ==(Object x, Object y) { return Compare(x, y); }
        public static bool operator !=(Object x, Object y) { return !Compare(x, y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (!IsNull(obj)) Engine.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            // A target that is not on a root object is skipped silently in this stub, whereas
            // Unity also logs a warning that DontDestroyOnLoad only works for root GameObjects.
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null && go.transform.parent == null) go.m_DontDestroy = true;   // as Unity: root objects only
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Serializer.Instantiate(original, null, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        { return (T)Serializer.Instantiate(original, position, rotation, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        { return (T)Serializer.Instantiate(original, null, null, parent); }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (T t in Engine.FindLive<T>()) return t;
            return null;
        }
        public static T[] FindObjectsOfType<T>() where T : Object { return new List<T>(Engine.FindLive<T>()).ToArray(); }
    }
}
