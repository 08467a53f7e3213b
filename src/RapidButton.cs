using UnityEngine;

/// <summary>
/// Holds an NGUI button and its collider, and turns the button on and off.
/// </summary>
public class RapidButton : MonoBehaviour
{
    protected UIButton btnAction;
    protected BoxCollider boxColider;
    protected Transform tweenTarget;

    private void Awake()
    {
        btnAction = GetComponent<UIButton>();
        boxColider = GetComponent<BoxCollider>();
        tweenTarget = gameObject.transform;
    }

    public void enableBtn()
    {
        setClickable(true);
    }

    public void disableBtn()
    {
        setClickable(false);
    }

    /// <summary>
    /// A button without its collider gets no taps.
    /// </summary>
    private void setClickable(bool clickable)
    {
        if (btnAction != null)
        {
            btnAction.enabled = clickable;
        }
        if (boxColider != null)
        {
            boxColider.enabled = clickable;
        }
    }
}
