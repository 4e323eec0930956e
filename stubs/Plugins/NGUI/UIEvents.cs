// Stand-in for NGUI's events (NGUI UI library): EventDelegate, UIEventListener, UICamera.Notify, UIButton and UIToggle clicks, UIInput and progress bars.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter()
        {
        }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        // The value handed to the method: the named field or property of obj (or obj itself when no name is given).
        public object value
        {
            get
            {
                if (obj == null)
                {
                    return null;
                }
                if (string.IsNullOrEmpty(this.field))
                {
                    return obj;
                }
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (Type t = obj.GetType(); t != null; t = t.BaseType)
                {
                    PropertyInfo p = t.GetProperty(this.field, flags | BindingFlags.DeclaredOnly);
                    if (p != null)
                    {
                        return p.GetValue(obj, null);
                    }
                    FieldInfo f = t.GetField(this.field, flags | BindingFlags.DeclaredOnly);
                    if (f != null)
                    {
                        return f.GetValue(obj);
                    }
                }
                return null;
            }
        }
    }

    private readonly MonoBehaviour mTarget;
    private readonly string mMethodName;
    private readonly Callback mCallback;
    private readonly MethodInfo mMethod;
    private readonly Parameter[] mParameters;

    public bool oneShot;

    public EventDelegate(Callback call)
    {
        mCallback = call;
        mParameters = new Parameter[0];
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        mMethodName = methodName;
        if (target != null && !string.IsNullOrEmpty(methodName))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = target.GetType(); t != null && mMethod == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == methodName)
                    {
                        mMethod = m;
                        break;
                    }
                }
            }
        }
        int count = mMethod != null ? mMethod.GetParameters().Length : 0;
        mParameters = new Parameter[count];
        for (int i = 0; i < count; i++)
        {
            mParameters[i] = new Parameter();
        }
    }

    public Parameter[] parameters
    {
        get { return mParameters; }
    }

    public bool isValid
    {
        get { return mCallback != null || (mMethod != null && mTarget != null); }
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        if (mMethod == null || mTarget == null)
        {
            return false;
        }
        object[] args = new object[mParameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = mParameters[i] != null ? mParameters[i].value : null;
        }
        try
        {
            mMethod.Invoke(mTarget, args);
        }
        catch (TargetInvocationException e)
        {
            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException ?? e).Throw();
        }
        return true;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        EventDelegate[] copy = list.ToArray();
        foreach (EventDelegate del in copy)
        {
            if (del == null)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.Remove(del);
            }
            del.Execute();
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, EventDelegate ev)
    {
        if (list == null || ev == null)
        {
            return ev;
        }
        foreach (EventDelegate d in list)
        {
            if (d != null && d.Equals(ev))
            {
                return d;
            }
        }
        list.Add(ev);
        return ev;
    }

    public override bool Equals(object obj)
    {
        EventDelegate other = obj as EventDelegate;
        if (other == null)
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        if (mCallback != null || other.mCallback != null)
        {
            return mCallback != null && mCallback.Equals(other.mCallback);
        }
        return ReferenceEquals(mTarget, other.mTarget) && mMethodName == other.mMethodName && ReferenceEquals(mParameters, other.mParameters);
    }

    public override int GetHashCode()
    {
        return mCallback != null ? mCallback.GetHashCode() : (mMethodName ?? "").GetHashCode();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    void OnPress(bool isPressed)
    {
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }
}

// The event camera. Events reach a GameObject as messages (OnClick, OnPress(bool), ...) sent to all its
// behaviours; Notify is how the host (or code) delivers one.
public class UICamera : MonoBehaviour
{
    public static UICamera current;

    private static Camera mCurrentCamera;

    // The camera of the last event; before any event, the scene's UI camera.
    public static Camera currentCamera
    {
        get
        {
            if (mCurrentCamera == null)
            {
                UICamera uiCam = FindCameraFor(null);
                if (uiCam != null)
                {
                    return uiCam.GetComponent<Camera>();
                }
            }
            return mCurrentCamera;
        }
    }

    internal static UICamera FindCameraFor(GameObject go)
    {
        return FindObjectOfType<UICamera>();
    }

    // Sends funcName (with obj as its argument when obj is not null) to every behaviour of go, as NGUI does
    // for touches. A click is: Notify(go, "OnPress", true); Notify(go, "OnPress", false); Notify(go, "OnClick", null).
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return;
        }
        UICamera before = current;
        current = FindCameraFor(go);
        if (current != null)
        {
            mCurrentCamera = current.GetComponent<Camera>();
        }
        try
        {
            if (obj == null)
            {
                go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        finally
        {
            current = before;
        }
    }

}

public class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    public bool isEnabled
    {
        get { return enabled; }
        set { enabled = value; }
    }

    void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

// A check box or, with a group number, one of a set of radio buttons. A click flips it.
public class UIToggle : UIWidgetContainer
{
    public static UIToggle current;
    private static readonly List<UIToggle> mList = new List<UIToggle>();

    public int group;
    public UIWidget activeSprite;
    public bool startsActive;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool mIsActive = true;
    private bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { Set(value); }
    }

    void Awake()
    {
        if (activeSprite == null)
        {
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
            {
                if (w.gameObject != gameObject)
                {
                    activeSprite = w;
                    break;
                }
            }
        }
    }

    void OnEnable()
    {
        mList.Add(this);
    }

    void OnDisable()
    {
        mList.Remove(this);
    }

    void Start()
    {
        if (mStarted)
        {
            return;
        }
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (!enabled)
        {
            return;
        }
        if (group != 0 && value && !optionCanBeNone)
        {
            return;
        }
        value = !value;
    }

    public void Set(bool state, bool notify = true)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            if (activeSprite != null)
            {
                activeSprite.alpha = state ? 1f : 0f;
            }
            return;
        }
        if (mIsActive == state)
        {
            return;
        }
        if (group != 0 && state)
        {
            foreach (UIToggle other in mList.ToArray())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        if (activeSprite != null)
        {
            activeSprite.alpha = state ? 1f : 0f;
        }
        if (notify && current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIInput : MonoBehaviour
{
    public static UIInput current;

    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private string mValue = "";

    // Setting a new value shows it on the label and runs onChange.
    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            if (label != null)
            {
                label.text = v;
            }
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp(value, 0f, 1f); }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    public int activeHeight
    {
        get { return manualHeight; }
    }
}

public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    public Transform topLeft;
    public Transform bottomRight;
}

public class RealTime : MonoBehaviour
{
    public static float time
    {
        get { return Time.realtimeSinceStartup; }
    }
}

public class TypewriterEffect : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
