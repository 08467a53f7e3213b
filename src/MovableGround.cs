/*
 * Keeps an endless background around a moving target with four copies of one template in a two by
 * two grid. Each LateUpdate loads the tile positions into working vectors, shifts the whole grid a
 * tile up, down, left or right once the target passes a row or column, pins it below maxTop, and
 * writes the vectors back.
 */
using System;
using UnityEngine;

public class MovableGround : MonoBehaviour
{
	public Vector2 objectSize;

	public GameObject backgroundObject;

	public Transform movableObjectPos;

	public float maxTop;

	private GameObject leftTop;

	private GameObject rightTop;

	private GameObject rightBottom;

	private GameObject leftBottom;

	private bool isMaxTop;

	private Vector3 ltVec;

	private Vector3 rtVec;

	private Vector3 lbVec;

	private Vector3 rbVec;

	private void Start()
	{
		// Height for the top row if the player cannot be read; the empty catch keeps 10.
		float y = 10f;
		try
		{
			Player player = InGameController.getPlayer();
			backgroundObject.transform.position = new Vector3(player.getPlayerPosX(), player.getPlayerPosY(), base.transform.position.z);
			y = player.getPlayerPosY();
		}
		catch
		{
		}
		// Top row at y, bottom row one objectSize.y lower; left column at x 0, right column one
		// objectSize.x further.
		for (int i = 0; i < 4; i++)
		{
			GameObject tile = UnityEngine.Object.Instantiate(backgroundObject);
			tile.transform.localScale = backgroundObject.transform.localScale;
			if (i == 0)
			{
				tile.transform.position = new Vector3(0f, y, backgroundObject.transform.position.z);
				leftTop = tile;
			}
			else if (i == 1)
			{
				tile.transform.position = new Vector3(objectSize.x, y, backgroundObject.transform.position.z);
				rightTop = tile;
			}
			else if (i == 2)
			{
				tile.transform.position = new Vector3(objectSize.x, y - objectSize.y, backgroundObject.transform.position.z);
				rightBottom = tile;
			}
			else if (i == 3)
			{
				tile.transform.position = new Vector3(0f, y - objectSize.y, backgroundObject.transform.position.z);
				leftBottom = tile;
			}
			tile.transform.SetParent(base.gameObject.transform);
			tile.SetActive(true);
		}
		backgroundObject.SetActive(false);
		moveUpDown();
	}

	public void forceRepositioning(Vector2 newPlayerPosition)
	{
		// Centres the grid on the point: a point (50, 30) with objectSize (20, 10) puts the top
		// left tile at (40, 25) and the bottom right at (60, 15).
		float topY = newPlayerPosition.y - objectSize.y / 2f;
		float leftX = newPlayerPosition.x - objectSize.x / 2f;
		leftTop.transform.position = new Vector3(leftX, topY, backgroundObject.transform.position.z);
		rightTop.transform.position = new Vector3(leftX + objectSize.x, topY, backgroundObject.transform.position.z);
		rightBottom.transform.position = new Vector3(leftX + objectSize.x, topY - objectSize.y, backgroundObject.transform.position.z);
		leftBottom.transform.position = new Vector3(leftX, topY - objectSize.y, backgroundObject.transform.position.z);
		LateUpdate();
	}

	private void moveUpDown()
	{
		if (!isMaxTop)
		{
			// Target above the top row: the bottom row takes the top row's height and the top row
			// moves one tile up, so the grid climbs one tile per frame; below the bottom row it
			// drops the same way.
			if (movableObjectPos.position.y > leftTop.transform.position.y)
			{
				lbVec.y = leftTop.transform.position.y;
				ltVec.y = leftTop.transform.position.y + objectSize.y;
				rbVec.y = rightBottom.transform.position.y + objectSize.y;
				rtVec.y = rightTop.transform.position.y + objectSize.y;
			}
			else if (movableObjectPos.position.y < leftBottom.transform.position.y)
			{
				lbVec.y = leftBottom.transform.position.y - objectSize.y;
				ltVec.y = leftBottom.transform.position.y;
				rbVec.y = rightBottom.transform.position.y - objectSize.y;
				rtVec.y = rightTop.transform.position.y - objectSize.y;
			}
		}
	}

	private void moveLeftRight()
	{
		if (movableObjectPos.position.x > rightTop.transform.position.x)
		{
			lbVec.x = leftBottom.transform.position.x + objectSize.x;
			ltVec.x = leftTop.transform.position.x + objectSize.x;
			rbVec.x = rightBottom.transform.position.x + objectSize.x;
			rtVec.x = rightTop.transform.position.x + objectSize.x;
		}
		else if (movableObjectPos.position.x < leftTop.transform.position.x)
		{
			lbVec.x = leftBottom.transform.position.x - objectSize.x;
			ltVec.x = leftTop.transform.position.x - objectSize.x;
			rbVec.x = rightBottom.transform.position.x - objectSize.x;
			rtVec.x = rightTop.transform.position.x - objectSize.x;
		}
	}

	private void checkMaxTop()
	{
		// Positions are taken as tile centres. With objectSize.y 10 and maxTop 22, a top row at 20
		// has its edge at 25, so it is pinned at 17 and the bottom row at 7.
		if (ltVec.y + objectSize.y * 0.5f >= maxTop || lbVec.y + objectSize.y + objectSize.y * 0.5f >= maxTop)
		{
			isMaxTop = true;
			ltVec.y = maxTop - objectSize.y * 0.5f;
			rtVec.y = maxTop - objectSize.y * 0.5f;
			lbVec.y = ltVec.y - objectSize.y;
			rbVec.y = rtVec.y - objectSize.y;
		}
	}

	private void LateUpdate()
	{
		// A missing tile rebuilds the grid through Start before positions are read.
		if (leftBottom == null)
		{
			Start();
		}
		// The vectors start from the current tile positions because the move methods only offset
		// them.
		isMaxTop = false;
		lbVec = leftBottom.transform.position;
		ltVec = leftTop.transform.position;
		rbVec = rightBottom.transform.position;
		rtVec = rightTop.transform.position;
		moveUpDown();
		moveLeftRight();
		checkMaxTop();
		leftBottom.transform.position = lbVec;
		rightBottom.transform.position = rbVec;
		leftTop.transform.position = ltVec;
		rightTop.transform.position = rtVec;
	}
}
