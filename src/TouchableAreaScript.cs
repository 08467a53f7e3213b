/*
 * Runs a mine mini game in which the player drags an object across an area whose local coordinates
 * are mapped onto pixels of mainSprite. While running, Update reads the pixel under the object:
 * clear red wins, red under 0.7 ends the game, and other colours let it continue; leaving the area
 * also ends it. Releasing the object early stores the timer's remaining time, so the next start
 * resumes from it.
 */
using UnityEngine;

public class TouchableAreaScript : MonoBehaviour
{
	public MineTimerScript mineTimer;

	public Texture2D mainSprite;

	public GameObject movableObject;

	public Vector2 startMovablePos;

	public GameObject startHand;

	[HideInInspector]
	public float timeInSeconds = 5f;

	[HideInInspector]
	public float maxTimeInSeconds = 5f;

	private float texSizeX = 512f;

	private float texSizeY = 323f;

	private UIDragObject dragableObject;

	private MineGUI parentUI;

	private Vector2 scaleTexture;

	private bool isStarted;

	private float sizeX;

	private float sizeY;

	private bool wasEnded;

	public void restart()
	{
		startHand.SetActive(true);
		dragableObject.enabled = true;
		isStarted = false;
		movableObject.transform.localPosition = startMovablePos;
		mineTimer.parentUI = this;
		mineTimer.stopWorkingTimer();
	}

	private void Awake()
	{
		dragableObject = movableObject.GetComponent<UIDragObject>();
		BoxCollider areaCollider = GetComponent<BoxCollider>();
		sizeX = areaCollider.size.x;
		sizeY = areaCollider.size.y;
		// With a collider of 256 by 161.5, both factors are 2, so local (100, 50) reads pixel
		// (200, 100).
		scaleTexture = new Vector2(texSizeX / sizeX, texSizeY / sizeY);
	}

	public void onStartMiniGame()
	{
		wasEnded = false;
		startHand.SetActive(false);
		mineTimer.startTimerFrom(timeInSeconds, maxTimeInSeconds);
		isStarted = true;
		TORVORO.i("Start mine mini game!");
	}

	public void onUserReleaseMovableObject()
	{
		// Ignored after a win or end, so the ended state and its UI stay.
		if (!wasEnded)
		{
			dragableObject.enabled = true;
			timeInSeconds = mineTimer.getLeftTime();
			dragableObject.enabled = true;
			isStarted = false;
			movableObject.transform.localPosition = startMovablePos;
			mineTimer.stopWorkingTimer();
		}
	}

	private void Update()
	{
		if (!isStarted || !base.isActiveAndEnabled)
		{
			return;
		}
		Vector2 position = movableObject.transform.localPosition;
		if (position.x < 0f || position.y < 0f || position.x >= sizeX || position.y >= sizeY)
		{
			onEnd();
			return;
		}
		position = new Vector2(position.x * scaleTexture.x, position.y * scaleTexture.y);
		// Guards GetPixel against coordinates at the texture edge after scaling.
		if (position.x >= texSizeX || position.y >= texSizeY)
		{
			onEnd();
			return;
		}
		Color pixel = mainSprite.GetPixel((int)position.x, (int)position.y);
		if (pixel.r > 0.7f && pixel.g < 0.7 && pixel.b < 0.7)
		{
			onWin();
		}
		else if (pixel.r < 0.7f)
		{
			onEnd();
		}
	}

	public void onWin()
	{
		wasEnded = true;
		dragableObject.enabled = false;
		isStarted = false;
		mineTimer.stopWorkingTimer();
		parentUI.onShowWin();
	}

	public void onEnd()
	{
		// Runs once per round; parentUI must have been set through setParentUI.
		if (isStarted && base.isActiveAndEnabled && !wasEnded)
		{
			wasEnded = true;
			dragableObject.enabled = false;
			isStarted = false;
			mineTimer.stopWorkingTimer();
			parentUI.onShowEnd();
		}
	}

	public void setParentUI(MineGUI mineUI)
	{
		parentUI = mineUI;
	}
}
