// Stand-in for the NGUI add-on: UI tweens, components that animate a value in their Update.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor;
    int mDir = 1;

    public float tweenFactor { get { return mFactor; } }

    // Applies the value at factor f (0 = from, 1 = to).
    public void Sample(float f) { OnUpdate(f); }
    protected abstract void OnUpdate(float f);

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        mFactor += (duration > 0f ? dt / duration : 1f) * mDir;
        if (style == Style.Loop) mFactor -= Mathf.Floor(mFactor);
        else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? Mathf.Max(0f, 2f - mFactor) : Mathf.Min(1f, -mFactor);
            mDir = -mDir;
        }
        else if (style == Style.Once && (mDir > 0 ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
            return;
        }
        Sample(mFactor);
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDir = forward ? 1 : -1;
        enabled = true;
    }

    // Back to the start of the current direction, value applied.
    public void ResetToBeginning()
    {
        mFactor = mDir < 0 ? 1f : 0f;
        Sample(mFactor);
    }

    // Gets or adds the tween on go and restarts it forward, once, over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.style = Style.Once;
        t.duration = duration;
        t.mFactor = 0f;
        t.mDir = 1;
        t.enabled = true;
        return t;
    }

    // A zero duration jumps to the end at once.
    protected void StartOrFinish()
    {
        if (duration > 0f) return;
        Sample(1f);
        enabled = false;
    }
}

// Alpha of the widget or panel on this object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get { UIRect r = GetComponent<UIRect>(); return r != null ? r.alpha : 1f; }
        set { UIRect r = GetComponent<UIRect>(); if (r != null) r.alpha = value; }
    }

    protected override void OnUpdate(float f) { value = Mathf.Lerp(from, to, f); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        t.from = t.value;
        t.to = alpha;
        t.StartOrFinish();
        return t;
    }
}

// Colour of the widget on this object.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    public Color value
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : Color.white; }
        set { UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float f) { value = Color.Lerp(from, to, f); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor t = Begin<TweenColor>(go, duration);
        t.from = t.value;
        t.to = color;
        t.StartOrFinish();
        return t;
    }
}

// Local position.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float f) { value = Vector3.Lerp(from, to, f); }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = t.value;
        t.to = pos;
        t.StartOrFinish();
        return t;
    }
}

// Local scale (used by UIButtonScale).
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float f) { value = Vector3.Lerp(from, to, f); }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = t.value;
        t.to = scale;
        t.StartOrFinish();
        return t;
    }
}
