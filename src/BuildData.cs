using UnityEngine;

/// <summary>
/// One base (slots 0..4) or teleport (slots 5..) of a run: its cell (column, positive row) and
/// whether it is built.
/// </summary>
[System.Serializable]
public class BuildData {
	public int baseTeleportX;
	public int baseTeleportY;
	public bool isBuild;
	public bool isTeleport;

	/// <summary>
	/// World position of the cell, as the bases are placed in the mine.
	/// </summary>
	public Vector2 getWorldPosition() {
		return GameWorld.getRecountedFieldPos(baseTeleportX, baseTeleportY);
	}
}
