// Stand-in for NGUI's UIInput, UIDragObject and UICamera. There is no keyboard or touch screen: the host
// sends the typed text (OnInput) and the finger's movement (OnDrag) as messages.
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The label that shows what is typed.</summary>
    public UILabel label;

    [SerializeField] string mValue = "";

    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label != null)
            {
                label.text = mValue;
            }
        }
    }

    /// <summary>Typed text goes on the end of the value.</summary>
    void OnInput(string text)
    {
        value = mValue + text;
    }
}

public class UIDragObject : MonoBehaviour
{
    /// <summary>While enabled, the object follows the finger by its movement.</summary>
    void OnDrag(Vector2 delta)
    {
        if (enabled)
        {
            transform.localPosition += new Vector3(delta.x, delta.y, 0f);
        }
    }
}

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
    /// <summary>The camera of the UICamera that handles the events: the last one enabled; null when none is.</summary>
    public static Camera currentCamera;

    void OnEnable()
    {
        currentCamera = GetComponent<Camera>();
    }

    void OnDisable()
    {
        if (currentCamera == GetComponent<Camera>())
        {
            currentCamera = null;
        }
    }
}
