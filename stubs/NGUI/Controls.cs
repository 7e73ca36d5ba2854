// Stand-in for the NGUI add-on: buttons, inputs, sliders, toggles, wired actions and the UI camera's state.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// A wired action as a scene stores it: a target behaviour, a method name and its arguments (none, or the parameters).
[System.Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;
    public Parameter[] parameters = new Parameter[0];

    // An argument: a fixed value, or the value of a field of obj when the action runs.
    [System.Serializable]
    public class Parameter
    {
        public Object obj;
        public string field;
        object mValue;

        public Parameter() { }
        public Parameter(object value) { mValue = value; }
        public Parameter(Object obj, string field) { this.obj = obj; this.field = field; }
        public object value
        {
            // Only a field is looked up here, so naming a property fails with a null reference;
            // NGUI's parameter also reads properties.
            get { return obj != null ? obj.GetType().GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(obj) : mValue; }
        }
    }

    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public bool Execute()
    {
        if (target == null || string.IsNullOrEmpty(methodName)) return false;
        for (System.Type t = target.GetType(); t != null; t = t.BaseType)
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (m.Name == methodName && m.GetParameters().Length == parameters.Length)
                {
                    m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, System.Array.ConvertAll(parameters, p => p.value), null);
                    return true;
                }
        Debug.LogError("EventDelegate: no method " + methodName + " on " + target.GetType().Name);
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray())
            if (d != null) d.Execute();
    }
}

public class UICamera : MonoBehaviour
{
    public enum ControlScheme { Mouse, Touch, Controller }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public GameObject current;
        public GameObject pressed;
    }

    public static ControlScheme currentScheme = ControlScheme.Mouse;
    public static GameObject hoveredObject;
    public static MouseOrTouch currentTouch;

    static GameObject mSelected;
    // Changing the selection sends OnSelect(false) to the old object and OnSelect(true) to the new.
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            Notify(old, "OnSelect", false);
            Notify(value, "OnSelect", true);
        }
    }

    // Sends an NGUI event (OnHover, OnPress, OnClick, OnSelect...) to an active object.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIButton : MonoBehaviour
{
    // The object whose widget takes the state colours; this one when unset.
    public GameObject tweenTarget;
    public Color hover = new Color(1f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public float duration = 0.2f;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    Color mDefaultColor;
    bool mInit, mHovered;

    // Taken from the widget the first time it is needed.
    public Color defaultColor { get { Init(); return mDefaultColor; } set { Init(); mDefaultColor = value; } }

    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        // Only the collider or the component is switched here; NGUI's button also tints itself to
        // its disabled colour.
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value;
            else enabled = value;
        }
    }

    UIWidget widget { get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); } }

    void Init()
    {
        if (mInit) return;
        mInit = true;
        UIWidget w = widget;
        mDefaultColor = w != null ? w.color : Color.white;
    }

    void SetColor(Color c)
    {
        Init();
        UIWidget w = widget;
        if (w != null) TweenColor.Begin(w.gameObject, duration, c);
    }

    void OnHover(bool isOver)
    {
        if (!isEnabled) return;
        mHovered = isOver;
        SetColor(isOver ? hover : defaultColor);
    }

    void OnPress(bool isDown)
    {
        if (isEnabled) SetColor(isDown ? pressed : mHovered ? hover : defaultColor);
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }

    void OnDisable()
    {
        mHovered = false;
        UIWidget w = widget;
        if (!mInit || w == null) return;
        TweenColor tc = w.GetComponent<TweenColor>();
        if (tc != null) tc.enabled = false;
        w.color = mDefaultColor;
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mInit, mHovered;

    void Init()
    {
        if (mInit) return;
        mInit = true;
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
    }

    void Scale(Vector3 f)
    {
        TweenScale.Begin(tweenTarget.gameObject, duration, new Vector3(mScale.x * f.x, mScale.y * f.y, mScale.z * f.z));
    }

    void OnHover(bool isOver)
    {
        if (!enabled) return;
        Init();
        mHovered = isOver;
        Scale(isOver ? hover : Vector3.one);
    }

    void OnPress(bool isDown)
    {
        if (!enabled) return;
        Init();
        Scale(isDown ? pressed : mHovered ? hover : Vector3.one);
    }

    // Back to the original scale at once.
    void OnDisable()
    {
        mHovered = false;
        if (!mInit || tweenTarget == null) return;
        TweenScale ts = tweenTarget.GetComponent<TweenScale>();
        if (ts != null) ts.enabled = false;
        tweenTarget.localScale = mScale;
    }
}

public class UIInput : MonoBehaviour
{
    // The label that shows the value.
    public UILabel label;
    [SerializeField] string mValue = "";
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null) label.text = mValue;
        }
    }

    public bool isSelected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (isSelected) UICamera.selectedObject = null;
        }
    }

    public void Submit()
    {
        EventDelegate.Execute(onSubmit);
    }

    // Enter submits while selected.
    void Update()
    {
        // Only Enter is handled: keys typed while selected never change the value, unlike NGUI's
        // input, which edits its text from the keyboard.
        if (isSelected && (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))) Submit();
    }
}

public class UISlider : MonoBehaviour
{
    [SerializeField] float mValue = 1f;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // 0..1; a change runs onChange.
    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == mValue) return;
            mValue = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UIToggle : MonoBehaviour
{
    [SerializeField] bool mValue;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    // A change runs onChange.
    public bool value
    {
        get { return mValue; }
        set
        {
            // No toggle group or checkmark is handled here; NGUI's toggle also switches off the
            // other toggles of its group and shows or hides its active sprite.
            if (mValue == value) return;
            mValue = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}
