using UnityEngine;

/// <summary>
/// Scene controller of the mine, in the world scene over the game scene (2). It starts the mine
/// through InGameController, moves the world with the player, and hands pause and resume to the
/// game UI (PhoneSC).
/// </summary>
public class GameSC : TORVOROGameSceneController
{
	protected static GameSC instance = null;

	public static new GameSC get ()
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

	/// <summary>
	/// Puts the player at world position (x, y) and rebuilds the grid and the backgrounds around
	/// it, with the player hidden and frozen until it is started again.
	/// </summary>
	public void forceRepositionWorldForPlayerToPos (float x, float y)
	{
		Player player = InGameController.getPlayer ();
		player.waitForMapUpdate (true);
		player.transform.position = new Vector3 (x, y, player.transform.position.z);
		InGameController.getGameWorld ().repositionWorld (x, y);
		if (CameraController.get () != null) {
			CameraController.get ().jumpToTarget ();
		}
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
		UIController.getUI ().hideAllUI ();
	}

	protected override void start ()
	{
		InGameController.get ().startGameWorld ();
	}

	protected override void pause ()
	{
		UIController.getUI ().pauseGame ();
	}

	protected override void restart ()
	{
	}

	protected override void resume ()
	{
		UIController.getUI ().resumeGame ();
	}

	protected override void end ()
	{
	}
	#endregion
}
