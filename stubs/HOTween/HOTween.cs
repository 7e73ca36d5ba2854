// Stand-in for the HOTween add-on: tweens of named fields and properties, ticked by a runner object as in Unity.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
    /// <summary>
    /// The add-on has many more ease types (quad in, cubic, elastic, back, bounce and others), so
    /// the numbers behind these names are not the add-on's.
    /// </summary>
    public enum EaseType { Linear, EaseInSine, EaseOutSine, EaseInOutSine, EaseOutQuad, EaseInOutQuart, EaseOutQuint, EaseInExpo, EaseInOutExpo }
    /// <summary>
    /// The add-on's Incremental loop type is missing here.
    /// </summary>
    public enum LoopType { Restart, Yoyo, YoyoInverse }
    /// <summary>
    /// The add-on also offers LateUpdate and FixedUpdate; here every tween steps in the runner's
    /// Update, and the choice only picks scaled or unscaled time.
    /// </summary>
    public enum UpdateType { Update, TimeScaleIndependentUpdate }

    public class TweenEvent
    {
        public readonly Tweener tween;
        public readonly object[] parms;
        internal TweenEvent(Tweener tween, object[] parms) { this.tween = tween; this.parms = parms; }
    }

    public static class TweenDelegate
    {
        public delegate void TweenCallback();
        public delegate void TweenCallbackWParms(TweenEvent data);
    }

    public static class HOTween
    {
        static readonly List<Tweener> tweens = new List<Tweener>();
        static HOTweenRunner runner;
        internal static bool overwrite;

        // The real add-on's options (permanent instance, renaming, auto-kill) are not modelled: the runner always persists.
        public static void Init(bool permanentInstance, bool renameInstance, bool autoKill) { Runner(); }

        // When on, a tween that starts takes its properties away from older tweens of the same target.
        public static void EnableOverwriteManager(bool enable) { overwrite = enable; }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            Runner();
            var t = new Tweener(target, duration, parms);
            tweens.Add(t);
            if (parms.delay <= 0) t.Begin();
            return t;
        }

        static void Runner()
        {
            if (runner != null) return; // also after the engine destroyed it (Unity null)
            tweens.Clear();
            var go = new GameObject("HOTween");
            UnityEngine.Object.DontDestroyOnLoad(go);
            runner = go.AddComponent<HOTweenRunner>();
        }

        internal static void Update()
        {
            Exception error = null;
            foreach (Tweener t in tweens.ToArray())
            {
                if (t.killed) continue;
                try { t.Step(t.parms.updateType == Holoville.HOTween.UpdateType.TimeScaleIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime); }
                catch (Exception e) { t.killed = true; error = error ?? (e is TargetInvocationException ? e.InnerException : e); }
            }
            tweens.RemoveAll(t => t.killed);
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static void Overwrite(Tweener started)
        {
            foreach (Tweener t in tweens)
                if (t != started && t.running && !t.killed && ReferenceEquals(t.target, started.target))
                {
                    t.props.RemoveAll(p => started.props.Exists(q => q.name == p.name));
                    if (t.props.Count == 0) t.killed = true;
                }
        }

        internal static float Ease(EaseType ease, float t)
        {
            const float H = (float)Math.PI / 2;
            switch (ease)
            {
                case EaseType.EaseInSine: return 1 - (float)Math.Cos(t * H);
                case EaseType.EaseOutSine: return (float)Math.Sin(t * H);
                case EaseType.EaseInOutSine: return (1 - (float)Math.Cos(t * 2 * H)) / 2;
                case EaseType.EaseOutQuad: return t * (2 - t);
                case EaseType.EaseInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 4) / 2;
                case EaseType.EaseOutQuint: return 1 - (float)Math.Pow(1 - t, 5);
                case EaseType.EaseInExpo: return t <= 0 ? 0 : (float)Math.Pow(2, 10 * t - 10);
                case EaseType.EaseInOutExpo:
                    return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * t)) / 2;
                default: return t;
            }
        }
    }

    class HOTweenRunner : MonoBehaviour
    {
        void Update() { HOTween.Update(); }
    }

    public class TweenParms : TweenParmsBase
    {
        internal readonly List<TweenProp> props = new List<TweenProp>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal bool speedBased;
        internal UpdateType updateType;

        public TweenParms Prop(string name, object value) { return Prop(name, value, false); }
        public TweenParms Prop(string name, object value, bool relative) { props.Add(new TweenProp(name, value, relative)); return this; }
        public TweenParms Ease(EaseType ease) { this.ease = ease; return this; }
        public TweenParms Delay(float seconds) { delay = seconds; return this; }
        // Each loop is one pass; with Yoyo the odd passes run backwards. -1 loops forever.
        public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        // The duration given to HOTween.To becomes a speed in units per second.
        public TweenParms SpeedBased() { speedBased = true; return this; }
        public TweenParms UpdateType(UpdateType updateType) { this.updateType = updateType; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
    }

    public class Tweener
    {
        internal readonly object target;
        internal readonly TweenParms parms;
        internal readonly List<TweenProp> props = new List<TweenProp>();
        internal bool killed, running;
        float duration, elapsed;

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            foreach (TweenProp p in parms.props) props.Add(p.Bind(target));
            props.RemoveAll(p => p == null);
        }

        public void Kill() { killed = true; }

        // Reads the start values and takes the properties away from older tweens: at once, or after the delay.
        internal void Begin()
        {
            running = true;
            float longest = 0;
            foreach (TweenProp p in props) longest = Math.Max(longest, p.Start(target));
            if (parms.speedBased) duration = duration > 0 ? longest / duration : 0;
            if (HOTween.overwrite) HOTween.Overwrite(this);
        }

        internal void Step(float dt)
        {
            if (target is UnityEngine.Object && (UnityEngine.Object)target == null) { killed = true; return; }
            elapsed += dt;
            if (elapsed < parms.delay) return;
            if (!running) Begin();
            float t = elapsed - parms.delay;
            int loops = Math.Max(parms.loops, parms.loops < 0 ? -1 : 1);
            bool done = loops > 0 && t >= duration * loops;
            int pass = done ? loops - 1 : duration > 0 ? (int)(t / duration) : 0;
            float f = done || duration <= 0 ? 1 : t / duration - pass;
            bool back = parms.loopType != LoopType.Restart && pass % 2 == 1;
            float e = !back ? HOTween.Ease(parms.ease, f)
                : parms.loopType == LoopType.Yoyo ? HOTween.Ease(parms.ease, 1 - f) : 1 - HOTween.Ease(parms.ease, f);
            foreach (TweenProp p in props) p.Apply(target, e);
            if (!done) return;
            killed = true;
            if (parms.onComplete != null) parms.onComplete();
            if (parms.onCompleteWParms != null) parms.onCompleteWParms(new TweenEvent(this, parms.onCompleteParms));
        }
    }

    // One animated field or property: float, Vector3, Color, or a Quaternion driven by a Vector3 of Euler angles.
    class TweenProp
    {
        internal readonly string name;
        readonly object value;
        readonly bool relative;
        FieldInfo field;
        PropertyInfo property;
        object from, to;
        bool euler;

        internal TweenProp(string name, object value, bool relative) { this.name = name; this.value = value; this.relative = relative; }

        internal TweenProp Bind(object target)
        {
            var p = new TweenProp(name, value, relative);
            const BindingFlags F = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null && p.field == null && p.property == null; t = t.BaseType)
            {
                p.property = t.GetProperty(name, F);
                if (p.property == null) p.field = t.GetField(name, F);
            }
            if (p.field != null || p.property != null) return p;
            Debug.LogError("HOTween: " + target.GetType().Name + " has no field or property '" + name + "'");
            return null;
        }

        object Get(object target) { return field != null ? field.GetValue(target) : property.GetValue(target, null); }
        void Set(object target, object v) { if (field != null) field.SetValue(target, v); else property.SetValue(target, v, null); }

        // Takes the start value and returns the distance to cover (for speed-based tweens).
        internal float Start(object target)
        {
            from = Get(target);
            if (from is Quaternion)
            {
                Vector3 a = ((Quaternion)from).eulerAngles, v = (Vector3)value;
                // Absolute angles: each axis turns the short way round.
                Vector3 b = relative ? a + v : a + new Vector3(Wrap(v.x - a.x), Wrap(v.y - a.y), Wrap(v.z - a.z));
                from = a; to = b; euler = true;
                return (b - a).magnitude;
            }
            if (from is float)
            {
                float a = (float)from, v = Convert.ToSingle(value);
                to = relative ? a + v : v;
                return Math.Abs((float)to - a);
            }
            if (from is Vector3)
            {
                Vector3 a = (Vector3)from;
                to = relative ? a + (Vector3)value : (Vector3)value;
                return ((Vector3)to - a).magnitude;
            }
            if (from is Color)
            {
                Color a = (Color)from;
                to = relative ? a + (Color)value : (Color)value;
                Color d = (Color)to - a;
                return (float)Math.Sqrt(d.r * d.r + d.g * d.g + d.b * d.b + d.a * d.a);
            }
            // Besides these, the add-on tweens types such as int, Vector2, Vector4, Rect and
            // string; here any other type throws when the tween begins.
            throw new NotSupportedException("HOTween: cannot tween '" + name + "' of type " + from.GetType().Name);
        }

        static float Wrap(float d) { d %= 360; return d > 180 ? d - 360 : d < -180 ? d + 360 : d; }

        internal void Apply(object target, float e)
        {
            if (from is float) Set(target, (float)from + ((float)to - (float)from) * e);
            else if (from is Color) Set(target, (Color)from + ((Color)to - (Color)from) * e);
            else
            {
                Vector3 v = (Vector3)from + ((Vector3)to - (Vector3)from) * e;
                Set(target, euler ? (object)Quaternion.Euler(v) : v);
            }
        }
    }
}

namespace Holoville.HOTween.Core
{
    // Holds the parameterised OnComplete. Declared on the base so that a lone `delegate { ... }` binds to
    // TweenParms' own no-argument form: C# drops base-class overloads when a derived one applies.
    public abstract class TweenParmsBase
    {
        internal TweenDelegate.TweenCallback onComplete;
        internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
        internal object[] onCompleteParms;

        public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms callback, params object[] parms)
        {
            onCompleteWParms = callback;
            onCompleteParms = parms;
            return (TweenParms)this;
        }
    }
}
