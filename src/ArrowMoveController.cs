/*
 * Tracks whether an on-screen arrow is held, swapping between the normal and selected sprites as
 * NGUI press and drag events arrive.
 */
using UnityEngine;

public class ArrowMoveController : MonoBehaviour {

	//Assets
	public Sprite normalArrow;
	public Sprite selectedArrow;

	public volatile bool isPressed = false;

	private UI2DSprite arrowRenderer;

	void Awake() {
		arrowRenderer = GetComponent<UI2DSprite> ();
		UIEventTrigger trigger = GetComponent<UIEventTrigger> ();
		// EventDelegate binds by method name, so onPressMove and onReleaseMove must keep these
		// exact names.
		trigger.onPress.Add(new EventDelegate(this, "onPressMove"));
		trigger.onDragStart.Add(new EventDelegate(this, "onPressMove"));
		trigger.onDragOver.Add(new EventDelegate(this, "onPressMove"));
		trigger.onRelease.Add(new EventDelegate(this, "onReleaseMove"));
		trigger.onDragEnd.Add(new EventDelegate(this, "onReleaseMove"));
		trigger.onDragOut.Add(new EventDelegate(this, "onReleaseMove"));
		// Starts in the released state, so the arrow shows normalArrow and isPressed is false.
		onReleaseMove ();
	}

	public void onPressMove() {
		isPressed = true;
		if (arrowRenderer != null) {
			arrowRenderer.sprite2D = selectedArrow;
		}
	}

	public void onReleaseMove() {
		isPressed = false;
		if (arrowRenderer != null) {
			arrowRenderer.sprite2D = normalArrow;
		}
	}

	/// <summary>
	/// Returns 1 while held and -1 otherwise, so it can serve as a signed input factor.
	/// </summary>
	public float isPressedValue() {
		if (!isPressed) {
			return -1;
		}
		return 1;
	}
}
