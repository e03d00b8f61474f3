// Stand-in for Unity's serialization as Instantiate uses it: copies serialized fields, re-pointing references inside the copied hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine.StandIn
{
    /// <summary>
    /// The stub copies a plain-class value as its runtime type, so a derived object in a base-typed
    /// field stays derived; Unity serializes by the field's declared type, so the clone would hold
    /// the base type.
    /// </summary>
    internal static class Serializer
    {
        static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Unity's rule: public or [SerializeField], not static/readonly/const/[NonSerialized], of a serializable type; whole base chain.</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields)) return fields;
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        && IsSerializable(f.FieldType, true))
                        list.Add(f);
            return s_Fields[type] = list.ToArray();
        }

        static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            if (t.IsGenericType || t.IsAbstract || t.IsInterface || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType()))
                f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            // Here a null plain-class or list field stays null in the copy; Unity's serializer
            // cannot keep null for a [Serializable] class or a list and gives the clone a default
            // instance.
            if (v == null) return null;
            if (v is Object o) return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;   // engine value types hold no references
            if (v is Array src)
            {
                Type e = t.GetElementType();
                if (e.IsPrimitive || e.IsEnum || e == typeof(string) || (e.IsValueType && e.Assembly == typeof(Object).Assembly)) return src.Clone();
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var dst = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)v) dst.Add(CopyValue(item, map, depth));
                return dst;
            }
            if (depth > 10) return null;
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        static object New(Type t)
        {
            if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(t, true);
            return RuntimeHelpers.GetUninitializedObject(t);
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original as GameObject ?? (original as Component)?.m_GameObject;
            if (source == null)
            {
                var copy = (Object)New(original.GetType());
                CopyFields(original, copy, null, 0);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component From, Component To)>();
            GameObject root = CopyStructure(source, null, map, pairs);
            foreach (var (from, to) in pairs) CopyFields(from, to, map, 0);
            root.m_Name = source.m_Name + "(Clone)";
            if (parent != null) root.m_Transform.Link(parent);
            if (position.HasValue) root.m_Transform.position = position.Value;
            if (rotation.HasValue) root.m_Transform.rotation = rotation.Value;
            if (root.LiveActive) Engine.ActivateTree(root);
            return map[original];
        }

        static GameObject CopyStructure(GameObject src, GameObject parentCopy, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var dst = new GameObject(src.m_Name, src.m_Transform is RectTransform ? new[] { typeof(RectTransform) } : null)
            {
                m_ActiveSelf = src.m_ActiveSelf, m_Tag = src.m_Tag, m_Layer = src.m_Layer,
            };
            map[src] = dst;
            map[src.m_Transform] = dst.m_Transform;
            pairs.Add((src.m_Transform, dst.m_Transform));
            if (parentCopy != null) dst.m_Transform.Link(parentCopy.m_Transform);
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in src.m_Transform.m_Children.ToArray()) CopyStructure(child.m_GameObject, dst, map, pairs);
            return dst;
        }
    }
}
