// Stand-in for the Unity engine: GameObject with components, activation, lookup and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool isAsset;
        internal bool dontDestroy;
        readonly Transform m_Transform;

        public int layer;
        /// <summary>
        /// Any string is accepted here. Unity throws a UnityException when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            isAsset = Engine.AssetMode;
            m_Transform = (Transform)AddRaw(typeof(Transform));
            if (!isAsset) Engine.objects.Add(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && !destroyed && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            Engine.ChangeActivity(this, () => m_Active = value);
        }

        internal Component AddRaw(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && !isAsset) Engine.behaviours.Add((MonoBehaviour)c);
            return c;
        }

        /// <summary>
        /// Attributes such as RequireComponent are not read, so no dependent components are added,
        /// unlike Unity.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component c = AddRaw(type);
            if (c is MonoBehaviour && activeInHierarchy) Engine.Wake((MonoBehaviour)c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { Component c = GetComponent(typeof(T)); return c is T ? (T)(object)c : default(T); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) return;
            foreach (Component c in go.components)
                if (!c.destroyed && c is T) found.Add((T)(object)c);
            foreach (Transform child in go.transform.children.ToArray()) Collect(child.gameObject, includeInactive, found);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.Require(Engine.Deliver(this, methodName, value), methodName, options);
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            bool taken = false;
            foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>())
                taken |= Engine.Deliver(b, methodName, value);
            Engine.Require(taken, methodName, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool taken = false;
            for (Transform t = transform; t != null; t = t.m_Parent)
                taken |= Engine.Deliver(t.gameObject, methodName, value);
            Engine.Require(taken, methodName, options);
        }

        // Active live objects by name, or by a path from a root ("Root/Child").
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject go in Engine.Live())
            {
                if (go.name != parts[0] || (parts.Length > 1 && go.transform.m_Parent != null)) continue;
                Transform hit = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                if (hit != null && hit.gameObject.activeInHierarchy) return hit.gameObject;
            }
            return null;
        }
    }
}
