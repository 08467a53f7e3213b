/*
 * Wires a RapidButton to its own UIButton, collider and transform on Awake, then makes every tint
 * colour white.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiggerButton : RapidButton
{
    private void Awake()
    {
        try
        {
            btnAction = GetComponent<UIButton>();
            boxColider = GetComponent<BoxCollider>();
            tweenTarget = gameObject.transform;
        }
        catch (System.Exception) {  }
        // With default, pressed and hover all white, the button shows no colour change when
        // touched.
        btnAction.defaultColor = Color.white;
        btnAction.pressed = Color.white;
        btnAction.hover = Color.white;
    }
}
