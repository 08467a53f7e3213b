/*
 * Builds and recycles the grid of ToolField cells for the tool map. Awake takes the cell size from
 * GC, runs the subclass hook, then clones the template mapX times mapY times, registers each clone
 * and hides the template; repositionWorld and updateItem later move cells to new grid coordinates,
 * which reloads their content.
 */
using System;
using UnityEngine;

public abstract class ToolsWorldXY : IMapXYReplaceable
{
	public GameObject worldParentObj;

	public ToolField oneLineXObj;

	private void Awake()
	{
		oneObjectSize = GC.mapBoxSize;
		onAwake();
		createGameWorld();
	}

	protected void createGameWorld()
	{
		updateNumberPerSecond = 5f;
		prevPositionX = 0L;
		prevPositionY = 0L;
		int count = mapX * mapY;
		for (int i = 0; i < count; i++)
		{
			GameObject fieldObj = UnityEngine.Object.Instantiate(oneLineXObj.gameObject);
			ToolField toolField = fieldObj.GetComponent<ToolField>();
			toolField.initAsField(0, 0, false);
			addObject(toolField);
			fieldObj.transform.SetParent(worldParentObj.transform);
			fieldObj.transform.localScale = new Vector3(1f, 1f, 1f);
			fieldObj.SetActive(true);
		}
		oneLineXObj.gameObject.SetActive(false);
		initReplacebleList();
	}

	public void repositionWorld()
	{
		// Casting truncates toward zero, so x -2.5 with width 1 gives cell -2.
		prevPositionX = (int)(movableObject.position.x / getObjectWidth());
		prevPositionY = (int)(movableObject.position.y / getObjectHeight());
		forceUpdateAll();
	}

	public override void updateItem(IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
	{
		if (objectToUpdate != null)
		{
			((ToolField)objectToUpdate).initAsField(newPosX, newPosY, false);
		}
	}

	public abstract void onAwake();
}
