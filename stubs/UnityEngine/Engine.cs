// Stand-in for the Unity engine: the player loop, scene loading, the life cycle and messages, and the host's controls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static int suspended;
        internal static string pendingLevel;

        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Scene names in build order (Application.loadedLevel is the index).</summary>
        public static string[] SceneNames = new string[0];
        /// <summary>While true, new GameObjects are assets (prefabs): outside the scene, with no life cycle.</summary>
        public static bool AssetMode;
        /// <summary>The object under the pointer that gets OnMouseOver/OnMouseUp (a collider hit in Unity).</summary>
        public static GameObject MouseOver;
        public static string DataPath = "data";
        public static bool QuitRequested;
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }
        internal static GameObject Prefab(string path) { GameObject go; return prefabs.TryGetValue(path, out go) ? go : null; }

        public static void SetMouse(Vector3 position) { Input.mouse = position; }
        public static void SetButton(int button, bool down)
        {
            if (Input.held[button] == down) return;
            Input.held[button] = down;
            (down ? Input.down : Input.up)[button] = true;
        }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && Input.keysHeld.Add(key)) Input.keysDown.Add(key);
            if (!down) Input.keysHeld.Remove(key);
        }

        /// <summary>Sends OnApplicationPause to every live script, as the player does when the app loses or regains focus.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (Alive(b)) Deliver(b, "OnApplicationPause", paused);
        }

        /// <summary>Destroys every object, prefab and pending work: a fresh engine.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) if (go.transform.m_Parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); running.Clear(); pendingDestroys.Clear(); prefabs.Clear();
            Exceptions.Clear();
            pendingLevel = null; QuitRequested = false; MouseOver = null; suspended = 0;
            Time.Reset();
            Screen.SetResolution(1024, 768, false);
            Input.EndFrame();
            Input.held[0] = Input.held[1] = Input.held[2] = false;
            Input.keysHeld.Clear();
        }

        /// <summary>Loads a scene now: destroys all but DontDestroyOnLoad objects, builds the scene, wakes it, sends OnLevelWasLoaded.</summary>
        public static void LoadScene(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.m_Parent == null && !go.dontDestroy) DestroyNow(go);
            int level = Array.IndexOf(SceneNames, name);
            suspended++;
            try { SceneBuilder(name); }
            finally { suspended--; }
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.awoken && Alive(b) && b.gameObject.activeInHierarchy) Wake(b);
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (Alive(b) && b.gameObject.activeInHierarchy) Deliver(b, "OnLevelWasLoaded", level);
        }

        /// <summary>Runs one frame of dt seconds (unscaled).</summary>
        public static void Step(float dt)
        {
            Time.Advance(dt);
            RunStarts();
            // Step never calls FixedUpdate or OnGUI, which Unity's player loop does call.
            Each("Update");
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.yieldFrame < Time.frameCount &&
                    (c.wait == Coroutine.Wait.Frame || (c.wait == Coroutine.Wait.Seconds && Time.time >= c.resumeTime)))
                    Resume(c);
            MouseMessages();
            Each("LateUpdate");
            // End-of-frame coroutines resume straight after LateUpdate, with no rendering in
            // between. Unity resumes them only after the frame is rendered.
            foreach (Coroutine c in running.ToArray())
                if (!c.done && c.wait == Coroutine.Wait.EndOfFrame) Resume(c);
            foreach (var d in pendingDestroys.ToArray())
                if (d.Value <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
            running.RemoveAll(c => c.done);
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            Input.EndFrame();
            if (pendingLevel != null) LoadScene(pendingLevel);
        }

        /// <summary>
        /// Only OnMouseOver and OnMouseUp are sent, both to the host-set object. Unity also sends
        /// OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseDrag. Unity sends OnMouseUp to the
        /// object the button went down on, even after the pointer has left it.
        /// </summary>
        static void MouseMessages()
        {
            GameObject over = MouseOver;
            if (over == null || !over.activeInHierarchy) return;
            Deliver(over, "OnMouseOver", null);
            if (Input.GetMouseButtonUp(0)) Deliver(over, "OnMouseUp", null);
        }

        /// <summary>Start for each new script; the host runs it before delivering input, as Unity handles input after Start.</summary>
        public static void RunStarts()
        {
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                    if (!b.started && b.awoken && Alive(b) && b.isActiveAndEnabled)
                    {
                        b.started = any = true;
                        Call(b, "Start");
                    }
                if (!any) return;
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && Alive(b) && b.isActiveAndEnabled) Call(b, method);
        }

        static void Resume(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.Stop(); return; }
            c.Step();
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine(owner, routine);
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            owner.coroutines.Add(c);
            running.Add(c);
            c.Step();
            return c;
        }

        static bool Alive(Object o) { return !o.destroyed; }

        // Awake and OnEnable for a script whose object has become active.
        internal static void Wake(MonoBehaviour b)
        {
            if (suspended > 0 || b.gameObject.isAsset) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && Alive(b) && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void WakeTree(GameObject root)
        {
            if (suspended > 0 || root.isAsset) return;
            foreach (MonoBehaviour b in root.GetComponentsInChildren<MonoBehaviour>())
                if (!b.awoken && Alive(b) && b.gameObject.activeInHierarchy) Wake(b);
        }

        // Runs change (activation or re-parenting) and calls OnEnable/OnDisable where it changed activity.
        internal static void ChangeActivity(GameObject go, Action change)
        {
            MonoBehaviour[] before = go.GetComponentsInChildren<MonoBehaviour>(true);
            var wasActive = new bool[before.Length];
            for (int i = 0; i < before.Length; i++) wasActive[i] = before[i].gameObject.activeInHierarchy;
            change();
            for (int i = 0; i < before.Length; i++)
            {
                MonoBehaviour b = before[i];
                bool now = b.gameObject.activeInHierarchy;
                if (now == wasActive[i] || b.destroyed) continue;
                if (now) { if (suspended == 0 && !go.isAsset) Wake(b); }
                else
                {
                    foreach (Coroutine c in b.coroutines.ToArray()) c.Stop();
                    if (b.awoken && b.enabled) Call(b, "OnDisable");
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                bool active = go.activeInHierarchy;
                foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
                if (go.transform.m_Parent != null) go.transform.m_Parent.children.Remove(go.transform);
                go.destroyed = true;
                if (MouseOver == go) MouseOver = null;
                return;
            }
            var comp = obj as Component;
            if (comp == null) { obj.destroyed = true; return; }
            DestroyComponent(comp, comp.gameObject.activeInHierarchy);
            comp.gameObject.components.Remove(comp);
        }

        static void DestroyComponent(Component c, bool active)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                foreach (Coroutine co in b.coroutines.ToArray()) co.Stop();
                if (b.awoken && active && b.enabled) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
            }
            c.destroyed = true;
        }

        public static IEnumerable<GameObject> Live()
        {
            foreach (GameObject go in objects.ToArray()) if (!go.destroyed) yield return go;
        }

        // Messages: every script on an active object that has a method of that name (any access) takes it.
        internal static bool Deliver(GameObject go, string method, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool taken = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) taken |= Deliver((MonoBehaviour)c, method, value);
            return taken;
        }

        internal static bool Deliver(MonoBehaviour b, string method, object value)
        {
            if (b.destroyed) return false;
            MethodInfo m = FindMethod(b.GetType(), method, true);
            if (m == null) return false;
            Invoke(b, m, value);
            return true;
        }

        internal static void Require(bool taken, string method, SendMessageOptions options)
        {
            if (!taken && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        internal static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method, false);
            if (m == null) return;
            object result = Invoke(b, m, null);
            // Any message found here that returns an IEnumerator is run as a coroutine, Awake and
            // Update included. Unity does this for Start but not for Awake or Update.
            if (result is IEnumerator && !b.destroyed) b.StartCoroutine((IEnumerator)result);
        }

        internal static object Invoke(MonoBehaviour b, MethodInfo m, object value)
        {
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            try { return m.Invoke(b, ps.Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (ArgumentException e) { Report(e); }
            return null;
        }

        internal static void Report(Exception e)
        {
            Exceptions.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        // A method by name on the type or its bases, any access; prefers the overload with a parameter when one is sent.
        internal static MethodInfo FindMethod(Type type, string name, bool withValue)
        {
            var key = (type, name, withValue);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (m.Name != name || m.GetParameters().Length > 1) continue;
                    if (found == null || (m.GetParameters().Length == 1) == withValue) found = m;
                }
            methods[key] = found;
            return found;
        }
    }
}
