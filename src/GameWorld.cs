using UnityEngine;

/// <summary>
/// The mine's tile grid in the world scene: mapX x mapY copies of the scene's Field template,
/// recycled around the player as it moves, and the bases (baseContrl) fed with the player's position.
/// </summary>
public class GameWorld : IMapXYReplaceable
{
	public GameObject worldParentObj;

	public Field oneFieldObj;

	public BaseControllerScript baseContrl;

	/// <summary>
	/// The world's ground backgrounds, jumped to the player on a reposition.
	/// </summary>
	public MovableGround[] movableGrounds;

	/// <summary>
	/// The world's parallax foregrounds, set on the player and the main camera when the game starts.
	/// </summary>
	public ParalaxForeground[] foregrounds;

	/// <summary>
	/// World position of field (x, row), row counted down from the surface.
	/// </summary>
	public static Vector2 getRecountedFieldPos (int x, int y)
	{
		return new Vector2 (x * GC.worldBoxSize.x, -y * GC.worldBoxSize.y);
	}

	/// <summary>
	/// Builds the tiles and hands the grid to InGameController; they are laid out when the digger
	/// is placed (repositionWorld).
	/// </summary>
	private void Awake ()
	{
		oneObjectSize = GC.worldBoxSize;
		updateNumberPerSecond = 5f;
		createObjects (oneFieldObj, worldParentObj);

		InGameController.setGameWorld (this);
	}

	/// <summary>
	/// Centres the grid on (x, y) at once, lays every tile out again and follows the player from
	/// there.
	/// </summary>
	public void repositionWorld (float x, float y)
	{
		prevPositionX = (int)(x / getObjectWidth ());
		prevPositionY = (int)(y / getObjectHeight ());
		movableObject = InGameController.getPlayer ().transform;
		initReplacebleList ();
		for (int i = 0; i < movableGrounds.Length; i++) {
			movableGrounds [i].forceRepositioning (new Vector2 (x, y));
		}
	}

	/// <summary>
	/// The tile showing field (x, y), or null when it is off the grid.
	/// </summary>
	public Field getFieldAt (int x, int y)
	{
		return (Field)getObjectAt (x, y);
	}

	/// <summary>
	/// Redraws the tile of a cell whose type was just changed, instead of waiting for the tick.
	/// </summary>
	public void refreshFieldAt (int x, int y)
	{
		Field field = getFieldAt (x, y);
		if (field != null) {
			field.refreshField ();
		}
	}

	public override void updateItem (IReplacebleXYObject objectToUpdate, int newPosX, int newPosY)
	{
		((Field)objectToUpdate).initAsField (newPosX, newPosY, true);
	}

	protected override void refreshReplacableField (IReplacebleXYObject ro)
	{
		((Field)ro).refreshField ();
	}

	protected override void updateActionForReplacableField (IReplacebleXYObject ro)
	{
		((Field)ro).updateFieldActions ();
	}

	public override void onRefreshWorldItems ()
	{
		Player player = InGameController.getPlayer ();
		if (player == null || baseContrl == null) {
			return;
		}
		baseContrl.updateBaseData (player.transform.position, player.getPlayerPosY ());
	}
}
