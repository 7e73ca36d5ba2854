// Stand-in for the NGUI add-on: UI tweens, components that animate a value in their Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public bool ignoreTimeScale = true;

    float mFactor;

    // Applies the value at factor f (0 = from, 1 = to).
    protected abstract void OnUpdate(float f);

    void Update()
    {
        mFactor += duration > 0f ? (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) / duration : 1f;
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            enabled = false;
        }
        OnUpdate(mFactor);
    }

    // Back to the start, value applied.
    public void ResetToBeginning()
    {
        mFactor = 0f;
        OnUpdate(0f);
    }

    // Gets or adds the tween on go and restarts it, once, over duration.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T t = go.GetComponent<T>();
        if (t == null) t = go.AddComponent<T>();
        t.duration = duration;
        t.mFactor = 0f;
        t.enabled = true;
        return t;
    }

    // A zero duration jumps to the end at once.
    protected void StartOrFinish()
    {
        if (duration > 0f) return;
        OnUpdate(1f);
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
