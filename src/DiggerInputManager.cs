/*
 * Turns four on-screen arrow controls into two movement axes for digging, through a static
 * instance set in Awake. Each axis reads one positive and one negative arrow. Hiding the arrows
 * also releases them, so no press stays held.
 */
using UnityEngine;

public class DiggerInputManager : MonoBehaviour {
	
    /// <summary>
    /// Holds the last instance to run Awake; input() returns null before any instance has run
    /// Awake.
    /// </summary>
    private static DiggerInputManager _input;
    private void Awake() {
        _input=this;
        reset();
    }

    public static DiggerInputManager input() {
        return _input;
    }
    

    public ArrowMoveController leftArrow,rightArrow,topArrow,bottomArrow;
    
    public void setVisibility(bool areVisible) {
        setActiveArrows(areVisible);
        if(!areVisible)
            reset();
    }

    public bool areActive() {
        // Only the left arrow is checked, which works because setActiveArrows toggles all four
        // together.
        return leftArrow.gameObject.activeSelf;
    }

    public void reset() {
        resetArrows();
    }

    public float getXAxis() {
        return getValue(rightArrow, leftArrow);
    }

    public float getYAxis() {
        return getValue(topArrow, bottomArrow);
    }

    /// <summary>
    /// Right and top give positive values, left and bottom negative ones. For example, only left
    /// pressed with value 0.7 yields -0.7.
    /// </summary>
    private float getValue(ArrowMoveController addMove, ArrowMoveController subMove) {
        //double pressed means no pressed
        if(addMove.isPressed && subMove.isPressed)
            return 0;
            
        if(addMove.isPressed)
            return addMove.isPressedValue();
        if(subMove.isPressed)
            return -subMove.isPressedValue();
        return 0;
    }

    private void setActiveArrows(bool areActive) {
        leftArrow.gameObject.SetActive(areActive);
        rightArrow.gameObject.SetActive(areActive);
        topArrow.gameObject.SetActive(areActive);
        bottomArrow.gameObject.SetActive(areActive);
    }

    private void resetArrows() {
        leftArrow.onReleaseMove();
        rightArrow.onReleaseMove();
        topArrow.onReleaseMove();
        bottomArrow.onReleaseMove();
    }
}
