using UnityEngine;

/// <summary>
/// Moves the digger model (the root of Players/digger_{id}, under the Player object) with its
/// Rigidbody2D from DiggerInputManager's axes: it drives on the ground, flies up, falls, and digs
/// the field below (the one PlayerBoxChooser found) or beside it. What a dug field held goes into
/// the backpack through PlayerController. The Player object is kept on the model's position.
/// </summary>
public class DiggerMove : MonoBehaviour
{
	public PlayerBoxChooser boxChooser;
	public PlayerIsFlyingOrDrivingScript groundChecker;
	public DiggerAnimations diggerAnimations;

	/// <summary>
	/// How close (world units) the digger must be to a wall to dig into it.
	/// </summary>
	public float sideDigReach = 0.05f;

	private Rigidbody2D body;
	private BoxCollider2D bodyBox;
	private bool isPhysicsOn;
	private bool isInsideBase;

	private float driveSpeed = 3f;
	private float flySpeed = 3f;

	private bool isDigging;
	private Field digField;
	private MineralType digType;
	private float digTimeLeft;

	private int playingSound;

	private void Awake ()
	{
		body = GetComponent<Rigidbody2D> ();
		bodyBox = GetComponent<BoxCollider2D> ();
	}

	#region settings

	/// <summary>
	/// Reads the active digger's drive and fly speeds at their upgrade levels.
	/// </summary>
	public void recountDiggerSettings ()
	{
		PlayerDiggerSettings digger = GC.digger ();
		DiggerData data = digger.getData ();
		driveSpeed = GameData.getFloat (data.level_engine_drive_speed, digger.getLevelFor (GameIds.Ico_Engine_Drive_Speed));
		flySpeed = GameData.getFloat (data.level_engine_fly_speed, digger.getLevelFor (GameIds.Ico_Engine_Fly_Speed));
	}
	#endregion

	#region state for Player

	public void restartMoving ()
	{
		cancelDigging ();
		body.velocity = Vector2.zero;
		setDiggerModelVisibility (true);
		diggerAnimations.updateIsDead (false);
		diggerAnimations.updateBools (false, false);
		diggerAnimations.updateSpeed (0, 0, 0, 0);
	}

	/// <summary>
	/// Off, the body is kinematic and still (it neither falls nor is pushed) and input is ignored.
	/// </summary>
	public void setPlayerPhisicsState (bool isOn)
	{
		isPhysicsOn = isOn;
		body.isKinematic = !isOn;
		if (!isOn) {
			body.velocity = Vector2.zero;
		}
	}

	public void stopMoving ()
	{
		cancelDigging ();
		body.velocity = Vector2.zero;
		playSound (0);
	}

	public DiggerAnimations getDiggerAnimations ()
	{
		return diggerAnimations;
	}

	public void setDiggerModelVisibility (bool isVisible)
	{
		diggerAnimations.gameObject.SetActive (isVisible);
	}

	public Rigidbody2D getRigidbody ()
	{
		return body;
	}

	public int getPlayerFieldX ()
	{
		return (int)(transform.position.x / GC.worldBoxSize.x);
	}

	public int getPlayerFieldY ()
	{
		return (int)(transform.position.y / GC.worldBoxSize.y);
	}

	public void playInAnimator (string trigger)
	{
		diggerAnimations.setTrigger (trigger);
	}

	public bool userIsDigging ()
	{
		return isDigging;
	}

	public bool isUserFlyingOrMoving ()
	{
		return isPlayerFlying () || body.velocity.magnitude > 0.1f;
	}

	public float getPlayerVelX ()
	{
		return body.velocity.x;
	}

	public float getPlayerVelY ()
	{
		return body.velocity.y;
	}

	public void updateIfIsInsideBase (bool isInside)
	{
		isInsideBase = isInside;
	}

	public bool isInBase ()
	{
		return isInsideBase;
	}

	public bool isPlayerFlying ()
	{
		return !groundChecker.getIsDriving ();
	}
	#endregion

	#region moving

	private bool canControl (Player player)
	{
		return isPhysicsOn && player != null && player.isReadyToPlay () && !player.isPlayerDead () && !GC.get ().blockControllAfterHit;
	}

	private void FixedUpdate ()
	{
		Player.playerSpeedY = body.velocity.y;
		Player player = InGameController.getPlayer ();
		if (isDigging || !canControl (player)) {
			return;
		}

		float x = DiggerInputManager.input ().getXAxis ();
		float y = DiggerInputManager.input ().getYAxis ();
		bool isGrounded = groundChecker.getIsDriving ();

		float slow = 1f;
		if (PlayerController.get ().getCurrentMineralCapacity () > PlayerController.get ().getMaxMineralCapacity () ||
			PlayerController.get ().getCurrentActionCapacity () > PlayerController.get ().getMaxActionsCapacity ()) {
			slow = 0.5f;
		}

		if (y > 0) {
			body.velocity = new Vector2 (x * flySpeed * slow, flySpeed * slow);
			PlayerController.get ().burnFuelForEngine (Time.deltaTime);
			playSound (1);
		} else if (isGrounded) {
			body.velocity = new Vector2 (x * driveSpeed * slow, body.velocity.y);
			if (x != 0) {
				PlayerController.get ().burnFuelForEngine (Time.deltaTime);
				playSound (2);
			} else {
				playSound (0);
			}
			if (y < 0 && x == 0) {
				tryDigDown ();
			} else if (x != 0 && y == 0) {
				tryDigSide (x > 0 ? 1 : -1);
			}
		} else {
			body.velocity = new Vector2 (x * flySpeed * slow, body.velocity.y);
			playSound (0);
			// A parachute held in the auras opens by itself in a fast fall.
			if (body.velocity.y < -4 && PlayerController.get ().getAura (GameIds.ActionParachute) > 0) {
				player.useParachute ();
			}
		}

		diggerAnimations.updateSpeed (x, y, body.velocity.x, body.velocity.y);
		diggerAnimations.updateBools (false, !isGrounded);
	}

	/// <summary>
	/// The Player object follows the model, which the body moves; while the digger is driven, the
	/// run keeps its position (saved with it, read on the next start and by the map).
	/// </summary>
	private void LateUpdate ()
	{
		Transform parent = transform.parent;
		Vector3 pos = transform.position;
		parent.position = new Vector3 (pos.x, pos.y, parent.position.z);
		transform.localPosition = Vector3.zero;
		if (isPhysicsOn) {
			PlayerController.world ().diggerPosX = pos.x;
			PlayerController.world ().diggerPosY = pos.y;
		}
	}

	private void Update ()
	{
		if (!isDigging) {
			return;
		}
		digTimeLeft -= Time.deltaTime;
		if (digTimeLeft <= 0) {
			finishDigging ();
		}
	}

	private void playSound (int sound)
	{
		if (sound == playingSound) {
			return;
		}
		playingSound = sound;
		if (sound == 1) {
			FactorySound.factory ().playEngine ();
		} else if (sound == 2) {
			FactorySound.factory ().playDriving ();
		} else if (sound == 3) {
			FactorySound.factory ().playDigging ();
		} else {
			FactorySound.factory ().stopEngine ();
		}
	}
	#endregion

	#region digging

	/// <summary>
	/// Ground, minerals, treasures and hard ground can be dug; rock, stones, hazards, bases and
	/// open cells cannot.
	/// </summary>
	private static bool isDiggable (MineralType type)
	{
		byte t = (byte)type;
		return t <= (byte)MineralType.Mineral_Special_Treasure_6 ||
			type == MineralType.MineralGroundOnly ||
			(type >= MineralType.MineralHardToDestroy_1 && type <= MineralType.MineralHardToDestroy_AlmostDestroyed_2) ||
			(type >= MineralType.MineralGasExplosion && type <= MineralType.MineralWaterExplosion);
	}

	private void tryDigDown ()
	{
		Field below = boxChooser.belowField;
		if (below == null) {
			return;
		}
		// Centred on the column, so it drops into the hole when the dig ends.
		float centreX = (below.getFieldX () + 0.5f) * GC.worldBoxSize.x;
		body.position = new Vector2 (centreX, body.position.y);
		startDigging (below, DigDirection.DigDown);
	}

	private void tryDigSide (int dir)
	{
		int fx = getPlayerFieldX () + dir;
		int fy = getPlayerFieldY ();
		Bounds b = bodyBox.bounds;
		float wall = dir > 0 ? fx * GC.worldBoxSize.x : (fx + 1) * GC.worldBoxSize.x;
		if (Mathf.Abs ((dir > 0 ? b.max.x : b.min.x) - wall) > sideDigReach) {
			return;
		}
		Field side = InGameController.getGameWorld ().getFieldAt (fx, fy);
		if (side == null) {
			return;
		}
		startDigging (side, dir > 0 ? DigDirection.DigRight : DigDirection.DigLeft);
	}

	/// <summary>
	/// The cell is marked as being dug and the digger holds still until the dig time for its depth
	/// has passed.
	/// </summary>
	private void startDigging (Field field, DigDirection direction)
	{
		MineralType type = GameWorldHelper.getWorld (field.getFieldX (), field.getFieldY ());
		if (!isDiggable (type)) {
			return;
		}
		isDigging = true;
		digField = field;
		digType = type;
		float digTime = PlayerController.get ().getCountedDigTime (field.getFieldY (), false);
		digTimeLeft = digTime;

		body.velocity = Vector2.zero;
		body.isKinematic = true;

		GameWorldHelper.updateWorld (MineralType.MineralDigging, field.getFieldX (), field.getFieldY ());
		field.digField (direction, 1f / digTime);
		InGameController.getPlayer ().startDiggingFieldParticles (direction);
		if (direction == DigDirection.DigDown) {
			diggerAnimations.playDigDown ();
		} else {
			diggerAnimations.playDigHorizontal ();
		}
		playSound (3);
	}

	private void cancelDigging ()
	{
		if (!isDigging) {
			return;
		}
		isDigging = false;
		GameWorldHelper.updateWorld (digType, digField.getFieldX (), digField.getFieldY ());
		endDigging ();
	}

	private void endDigging ()
	{
		body.isKinematic = !isPhysicsOn;
		InGameController.getPlayer ().stopDiggingFieldParticles ();
		diggerAnimations.updateBools (false, false);
		playSound (0);
	}

	/// <summary>
	/// Hard ground only breaks (the first dig leaves it almost destroyed); anything else is emptied
	/// and what it held is collected.
	/// </summary>
	private void finishDigging ()
	{
		isDigging = false;
		int fx = digField.getFieldX ();
		int fy = digField.getFieldY ();
		digField.stopDiggingField ();
		if (digType == MineralType.MineralHardToDestroy_1) {
			GameWorldHelper.updateWorld (MineralType.MineralHardToDestroy_AlmostDestroyed_1, fx, fy);
		} else if (digType == MineralType.MineralHardToDestroy_2) {
			GameWorldHelper.updateWorld (MineralType.MineralHardToDestroy_AlmostDestroyed_2, fx, fy);
		} else {
			collectFrom (digType);
		}

		SaveWorld world = PlayerController.world ();
		PlayerController.get ().burnFuelForDigging ();
		DailyTaskUtils.updateTaskDigFields ();
		GoalUtils.updateDiggingFieldCountGoal (world, GameIds.Goal_Dig_Fields - GameIds.Goal_Dig_Deep, 1);
		GoalUtils.updateDiggingDeepGoal (world, 0, fy);
		endDigging ();
	}

	/// <summary>
	/// Minerals and treasures go into the backpack; diamonds, pills and wood are credited; a puzzle
	/// piece unlocks a locked part of an animal. Each find counts for stats, achievements, daily
	/// tasks and goals, and pops up on the console.
	/// </summary>
	private void collectFrom (MineralType type)
	{
		byte t = (byte)type;
		SaveWorld world = PlayerController.world ();
		if (t < (byte)MineralType.MineralChest) {
			PlayerController.get ().addMineralToBackpack (type);
			GC.updateStatsFor (type);
			GC.game ().updateMineralsNumber ();
			AchievementsUtils.unlockAchievement (world.world, type);
			DailyTaskUtils.updateTaskFindMinerals ();
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Find_Minerals - GameIds.Goal_Dig_Deep, 1);
			ConsoleUtils.onPlayMineralFoundAnim (t);
			FactorySound.factory ().playTakeMineral ();
		} else if (t < (byte)MineralType.MineralChestEnd) {
			PlayerController.get ().addMineralToBackpack (type);
			GC.updateStatsFor (type);
			GC.game ().updateTreasureNumber ();
			AchievementsUtils.unlockAchievement (world.world, type);
			DailyTaskUtils.updateTaskFindTreasures ();
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Find_Treasures - GameIds.Goal_Dig_Deep, 1);
			ConsoleUtils.onPlayTreasureFoundAnim (type);
			FactorySound.factory ().playFoundNewItem ();
		} else if (type == MineralType.Mineral_Special_Treasure_1) {
			GUtils.changeValueFor (GameIds.Ico_Diamonds, 1);
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Diamonds - GameIds.Goal_Dig_Deep, 1);
			ConsoleUtils.onPlaySpecialFoundAnim (t);
		} else if (type == MineralType.Mineral_Special_Treasure_2) {
			GUtils.changeValueFor (GameIds.Ico_Pills, 1);
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Pills - GameIds.Goal_Dig_Deep, 1);
			ConsoleUtils.onPlaySpecialFoundAnim (t);
		} else if (type == MineralType.Mineral_Special_Treasure_3) {
			GUtils.changeValueFor (GameIds.Ico_Wood, 1);
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Wood - GameIds.Goal_Dig_Deep, 1);
			ConsoleUtils.onPlaySpecialFoundAnim (t);
		} else if (type == MineralType.Mineral_Special_Treasure_6) {
			unlockRandomPuzzlePart ();
			GoalUtils.updateGoalWorldValueFor (world, GameIds.Goal_Find_Puzzle - GameIds.Goal_Dig_Deep, 1);
			FactorySound.factory ().playFoundNewItem ();
		}
	}

	private void unlockRandomPuzzlePart ()
	{
		int[] animals = GC.game ().getAnimalsIdsForRandomizing ();
		if (animals.Length == 0) {
			return;
		}
		PuzzleAnimalType animal = (PuzzleAnimalType)(byte)animals [Random.Range (0, animals.Length)];
		int[] parts = GC.game ().getLockedPuzzleForRandomizing (animal);
		GC.game ().unlockPuzzleAnimalPart (parts [Random.Range (0, parts.Length)], animal);
	}
	#endregion
}
