// Stand-in for the Unity engine: Object with Unity's null rules, Instantiate (a deep clone as Unity serializes) and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string m_Name = "";
        internal bool destroyed;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation); }

        /// <summary>
        /// No check refuses a Transform here. Unity logs an error and keeps the Transform. Here
        /// DestroyNow marks it destroyed and removes it from its object.
        /// </summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        /// <summary>
        /// Prefab assets are destroyed here like scene objects. Unity refuses to destroy an asset
        /// this way unless that is explicitly allowed.
        /// </summary>
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        /// <summary>
        /// Only components are matched, so asking for GameObject gives an empty array here. Unity
        /// returns the active GameObjects for that type.
        /// </summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in Engine.Live())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) found.Add(c);
            return found.ToArray();
        }
    }

    // Instantiate: copies what Unity serializes (public and [SerializeField] fields), remapping references into the clone.
    static class Cloner
    {
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            // An Object that is neither a GameObject nor a Component makes this cast throw here,
            // where Unity clones it.
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.suspended++;
            GameObject clone;
            try
            {
                clone = CloneTree(source, map);
                foreach (var pair in new List<KeyValuePair<Object, Object>>(map))
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                clone.name = source.name + "(Clone)";
                clone.transform.localPosition = position ?? source.transform.position;
                clone.transform.localRotation = rotation ?? source.transform.rotation;
            }
            finally { Engine.suspended--; }
            Engine.WakeTree(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name);
            go.layer = source.layer;
            go.tag = source.tag;
            go.m_Active = source.m_Active;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
                if (!(c is Transform) && !c.destroyed) map[c] = go.AddRaw(c.GetType());
            foreach (Transform child in source.transform.children)
            {
                if (child.destroyed) continue;
                GameObject childClone = CloneTree(child.gameObject, map);
                childClone.transform.m_Parent = go.transform;
                go.transform.children.Add(childClone.transform);
            }
            return go;
        }

        internal static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static bool Serializable(Type t)
        {
            if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            // A null field holding a serializable plain class stays null in the clone. Unity's
            // serializer gives the clone a new instance instead.
            if (value == null || value is string || value.GetType().IsValueType) return value;
            Object obj = value as Object;
            if (!ReferenceEquals(obj, null)) { Object mapped; return map.TryGetValue(obj, out mapped) ? mapped : obj; }
            if (value is Array)
            {
                var source = (Array)value;
                Array copy = Array.CreateInstance(value.GetType().GetElementType(), source.Length);
                for (int i = 0; i < source.Length; i++) copy.SetValue(Copy(source.GetValue(i), map), i);
                return copy;
            }
            if (value is IList)
            {
                var list = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in (IList)value) list.Add(Copy(item, map));
                return list;
            }
            object instance = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, instance, value.GetType(), map);
            return instance;
        }
    }
}
