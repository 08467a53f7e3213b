using UnityEngine;

/// <summary>
/// Scene controller of the overview map: the digger's avatar at its place in the mine, at the map's
/// scale, with the map drawn around it as far as the digger's map range reaches.
/// </summary>
public class MapSC : TORVOROGameSceneController
{
	private static MapSC instance = null;

	public MapWorld mapWorld;
	public PlayerInMap playerInMap;
	public BaseControllerScript baseContrl;

	/// <summary>
	/// World distance from the avatar beyond which map tiles stay dark.
	/// </summary>
	public float MAP_MAX_DISTANCE;

	public static new MapSC get ()
	{
		return instance;
	}

	private void Awake ()
	{
		CtrlID = System.Guid.NewGuid ().ToString ();
		instance = this;
		TORVORO.d ("====== Creating " + this.GetType ().Name + " instance =====");
		onAwake ();
	}

	private void Start ()
	{
		startGame ();
	}

	public MapWorld getMapUI ()
	{
		return mapWorld;
	}

	#region scene hooks

	protected override void onAwake ()
	{
	}

	protected override void enableAllUIForCreate ()
	{
	}

	public override void hideAllUI ()
	{
		TORVOROGuiPanelInterface.hideAllIfExist ();
	}

	protected override void start ()
	{
		SaveWorld world = PlayerController.world ();
		PlayerDiggerSettings digger = GC.digger ();
		int range = GameData.getInt (digger.getData ().level_map_range, MapWorld.getUserMapLevel ());
		MAP_MAX_DISTANCE = range * GC.mapBoxSize.x;

		float x = world.diggerPosX / GC.worldBoxSize.x * GC.mapBoxSize.x;
		float y = world.diggerPosY / GC.worldBoxSize.y * GC.mapBoxSize.y;
		playerInMap.transform.position = new Vector3 (x, y, playerInMap.transform.position.z);
		playerInMap.createPlayerAs (0, world.diggerSettingsId);
		mapWorld.showAround (playerInMap.transform);
		baseContrl.updateBaseData (playerInMap.transform.position, y, true);
	}

	protected override void pause ()
	{
	}

	protected override void restart ()
	{
	}

	protected override void resume ()
	{
	}

	protected override void end ()
	{
	}
	#endregion
}
