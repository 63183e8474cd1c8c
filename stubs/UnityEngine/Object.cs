// Stand-in for UnityEngine.Object (Unity engine): name, Unity null semantics, Destroy, Instantiate, FindObjectOfType.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        string m_name = "";
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value ?? ""; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_destroyed;

        public static implicit operator bool(Object exists) => !IsNull(exists);

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : (other == null && IsNull(this));
        public override int GetHashCode() => base.GetHashCode();

        // Destroy takes effect at the end of the frame (or after t seconds of game time).
        public static void Destroy(Object obj) => Destroy(obj, 0f);

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) World.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj)) World.DestroyNow(obj);
        }

        /// <summary>
        /// A Component passed here throws InvalidCastException, unlike Unity, which also accepts a
        /// component and keeps its GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).transform.root.gameObject.m_dontDestroy = true;

        public static Object FindObjectOfType(Type type)
        {
            // Only components are searched, so GameObject or any non-component type finds nothing
            // here, unlike Unity, which returns any loaded Object of that type.
            Object[] found = FindAll<Object>(type, true);
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object => FindAll<T>(typeof(T), false);

        // The live components of that type on active scene objects.
        static T[] FindAll<T>(Type type, bool firstOnly) where T : Object
        {
            var found = new List<T>();
            foreach (GameObject go in World.Objects)
            {
                if (go.m_destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.m_components)
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add((T)(Object)c);
                        if (firstOnly) return found.ToArray();
                    }
            }
            return found.ToArray();
        }

        // Instantiate: a GameObject (or a component's GameObject) is cloned with its whole tree, components and field values.
        public static Object Instantiate(Object original) => Cloner.Clone(original, null, null);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, position, rotation);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null);
    }

    // Instantiate's copy: the GameObject tree with every component and its fields; references into the tree
    // are re-pointed to the clones; then Awake on the clones that are active in hierarchy, in tree order.
    internal static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // An original that is neither GameObject nor Component, such as a Material, fails this
            // cast, unlike Unity, which clones any Object.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            GameObject root = CloneTree(source, map, pairs);
            root.name = source.name + "(Clone)";
            foreach (var (from, to) in pairs) CopyFields(from, to, map);

            Transform t = root.m_transform;
            t.position = position ?? source.m_transform.position;
            t.rotation = rotation ?? source.m_transform.rotation;

            var tree = new List<GameObject>();
            root.CollectTree(tree);
            foreach (GameObject go in tree)
                foreach (Component c in go.m_components.ToArray())
                    if (!(c is Transform) && !c.m_destroyed && go.activeInHierarchy) World.AwakeAndEnable(c);

            return original is Component ? map[original] : root;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(source.name)
            {
                m_activeSelf = source.m_activeSelf,
                layer = source.layer,
                m_tag = source.m_tag,
            };
            map[source] = go;
            map[source.m_transform] = go.m_transform;
            go.m_transform.CopyLocalPose(source.m_transform);
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                World.Attach(go, copy);
                map[c] = copy;
                pairs.Add((c, copy));
            }
            foreach (Transform child in source.m_transform.m_children)
            {
                GameObject childCopy = CloneTree(child.m_gameObject, map, pairs);
                childCopy.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(childCopy.m_transform);
            }
            return go;
        }

        const System.Reflection.BindingFlags FieldFlags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
            | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;

        // Fields of the component's own classes (public and private), shallow; Behaviour keeps its enabled flag.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            // Every instance field is copied here, including private and non-serialized ones, and
            // field objects other than arrays and List<T> stay shared with the source; Unity
            // copies only serialized fields and gives serializable class fields their own copies.
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (System.Reflection.FieldInfo f in type.GetFields(FieldFlags))
                {
                    if (f.IsInitOnly) continue;
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case Array array:
                    var copy = (Array)array.Clone();
                    if (!array.GetType().GetElementType().IsValueType)
                        for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                    return copy;
                case System.Collections.IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var listCopy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) listCopy.Add(item is Object ? Remap(item, map) : item);
                    return listCopy;
                default:
                    return value;
            }
        }
    }
}
