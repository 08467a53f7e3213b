// Stand-in for NGUI's UIButtonColor, UIButton, UIEventTrigger and UIProgressBar. NGUI's UICamera sends
// OnClick/OnPress/OnDrag... to the object under the finger; here the host sends those messages by name,
// and these components run their EventDelegate lists on them.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Pressed }

    /// <summary>Tints of the widget on this object (there is no hover here).</summary>
    public Color hover = Color.white;
    public Color pressed = new Color(0.75f, 0.75f, 0.75f);

    bool defaultKnown;
    Color mDefaultColor;

    /// <summary>The tint in the normal state: the widget's colour until set.</summary>
    public Color defaultColor
    {
        get
        {
            if (!defaultKnown)
            {
                UIWidget w = GetComponent<UIWidget>();
                mDefaultColor = w != null ? w.color : Color.white;
                defaultKnown = true;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            defaultKnown = true;
        }
    }

    /// <summary>Tints the widget for the state; colours are not faded here, so every change is instant.</summary>
    public void SetState(State state, bool instant)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color = state == State.Pressed ? pressed : defaultColor;
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            SetState(isPressed ? State.Pressed : State.Normal, false);
        }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>Only while the component is enabled; the host taps no object whose collider is off.</summary>
    void OnClick()
    {
        if (enabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDragOver = new List<EventDelegate>();
    public List<EventDelegate> onDragOut = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }

    void OnDragStart()
    {
        EventDelegate.Execute(onDragStart);
    }

    void OnDragOver()
    {
        EventDelegate.Execute(onDragOver);
    }

    void OnDragOut()
    {
        EventDelegate.Execute(onDragOut);
    }

    void OnDragEnd()
    {
        EventDelegate.Execute(onDragEnd);
    }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    /// <summary>How full the bar is, clamped to 0..1.</summary>
    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}
