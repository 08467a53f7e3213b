using UnityEngine;

/// <summary>
/// The overview map's tile grid: mapX x mapY copies of the map scene's MapField template at the
/// map's box size, recycled around the digger's avatar.
/// </summary>
public class MapWorld : IMapXYReplaceable
{
	public GameObject worldParentObj;

	public MapField oneFieldObj;

	private Vector3 playerStartPos;

	/// <summary>
	/// How much the map reveals: the active digger's map range upgrade level.
	/// </summary>
	public static int getUserMapLevel ()
	{
		return GC.digger ().getLevelFor (GameIds.Ico_Map_Range);
	}

	private void Awake ()
	{
		oneObjectSize = GC.mapBoxSize;
		updateNumberPerSecond = 5f;
		createObjects (oneFieldObj, worldParentObj);
	}

	/// <summary>
	/// Lays the map out around the avatar, whose position is also the centre of the visible range.
	/// </summary>
	public void showAround (Transform avatar)
	{
		movableObject = avatar;
		playerStartPos = avatar.position;
		prevPositionX = (int)(playerStartPos.x / getObjectWidth ());
		prevPositionY = (int)(playerStartPos.y / getObjectHeight ());
		initReplacebleList ();
	}

	public Vector3 getPlayerStartPos ()
	{
		return playerStartPos;
	}

	public override void updateItem (IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
	{
		((MapField)objectToUpdate).initAsField (newPosX, newPosY, false);
	}

	protected override void refreshReplacableField (IReplacebleXYObject ro)
	{
		((MapField)ro).refreshField ();
	}

	protected override void updateActionForReplacableField (IReplacebleXYObject ro)
	{
	}

	public override void onRefreshWorldItems ()
	{
	}
}
