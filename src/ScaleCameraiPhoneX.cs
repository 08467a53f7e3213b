/*
 * Unity component that needs a UIWidget and holds side flags and a vertical offset.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class ScaleCameraiPhoneX : MonoBehaviour {
	
	UIWidget iphoneAnchor;
	int top, bottom, left;
	
	public bool isLeft = false;
	public bool isRight = false;
	public int verticalOffset = 20;
	
}
