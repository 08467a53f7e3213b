/*
 * Keeps a sky sprite on the player, capped at topMaxHeight, and darkens startColor's three
 * channels equally with height; only the red channels of both colours set the rate.
 */
using UnityEngine;

public class MovableSky : MonoBehaviour
{
	public Transform playerPos;

	public int topMaxHeight = 100;

	public Color startColor = Color.white;

	public Color endColor = Color.black;

	private SpriteRenderer mSprite;

	private float darkeningPerUnit = 100f;

	private void Start()
	{
		mSprite = GetComponent<SpriteRenderer>();
		// With white to black and topMaxHeight 100, the rate is 0.01 per unit, giving grey 0.5 at
		// height 50.
		float redRange = Mathf.Abs(startColor.r - endColor.r);
		darkeningPerUnit = redRange / topMaxHeight;
	}

	private void LateUpdate()
	{
		if (playerPos.position.y < -20f)
		{
			mSprite.enabled = false;
			return;
		}
		mSprite.enabled = true;
		Vector3 position = new Vector3(playerPos.position.x, playerPos.position.y, base.transform.position.z);
		if ((double)position.y > (double)topMaxHeight)
		{
			position.y = topMaxHeight;
		}
		base.transform.position = position;
		if (position.y < 10.0)
		{
			mSprite.color = startColor;
			return;
		}
		float darkening = darkeningPerUnit * position.y;
		mSprite.color = new Color(startColor.r - darkening, startColor.g - darkening, startColor.b - darkening, 1f);
	}
}
