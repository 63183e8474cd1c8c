// Stand-in for UnityEngine.GameObject (Unity engine): components, active state, layer/tag, Find, SendMessage/BroadcastMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal readonly Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_isAsset;        // part of a template loaded by Resources.Load: not in the scene
        internal bool m_dontDestroy;    // root marked by DontDestroyOnLoad
        internal string m_tag = "Untagged";

        public int layer { get; set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            m_isAsset = asset;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset) World.Register(this);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy => !m_isAsset && ActiveChain;

        // Active through the parent chain, ignoring whether the object is in the scene.
        bool ActiveChain
        {
            get
            {
                for (Transform t = m_transform; t != null; t = t.m_parent)
                    if (!t.m_gameObject.m_activeSelf) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (value == m_activeSelf) return;
            World.ChangeActivation(this, () => m_activeSelf = value);
        }

        public Component AddComponent(Type componentType) => World.AddComponent(this, componentType);

        public T AddComponent<T>() where T : Component => (T)World.AddComponent(this, typeof(T));

        internal Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
                if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in m_components)
                if (!c.m_destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(includeInactive, list, true);
            return list.Count > 0 ? list[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(includeInactive, list, false);
            return list.ToArray();
        }

        void Collect<T>(bool includeInactive, List<T> list, bool firstOnly)
        {
            if (!includeInactive && !ActiveChain) return;
            foreach (Component c in m_components)
            {
                if (c.m_destroyed || !(c is T t)) continue;
                list.Add(t);
                if (firstOnly) return;
            }
            foreach (Transform child in m_transform.m_children)
            {
                child.m_gameObject.Collect(includeInactive, list, firstOnly);
                if (firstOnly && list.Count > 0) return;
            }
        }

        // Find: the first active scene object of that name.
        public static GameObject Find(string name)
        {
            // Matches the whole name only. Unity's Find also accepts a path such as "Parent/Child"
            // and follows the hierarchy.
            foreach (GameObject go in World.Objects)
                if (!go.m_destroyed && go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!World.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // The scripts broadcast with DontRequireReceiver only.
        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            // The options argument is ignored, so a missing receiver is never reported. Unity logs
            // an error for one under RequireReceiver.
            var targets = new List<GameObject>();
            CollectTree(targets);
            foreach (GameObject go in targets)
                if (!go.m_destroyed) World.Send(go, methodName, null);
        }

        internal void CollectTree(List<GameObject> list)
        {
            list.Add(this);
            foreach (Transform child in m_transform.m_children) child.m_gameObject.CollectTree(list);
        }
    }
}
