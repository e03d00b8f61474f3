// Stand-in for Unity's UnityEngine.GameObject: plain, only what the game calls.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_DontDestroy;
        internal bool m_IsAssetRoot;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, null) { }
        public GameObject(string name, params Type[] components)
        {
            m_Name = name ?? "";
            bool rect = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0;
            Engine.RegisterGameObject(this);
            Attach(rect ? new RectTransform() : new Transform());
            if (components != null)
                foreach (Type t in components) if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return m_Transform; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }
        public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
        public int layer { get { return m_Layer; } set { m_Layer = value; } }
        /// <summary>
        /// This is plain string equality, so any tag string is accepted, whereas Unity reports an
        /// error for a tag that is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        // Asset = under a prefab root; live = a scene object that gets messages.
        internal bool IsAsset { get { return m_Transform.root.m_GameObject.m_IsAssetRoot; } }
        internal bool LiveActive { get { return !m_Destroyed && activeInHierarchy && !IsAsset; } }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool before = LiveActive;
            m_ActiveSelf = value;
            bool after = LiveActive;
            if (before != after) { if (after) Engine.ActivateTree(this); else Engine.DeactivateTree(this); }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            if (c is Transform t) { m_Transform = t; m_Components.Insert(0, t); }
            else m_Components.Add(c);
            Engine.RegisterComponent(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return m_Transform;
            if (componentType == typeof(RectTransform)) return m_Transform as RectTransform ?? RectTransform.Replace(this);
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
                return null;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            // A box added beside a sprite takes the sprite's size and centre, as in Unity.
            if (c is BoxCollider2D box && GetComponent<SpriteRenderer>()?.sprite is Sprite sprite)
            {
                box.size = sprite.bounds.size;
                box.offset = sprite.bounds.center;
            }
            if (LiveActive) Engine.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components) if (c is T t) return t;
            return default(T);
        }
        public Component GetComponent(Type type)
        {
            if (type == null) return null;
            foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public Component GetComponent(string type) { return GetComponent(Engine.ResolveType(type)); }
        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_Components) if (c is T t) list.Add(t);
            return list.ToArray();
        }
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in m_Transform.m_Children)
            {
                found = child.m_GameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, includeInactive, list);
            return list.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components) if (c is T t) list.Add(t);
            foreach (Transform child in go.m_Transform.m_Children) Collect(child.m_GameObject, includeInactive, list);
        }
        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.m_GameObject.activeInHierarchy) continue;
                T found = t.m_GameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name) { return Engine.FindGameObject(name); }
    }
}
