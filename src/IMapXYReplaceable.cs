using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A window of mapX x mapY recycled tiles that follows movableObject. Cell (x, y) is at world
/// (x * width, y * height), y negative underground; the object's cell is its position divided by the
/// tile size, truncated toward zero. When the object enters another cell, only the tiles that leave
/// the window move to the entering cells. The refresh tick (updateNumberPerSecond) refreshes every
/// tile and, while time runs, its actions.
/// </summary>
public abstract class IMapXYReplaceable : TORVOROCustomTimeRefreshScript
{
	public int mapX = 16;
	public int mapY = 12;
	public Transform movableObject;

	protected Vector2 oneObjectSize = Vector2.one;
	protected long prevPositionX;
	protected long prevPositionY;

	private List<IReplacebleXYObject> objects = new List<IReplacebleXYObject> ();
	private int[] cellX;
	private int[] cellY;

	#region list

	protected void addObject (IReplacebleXYObject o)
	{
		objects.Add (o);
	}

	/// <summary>
	/// Fills the list with mapX x mapY active copies of the template under parent; the template
	/// itself is hidden.
	/// </summary>
	protected void createObjects (IReplacebleXYObject template, GameObject parent)
	{
		int count = mapX * mapY;
		for (int i = 0; i < count; i++) {
			GameObject fieldObj = Instantiate (template.gameObject);
			fieldObj.transform.SetParent (parent.transform);
			fieldObj.transform.localScale = new Vector3 (1f, 1f, 1f);
			fieldObj.SetActive (true);
			addObject (fieldObj.GetComponent<IReplacebleXYObject> ());
		}
		template.gameObject.SetActive (false);
	}

	/// <summary>
	/// Closes the list after the last addObject and lays the tiles out around prevPositionX/Y.
	/// </summary>
	protected void initReplacebleList ()
	{
		cellX = new int[objects.Count];
		cellY = new int[objects.Count];
		forceUpdateAll ();
	}

	public float getObjectWidth ()
	{
		return oneObjectSize.x;
	}

	public float getObjectHeight ()
	{
		return oneObjectSize.y;
	}

	/// <summary>
	/// Lays every tile out again around prevPositionX/Y, whether its cell changed or not.
	/// </summary>
	public void forceUpdateAll ()
	{
		layout (true);
	}

	/// <summary>
	/// The tile now showing cell (x, y), or null when the cell is outside the window.
	/// </summary>
	public IReplacebleXYObject getObjectAt (int x, int y)
	{
		if (cellX == null || objects.Count == 0) {
			return null;
		}
		int i = slotFor (x, y);
		if (i >= objects.Count || cellX [i] != x || cellY [i] != y) {
			return null;
		}
		return objects [i];
	}
	#endregion

	#region moving

	private static int mod (long a, int m)
	{
		int r = (int)(a % m);
		return r < 0 ? r + m : r;
	}

	/// <summary>
	/// Each tile keeps its column modulo mapX and its row modulo mapY, so a move recycles only the
	/// tiles that leave the window.
	/// </summary>
	private int slotFor (int x, int y)
	{
		return mod (x, mapX) + mod (y, mapY) * mapX;
	}

	private void layout (bool all)
	{
		if (cellX == null) {
			return;
		}
		long left = prevPositionX - mapX / 2;
		long bottom = prevPositionY - mapY / 2;
		for (int i = 0; i < objects.Count; i++) {
			int x = (int)(left + mod ((i % mapX) - left, mapX));
			int y = (int)(bottom + mod ((i / mapX) - bottom, mapY));
			if (!all && cellX [i] == x && cellY [i] == y) {
				continue;
			}
			cellX [i] = x;
			cellY [i] = y;
			IReplacebleXYObject o = objects [i];
			if (o == null) {
				continue;
			}
			// The tile is placed before updateItem, because a refresh may read its position.
			Vector3 pos = o.transform.position;
			o.transform.position = new Vector3 (x * getObjectWidth (), y * getObjectHeight (), pos.z);
			updateItem (o, x, y);
		}
	}

	private void LateUpdate ()
	{
		if (cellX == null || movableObject == null) {
			return;
		}
		long x = (int)(movableObject.position.x / getObjectWidth ());
		long y = (int)(movableObject.position.y / getObjectHeight ());
		if (x == prevPositionX && y == prevPositionY) {
			return;
		}
		prevPositionX = x;
		prevPositionY = y;
		layout (false);
	}

	public override void customUpdate ()
	{
		if (cellX == null) {
			return;
		}
		for (int i = 0; i < objects.Count; i++) {
			refreshReplacableField (objects [i]);
			if (Time.timeScale > 0) {
				updateActionForReplacableField (objects [i]);
			}
		}
		onRefreshWorldItems ();
	}
	#endregion

	#region for subclasses

	public abstract void onRefreshWorldItems ();

	protected abstract void refreshReplacableField (IReplacebleXYObject ro);

	protected abstract void updateActionForReplacableField (IReplacebleXYObject ro);

	public abstract void updateItem (IReplacebleXYObject objectToUpdate, int newPosX, int newPosY);
	#endregion
}
