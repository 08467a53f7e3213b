using UnityEngine;

/// <summary>
/// The mine's hub in the world scene: it holds the Player object and the scene's GameWorld,
/// starts the digger once the world is there, respawns and teleports it, and runs the periodic
/// checks on life, fuel and regeneration.
/// </summary>
public class InGameController : MonoBehaviour
{
	private static InGameController instance;
	private static GameWorld gameWorld;

	public Player player;

	/// <summary>
	/// Seconds between the fuel and overload warnings (no fuel outside a base costs life each time).
	/// </summary>
	public float specialConsoleEverySeconds = 3f;
	/// <summary>
	/// Seconds between two regenerations of life.
	/// </summary>
	public float regenerationEverySeconds = 1f;

	private bool isStartRequested;
	private bool isWorldStarted;
	private float specialConsoleTimer;
	private float regenerationTimer;

	#region instance

	public static InGameController get ()
	{
		return instance;
	}

	public static Player getPlayer ()
	{
		if (instance == null) {
			return null;
		}
		return instance.player;
	}

	public static GameWorld getGameWorld ()
	{
		return gameWorld;
	}

	/// <summary>
	/// Called by the world scene's GameWorld; the world starts at the next Update after it.
	/// </summary>
	public static void setGameWorld (GameWorld world)
	{
		gameWorld = world;
	}

	private void Awake ()
	{
		instance = this;
		TORVORO.d ("====== Creating " + this.GetType ().Name + " instance =====");
	}
	#endregion

	#region start

	/// <summary>
	/// Asked by GameSC when the scene starts. The digger is created once the additive world scene
	/// has brought its GameWorld.
	/// </summary>
	public void startGameWorld ()
	{
		isStartRequested = true;
	}

	private void startWorldNow ()
	{
		isWorldStarted = true;
		SaveWorld world = PlayerController.world ();

		createDigger (world);
		for (int i = 0; i < gameWorld.foregrounds.Length; i++) {
			gameWorld.foregrounds [i].initForeground (player.gameObject, Camera.main);
		}

		UIController.getUI ().startGame ();
		GC.get ().stopLoadingScreen ();
		TutorialController.get ().showTutorialFor (TutorialTypes.GameTutorial);
	}

	/// <summary>
	/// A new digger model at the saved position: created, placed with the grid rebuilt around it,
	/// initialised, then started with the teleport particle.
	/// </summary>
	private void createDigger (SaveWorld world)
	{
		player.createPlayerAs (0, world.diggerSettingsId);
		initDelegatesAndRecountDiggerSettings ();
		player.restartPlayer (world, Vector2.zero);
		player.initializePlayer ();
		player.startPlayerWithParticle (PlayerParticleTypes.Teleport);
	}
	#endregion

	#region update

	private void Update ()
	{
		if (!isWorldStarted) {
			if (isStartRequested && gameWorld != null) {
				startWorldNow ();
			}
			return;
		}

		player.checkPlayerLifes ();

		if (!player.isReadyToPlay () || player.isPlayerDead ()) {
			return;
		}

		specialConsoleTimer += Time.deltaTime;
		if (specialConsoleTimer >= specialConsoleEverySeconds) {
			specialConsoleTimer = 0;
			player.playSpecialConsoleStuff ();
		}

		regenerationTimer += Time.deltaTime;
		if (regenerationTimer >= regenerationEverySeconds) {
			regenerationTimer = 0;
			player.regenerateUserLifeIfCan ();
		}
	}
	#endregion

	#region player

	/// <summary>
	/// Recounts the active digger's settings and wires the new model to the Player.
	/// </summary>
	public void initDelegatesAndRecountDiggerSettings ()
	{
		PlayerController.get ().updateDiggerSettings ();
		DiggerMove move = player.getPlayerMove ();
		move.GetComponent<PlayerActionChecker> ().setParentPlayer (player);
		move.recountDiggerSettings ();
		DiggerInputManager.input ().reset ();
	}

	/// <summary>
	/// Recreates the digger (death destroyed it, a digger change needs another one) at the position
	/// stored in the world and starts it again.
	/// </summary>
	public void restartPlayerAfterDeath (SaveWorld world, bool wentToBase)
	{
		TORVORO.i ("restartPlayerAfterDeath - to base: " + wentToBase);
		createDigger (world);
	}

	/// <summary>
	/// Moves the digger to a base or teleport cell: column x, row y counted down from the surface.
	/// </summary>
	public void teleportPlayerTo (float x, float y)
	{
		Vector2 pos = GameWorld.getRecountedFieldPos ((int)x, (int)y);
		pos.x += 0.5f;
		PlayerController.world ().diggerPosX = pos.x;
		PlayerController.world ().diggerPosY = pos.y;

		player.restartPlayer (null, pos);
		player.startPlayerWithParticle (PlayerParticleTypes.Teleport);
	}

	/// <summary>
	/// Stops or restarts time (and with it physics and the digger) and drops any held arrow.
	/// </summary>
	public void pauseResumeGameWorld (bool pause)
	{
		DiggerInputManager.input ().reset ();
		Time.timeScale = pause ? 0f : 1f;
	}

	/// <summary>
	/// Shakes the camera for a blast or a landing stone at sourcePosition.
	/// </summary>
	public void shakeCameraFor (float amount, Vector3 sourcePosition)
	{
		if (CameraController.get () == null) {
			return;
		}
		CameraController.get ().shake (amount, sourcePosition);
	}
	#endregion
}
