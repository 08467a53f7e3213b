/*
 * Sizes this sprite to its parent's width less a margin on each side, then forces NGUI to
 * re-anchor.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class ForceUpdatingAnchorScript : MonoBehaviour {

	public UISprite parentSprite;
	UISprite sprite;
	public int leftRightMargin = 10;

	void Awake(){
		sprite = GetComponent<UISprite>();
	}

	void Start(){
		refreshAnchors();
	}

	public void refreshAnchors(){
		// With a parent 300 wide and margin 10 the width becomes 280.
		sprite.width = parentSprite.width - leftRightMargin - leftRightMargin;
		sprite.MarkAsChanged();
		sprite.UpdateAnchors();
	}
}
