/*
 * Owns the live digger for one play session. It spawns the digger prefab as a child, holds play
 * back with a start wait, turns hazard hits into life loss and runs the death-and-respawn flow.
 * The hit methods pass raw damage through armor and then a shield aura of the same type before
 * PlayerController.playerLostLifes. A lethal hit only records which death trigger to use; the
 * death itself starts from checkPlayerLifes once activeLife reaches zero. Most methods work
 * through the DiggerMove cached from the spawned model, so createPlayerAs has to have run first.
 * Timed steps are scheduled as delayed delegates in milliseconds.
 */
using UnityEngine;
public class Player : MonoBehaviour {

	/// <summary>
	/// Static and read by PlayerCheckCollision, which multiplies fall damage by its negated value.
	/// </summary>
	public static float playerSpeedY;
	/// <summary>
	/// True while the player is being placed or teleported in. Only the second delayed stage of
	/// startPlayerWithParticle clears it, and while it is set isReadyToPlay is false and
	/// checkIfPlayerMayDoAction refuses.
	/// </summary>
	protected bool waitForStart = true;
	/// <summary>
	/// Set at the start of the death routine and cleared by initializePlayer. While set, it blocks
	/// damage, parachute use and actions.
	/// </summary>
	private bool isDead;
	public bool isImmortal;
	/// <summary>
	/// True from the start of destroyPlayerIfWeShould until the 1.5 s step destroys the model, so
	/// the death routine cannot start twice.
	/// </summary>
	public bool isDyingAnimation;
	public static GameIds lastUsedAction = GameIds.ActionNone;
	public int playerID;
	public Animator globalAnimator;
	
	public RapidMultipleStartStopParticleScript particleGlobalEmitter;
	public RapidStartStopParticleScript bossStartStopParticles;
	
	protected DiggerMove playerMove;
	
	/// <summary>
	/// Death trigger chosen by the last lethal hit. The death routine plays it as its animation, so
	/// the hit that drops life to zero decides how the digger dies.
	/// </summary>
	private string destroyPlayerType = PlayerTriggerTypes.Death;
	/// <summary>
	/// Life added on each regenerateUserLifeIfCan call; zero turns regeneration off.
	/// </summary>
	private float regenerationLife;

	private GameObject playerModel;

	/// <summary>
	/// Set through setAsImmortal and checked together with the public isImmortal; either one blocks
	/// damage and death.
	/// </summary>
	private bool isPlayerImmortal;

	#region setup player and initializing
	
	public virtual void createPlayerAs (int playerIDNew, int diggerID) {
		try {
			// Removes any earlier model so only one digger child exists under this object.
			if (playerModel != null) {
				Destroy(playerModel);
			}
			
			TORVORO.i("createPlayerAs - with ID: " + diggerID);
			
			//Render player from Resources!
			playerModel = Instantiate(Resources.Load("Players/digger_" + diggerID, typeof(GameObject))) as GameObject; //initialize it for the first time
			playerModel.transform.SetParent (transform);
			playerModel.transform.localPosition = Vector3.zero;
			playerModel.transform.localScale = new Vector3( (float)0.95,(float)0.95,1);
			playerModel.SetActive (true);
			
			// A new model is not playable until startPlayerWithParticle finishes.
			waitForStart = true;
			
			playerMove = playerModel.GetComponent<DiggerMove>();
			
			this.playerID = playerIDNew;
		
			//We need to notify the player that it is created.
			this.stopDiggingFieldParticles();
			particleGlobalEmitter.stopParticles();
			
		} catch (System.Exception exc) {
			TORVORO.exc(exc, "Exception while creating player - createPlayerAs");
			TORVORO.e("createPlayerAs - Player doesn't exist! - " + diggerID);
		}
	}
	
	public virtual void initializePlayer () {
		//stop all particles
		particleGlobalEmitter.stopParticles();
		
		//Start player moving animaiton for mode with out drill.
		playerMove.restartMoving();

		//let's wait thay wait for an start.
		this.waitForStart = true;
		
		this.isDead = false;
		this.isDyingAnimation = false;

		// Physics stays off here; the second delayed stage of startPlayerWithParticle turns it on.
		playerMove.setPlayerPhisicsState (false);
		
		//Update data
		PlayerController.get().callUpdateDiggerLevelGoal();
		PlayerController.get().updateDiggerSettings();
		
		this.regenerationLife = 0;
		
		int diggerID = PlayerController.world().diggerSettingsId;
		PlayerDiggerSettings digger = GC.game().getActiveDigger ();
		
		// Without an active digger, regenerationLife stays at the zero set above, so regeneration
		// is off.
		if (digger == null) {
			return;
		}
		// The regeneration upgrade level indexes the digger's level_regeneration table; for
		// example, level 2 reads the third entry.
		int regenerationLevel = digger.getLevelFor(GameIds.Ico_Regeneration);
		regenerationLife = GC.diggerData(diggerID).level_regeneration[regenerationLevel];
	}
	
	public virtual void startPlayerWithParticle (PlayerParticleTypes particleID) {
		TORVORO.d("Waiting for start player");
		
		this.waitForStart = true;
		
		//Start walking animation
		playerMove.restartMoving();
		
		this.playParticleFromEmitterWithId(particleID);
		// First stage, after 100 ms: shows the meshes, keeps physics off and plays the teleport
		// animation and sound. The this == null test uses Unity's destroyed-object equality, so
		// the step is skipped if the Player was destroyed meanwhile.
		TORVOROSyncThread.onPostStart (100, delegate() {
			if (this == null) {
				return;
			}
			
			this.updatePlayerVisibility (true);

			playerMove.setPlayerPhisicsState (false);

			//Start player
			TORVORO.i("Start player");
			PlayerController.get().callUpdateDiggerLevelGoal();
			playTeleportAnimation();
			FactorySound.factory().playEnterTeleport();
			// Second stage, 500 ms later: enables physics and clears waitForStart, so the player
			// becomes controllable about 600 ms after the call.
			TORVOROSyncThread.onPostStart(500, delegate() {
				playerMove.setPlayerPhisicsState (true);
				this.waitForStart = false;
			});
		});
	}
	
	public virtual void restartPlayer (SaveWorld worldSave, Vector2 playerNewPosition) {
		TORVORO.i("Restart player for position " + playerNewPosition);

		// Stops any boss bomb particles still running from before the restart.
		this.stopBossBomb();

		//In case he is selecting he should be not visible...
		this.waitForStart = true;
		
		playerMove.setPlayerPhisicsState (false);
		
		//Hide player until all fields will be rendered
		
		this.gameObject.SetActive (true);
		
		// The object is active but its meshes are hidden and physics is off. They come back
		// through waitForMapUpdate(false) or startPlayerWithParticle.
		this.updatePlayerVisibility (false);
		
		//To initialize values
		PlayerController.get().updateDiggerSettings();
		
		PlayerController.get().callUpdateDiggerLevelGoal();
		
		// The caller's position is used only without a save; with a save, the saved digger
		// position wins and playerNewPosition is ignored.
		if (worldSave == null) {
			GameSC.get().forceRepositionWorldForPlayerToPos (playerNewPosition.x,playerNewPosition.y);
		} else {
			GameSC.get().forceRepositionWorldForPlayerToPos (worldSave.diggerPosX,worldSave.diggerPosY);
		}
	}
	#endregion
	
	#region detect collisions and boom
	
	public void checkPlayerLifes () {
		// Returns while life is above zero or no world is loaded. destroyPlayerIfWeShould repeats
		// the same guards, so repeated calls never restart a death already in progress.
		if (PlayerController.world() == null || PlayerController.world ().activeLife > 0) {
			return;
		}
		
		if (isPlayerImmortal || isImmortal || isDead || this.isDyingAnimation) {
			return;
		}
		
		TORVORO.d ("checkPlayerLifes - destroy player...");
		this.destroyPlayerIfWeShould ();
	}
	
	private void setDestroyPlayerType (string typeToDestroy) {
		destroyPlayerType = typeToDestroy;
	}
	
	/// <summary>
	/// Destroies the player if we should. It does death animation, plays death sound. Also, it will call restore function
	/// from playercontroller. With this, you will see death popup and after pressing button player will be respawned in base
	/// or paied for repawn in current place.
	/// </summary>
	private void destroyPlayerIfWeShould () {
		if (isPlayerImmortal || isImmortal || isDead || this.isDyingAnimation) {
			return;
		}
		
		if (PlayerController.world().activeLife > 0) {
			return;
		}
		DiggerInputManager.input().reset();
		// The flags are set before anything else, so any further call during the death returns at
		// the first guard.
		this.isDyingAnimation = true;
		
		UIController.getUI().hideAllUI ();
		
		ConsoleUtils.clearAll ();
		
		this.isDead = true;
		
		//Update log about mined items.
		PlayerController.get ().save (true);
		
		stopDiggingFieldParticles();
		
		//Stop moving.
		playerMove.stopMoving ();
		
		playerMove.getDiggerAnimations ().updateIsDead (true);
		playerMove.setDiggerModelVisibility(true);
		
		playerMove.setPlayerPhisicsState (false);
		// A dynamic body with gravityScale 10 makes the dead digger drop fast during the death
		// animation. The 1.5 s step restores kinematic mode and gravity 1.
		playerMove.getRigidbody().isKinematic = false;
		playerMove.getRigidbody().gravityScale = 10;
		
		Time.timeScale = 1;
		
		//### PERFORM DEATH ROUTINE
		TORVOROThread.onPostStart(this, 10, delegate() { //Next frame
			playAnimationWithTrigger (destroyPlayerType);
			// Only explosion, fall-hit and stone deaths get the death sound and destroy particles;
			// other death types only play their trigger.
			if (destroyPlayerType == PlayerTriggerTypes.DeathExplosion || 
				destroyPlayerType ==  PlayerTriggerTypes.DeathFallHit || 
				destroyPlayerType ==  PlayerTriggerTypes.DeathStone) {
				FactorySound.factory().playDiggerDeath();
				playParticleFromEmitterWithId (PlayerParticleTypes.DestroyPlayer);
			}
		});
		
		// Captured now, so the respawn dialog restores cage mode from the state at death, not from
		// the state when the button is pressed.
		bool isPlayerInBossMode = BossCageController.isBossMode ();
		//Wait 1.5s.
		TORVOROThread.onPostStart(GC.get (), 1500, delegate() {
			// This step is scheduled on GC rather than on this Player, so it checks whether the
			// Player itself has been destroyed.
			if (this == null) {
				return ;
			}
			//Stop moving.
			playerMove.getRigidbody().isKinematic = true;
			playerMove.setDiggerModelVisibility(false);
			playerMove.getRigidbody().gravityScale = 1;
			
			// The death cell is read before the model, which carries the DiggerMove, is destroyed.
			int pX = playerMove.getPlayerFieldX();
			int pY = playerMove.getPlayerFieldY();
			
			//Destroy player
			Object.DestroyImmediate (playerMove.gameObject);
			
			// isDead stays true until initializePlayer runs, so damage and actions stay blocked
			// while the dialog is open.
			this.isDyingAnimation = false;
			
			//UPDATE UI
			UIController.getUI().hideAllUI();
			Time.timeScale = 1;
			UIController.getUI().openRespawn().setDelegate ( delegate( int dialogId, TORVORODialogButtonType dialog ) {
				if (isPlayerInBossMode) {
					BossCageController.get().setAsInCageMode ();
				}
				// OK pays for a respawn at the death cell. Any other button sends the player to
				// the nearest base and prints the loss messages.
				if (dialog == TORVORODialogButtonType.DialogButton_Ok) {
					this.buyRespawn (pX, pY);
					UIController.getUI ().resumeGame ();
				} else {
					this.goToNearBase (pX, pY);
					UIController.getUI ().resumeGame ();
					ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_lost_all_shield"), Color.red);
					ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_lost_all_minerals"), Color.red);
					ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_lost_all_items"), Color.red);
				}
			});
		});
	}
	
	/// <summary>
	/// Buys the respawn.
	/// </summary>
	private void buyRespawn (int pX, int pY) {
		// If the neighbouring cell at pY - 1 is not empty, the death cell becomes a MineralDeath
		// block.
		if (!GameWorldHelper.isEmptyInWorld (pX, (pY - 1))) {
			GameWorldHelper.updateWorld (MineralType.MineralDeath, pX, pY);
		}
		// Field indices become world coordinates by multiplying by the box size, with X offset by
		// 0.5. In boss mode the cage restart cell is used and its Y is negated. Example: pX 4 with
		// a box width of 2 gives diggerPosX 8.5.
		if (BossCageController.isBossMode ()) {
			PlayerController.world ().diggerPosX = ( PlayerController.boss().diggerRestartX * GC.worldBoxSize.x ) + 0.5f;
			PlayerController.world ().diggerPosY = - ( PlayerController.boss().diggerRestartY * GC.worldBoxSize.y );
		} else {
			PlayerController.world ().diggerPosX = ( pX * GC.worldBoxSize.x ) + 0.5f;
			PlayerController.world ().diggerPosY = ( pY * GC.worldBoxSize.y );
		}
		// Passes false to both restart calls where goToNearBase passes true.
		InGameController.get().restartPlayerAfterDeath (PlayerController.world (), false);
		PlayerController.get ().restartLifeAndFuelAfterDeath (false);
		
		PlayerController.get ().save (true);
	}
	
	/// <summary>
	/// Lets the go to base.
	/// </summary>
	private void goToNearBase (int pX, int pY) {
		if (!GameWorldHelper.isEmptyInWorld (pX, (pY - 1))) {
			GameWorldHelper.updateWorld (MineralType.MineralDeath, pX, pY);
		}
		
		// The nearest base is measured from this object's transform, not from the death cell.
		Vector3 basePosition = InGameController.getGameWorld().baseContrl.getNearestBase (this.transform.position);
		PlayerController.world ().diggerPosX = basePosition.x;
		PlayerController.world ().diggerPosY = basePosition.y;
		InGameController.get().restartPlayerAfterDeath (PlayerController.world (), true);
		PlayerController.get ().restartLifeAndFuelAfterDeath (true);

		PlayerController.get ().save (true);
	}
	
	private void runHitAnim () {
		playerMove.playInAnimator(PlayerTriggerTypes.Hit);
	}
	
	
	private void runShieldAnim () {
		playerMove.playInAnimator(PlayerTriggerTypes.HitShield);
	}
	
	public void useParachute () {
		// Only acts when the digger falls at 4 or more units per second downward; slower falls
		// keep the parachute.
		if (playerMove.getRigidbody().velocity.y > -4) {
			return;
		}
		if (isDead) {
			return;
		}
		
		//Parachute hides the fall..
		ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_used_parachute"), Color.green);
		
		//Destroy parachute!
		PlayerController.get().setAura(GameIds.ActionParachute, 0);
		
		// Replaces the velocity with a slow 1 unit per second downward, which also removes any
		// sideways motion.
		playerMove.getRigidbody().velocity = new Vector2 (0,-1);
		playParachuteAnimation ();
	}
	
	public void hitToBossField (GameObject bossObj) {
		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		// A falling stone that hits the player is removed on contact.
		BossFallingStone stone = bossObj.GetComponent<BossFallingStone>();
		if (stone != null) {
			stone.destroyStone ();
		}
		
		float damage = BossCageController.getBossController().getAttack3Damage();
		damage = PlayerController.get().getFallArmorDamage (damage);
		damage = absorbeDamageWithShield(GameIds.ActionArmorHit, damage);
		
		
		// A lethal hit only records the death type; a survived hit pushes the digger down with an
		// impulse of 9.
		if (PlayerController.get().playerLostLifes(damage)) {
			setDestroyPlayerType(PlayerTriggerTypes.Death);
		} else {
			playerMove.getRigidbody().AddForce (new Vector2 (0, -9), ForceMode2D.Impulse);
		}
	}
	
	public void hitToBoss (GameObject bossObj) {
		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		BossController boss = bossObj.GetComponent<BossController>();

		float damage = boss.getAttack2Damage ();
		damage = PlayerController.get().getFallArmorDamage (damage);
		damage = absorbeDamageWithShield(GameIds.ActionArmorHit, damage);
		if (PlayerController.get().playerLostLifes (damage)) {
			setDestroyPlayerType(PlayerTriggerTypes.DeathExplosion);
		}
	}
	
	public void hitToBossAttackPlace (GameObject bossObj) {
		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		// The collider sits on a child of the boss, so the BossController is read from its parent.
		BossController boss = bossObj.transform.parent.gameObject.GetComponent<BossController>();
		
		float damage = boss.getAttack1Damage ();
		damage = PlayerController.get().getFallArmorDamage (damage);
		damage = absorbeDamageWithShield(GameIds.ActionArmorHit, damage);
		if (PlayerController.get().playerLostLifes (damage)) {
			setDestroyPlayerType(PlayerTriggerTypes.DeathExplosion);
		}
	}
	
	public void hitToStone (GameObject stoneObj) {
		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		// Passes 999999 straight to playerLostLifes with no armor or shield step, so only the
		// immortality and death guards prevent a stone death.
		if (PlayerController.get().playerLostLifes (999999f)) {
			setDestroyPlayerType(PlayerTriggerTypes.DeathStone);
		}
	}
	
	/// <summary>
	/// Shared by the hazard hits. names selects a min/max pair in GC.Data, absorbType picks both
	/// the armor reduction and the shield aura to drain, and deathType is recorded if the hit is
	/// lethal.
	/// </summary>
	private void _hitToSpecial (string names, GameIds absorbType, string deathType) {
		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		float min = GC.Data.getIArrayValue (names, 0, 50);
		float max = GC.Data.getIArrayValue (names, 1, 500);
		
		// Damage is a float drawn uniformly between the two configured values.
		float damage = Random.Range (min, max);
		//armor is 0 - 90%
		switch (absorbType) {
		case GameIds.ActionArmorWater:
			damage = PlayerController.get().getWaterArmorDamage (damage);
			break;
		case GameIds.ActionArmorLawa:
			damage = PlayerController.get().getLawaArmorDamage (damage);
			break;
		case GameIds.ActionArmorGas:
			damage = PlayerController.get().getGasArmorDamage (damage);
			break;
		case GameIds.ActionArmorExplosion:
			damage = PlayerController.get().getExplosionArmorDamage (damage);
			break;
		}
		damage = absorbeDamageWithShield(absorbType, damage);

		if (PlayerController.get().playerLostLifes (damage)) {
			setDestroyPlayerType(deathType);
		}
	}
	
	public void hitToWater () {
		_hitToSpecial ("damageFromWaterMinMax", GameIds.ActionArmorWater, PlayerTriggerTypes.DeathWater);
	}
	
	public void hitToLawa () {
		_hitToSpecial ("damageFromLawaMinMax", GameIds.ActionArmorLawa, PlayerTriggerTypes.DeathLawa);
	}
	
	public void hitToGas () {
		_hitToSpecial ("damageFromGasMinMax", GameIds.ActionArmorGas, PlayerTriggerTypes.DeathGas);
	}
	
	public void hitToExplosion () {
		_hitToSpecial ("damageFromExplosionMinMax", GameIds.ActionArmorExplosion, PlayerTriggerTypes.DeathExplosion);
	}
	
	public void hitToElectricity () {
		_hitToSpecial ("damageFromElectricityMinMax", GameIds.ActionArmorHit, PlayerTriggerTypes.DeathElectricity);
	}
	
	public void hitToGround (float damage) {
		// Raw fall damage is cut to 70%, and the impact sound plays before the guard, even for an
		// immortal or dead player.
		damage = damage * 0.7f;
		FactorySound.factory().playFallHit();

		if (isPlayerImmortal || isImmortal || isDead) {
			return;
		}
		
		damage = PlayerController.get().getFallArmorDamage (damage);
		damage = absorbeDamageWithShield(GameIds.ActionArmorHit, damage);
		
		// Truncated after armor and shield, so 12.9 becomes 12.
		damage = (int)damage;
		
		//do damage and destroy player if we should...
		if (PlayerController.get().playerLostLifes(damage)) {
			setDestroyPlayerType(PlayerTriggerTypes.DeathFallHit);
		}
	}
	
	/// <summary>
	/// Returns the damage that gets past the shield. Damage at or above the shield removes the
	/// shield entirely, and what is left of the damage goes through.
	/// </summary>
	private float absorbeDamageWithShield (GameIds shieldType, float damageIn) {
		// Life before this hit. Comparing it with the remaining damage means the shield or hit
		// animation plays only when the hit is not lethal.
		float worldLife = PlayerController.world().activeLife;
		
		float shield = PlayerController.get().getAura (shieldType);
		
		//if we have aura - let's reduce damage
		if (shield > 0){
			FactorySound.factory().playAbsorbShield();
			if (damageIn >= shield) {
				// Example: shield 30 against damage 50 clears the shield and returns 20.
				ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_absorbed_damage") + " " + (int) shield, Color.white);
				damageIn -= shield;
				PlayerController.get().setAura(shieldType, 0);
			} else {
				// Example: a shield of 30 against 12.5 damage leaves 17.5, which the int cast
				// stores as 17, and the method returns 0. A remainder below 1 is stored as 0.
				shield -= damageIn;

				ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_absorbed_damage") + " " + (int)damageIn, Color.white);
				
				damageIn = 0;
				
				if (shield < 1) {
					shield = 0;
				}
				
				PlayerController.get().setAura(shieldType, (int)shield);
			}
			
			//Play shield animation if we did not damaged..
			if (worldLife > damageIn) {
				this.runShieldAnim();
			}
			
			return damageIn;
		}
		
		//Play hit animation
		if (worldLife > damageIn) {
			this.runHitAnim();
		}
		
		return damageIn;
	}
	#endregion
	
	#region other functions...
	
	public bool isPlayerDead () {
		return isDead;
	}
	
	public bool isReadyToPlay () {
		return !waitForStart;
	}

	public void setAsImmortal (bool isImmortal) {
		isPlayerImmortal = isImmortal;
	}
	
	public bool checkIfPlayerMayDoAction () {
		if (isDead) {
			return false;
		}
		if (waitForStart) {
			return false;
		}
		if (playerMove.userIsDigging ()) {
			return false;
		}
		if (playerMove.isUserFlyingOrMoving ()) {
			return false;
		}
		return true;
	}
	
	public float getPlayerPosY () {
		return transform.position.y;
	}
	
	public float getPlayerPosX () {
		return transform.position.x;
	}
	
	public float getPlayerVelY () {
		// All four velocity and field getters return -1 while no model exists.
		if (playerMove == null) {
			return -1;
		}
		return playerMove.getPlayerVelY();
	}
	
	public float getPlayerVelX () {
		if (playerMove == null) {
			return -1;
		}
		return playerMove.getPlayerVelX();
	}
	
	public int getPlayerFieldX () {
		if (playerMove == null) {
			return -1;
		}
		return playerMove.getPlayerFieldX();
	}
	
	public int getPlayerFieldY () {
		if (playerMove == null) {
			return -1;
		}
		return playerMove.getPlayerFieldY();
	}
	
	public StartStopParticleScript diggingParticles;
	
	public void startDiggingFieldParticles (DigDirection dir) {
		if (diggingParticles == null) {
			return;
		}
		// Down is 0 degrees, right 90 and left -90 around Z; any other direction keeps the
		// previous rotation.
		if (dir == DigDirection.DigDown) {
			this.diggingParticles.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}  else if (dir == DigDirection.DigRight) {
			this.diggingParticles.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
		} else if (dir == DigDirection.DigLeft) {
			this.diggingParticles.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
		}
		diggingParticles.playParticles(null);
	}
	
	public void stopDiggingFieldParticles () {
		if (diggingParticles == null) {
			return;
		}
		diggingParticles.stopParticles();
	}
	
	public void updateIfIsInsideBase (bool isInside) {
		if (playerMove != null) {
			playerMove.updateIfIsInsideBase (isInside);
		}
	}
	
	public void waitForMapUpdate (bool needToWait) {
		// True hides the meshes and stops physics while the map updates; false restores both but
		// leaves waitForStart unchanged.
		this.updatePlayerVisibility (!needToWait);		
		playerMove.setPlayerPhisicsState(!needToWait);
	}
	
	public DiggerMove getPlayerMove () {
		return playerMove;
	}

	public Rigidbody2D getRigidbody () {
		if (playerMove != null) {
			return playerMove.getRigidbody();
		} else {
			return null;
		}
	}
	
	private void updatePlayerVisibility (bool isVisible) {
		
		// Only MeshRenderers are switched. GetComponentsInChildren without includeInactive skips
		// inactive children, so their renderers keep their state.
		MeshRenderer[] myMeshies = this.gameObject.GetComponentsInChildren<MeshRenderer>();
		for (var i = 0; i < myMeshies.Length; i++) {
			myMeshies[i].enabled = isVisible;
		}

	}
	
	public void playTeleportAnimation () {
		playerMove.playInAnimator(PlayerTriggerTypes.Teleport);
	}
	
	public void playParachuteAnimation () {
		// The global animator may be disabled, so it is enabled before the trigger is set.
		if (!globalAnimator.isActiveAndEnabled) {
			globalAnimator.enabled = true;
		}
		globalAnimator.SetTrigger(PlayerTriggerTypes.Parachute);
	}
	
	private void playParticleFromEmitterWithId (PlayerParticleTypes id, OnEndParticleSystemDelegate endDelegate = null) {
		if (id == PlayerParticleTypes.None) {
			return;
		}
		particleGlobalEmitter.gameObject.SetActive (true);
		particleGlobalEmitter.playParticles((int)id, endDelegate);
	}
	
	public void playAnimationWithTrigger (string trigger) {
		if (trigger == PlayerTriggerTypes.None) {
			return;
		}
		//Teleport is user for particle only
		if (trigger ==  PlayerTriggerTypes.Teleport) {
			this.playAnimationWithTriggerForAnimator (trigger, globalAnimator);
		} else { // Hit Shield
			playerMove.playInAnimator(trigger);
		}
	}
	
	private void playAnimationWithTriggerForAnimator (string trigger, Animator currentAnimator) {
		if (!currentAnimator.isInitialized) {
			TORVORO.e("Can't play because currentAnimator is not initialized! playAnimationWithTrigger: " + trigger);
			return;
		}
		if (!currentAnimator.isActiveAndEnabled) {
			currentAnimator.enabled = true;
		}
		currentAnimator.SetTrigger(trigger);
	}
	
	public void playAnimationWithName (string animationName) {
		
		if (animationName == null || animationName.Length == 0) {
			return;
		}
		
		if (!globalAnimator.isInitialized) {
			TORVORO.e("Can't play because globalAnimator is not initialized! playAnimationWithName: " + animationName);
			return;
		}
		
		if (!globalAnimator.isActiveAndEnabled) {
			globalAnimator.enabled = true;
		}
		
		// Plays the state on layer 0 at normalized time 1, which jumps to the end of the state
		// instead of starting it.
		globalAnimator.Play (animationName, 0, 1);
	}
	#endregion

	/// <summary>
	/// Warnings are checked in priority order: mineral overload, then action overload, then empty
	/// fuel. Only the first match fires, and nothing runs while the tutorial blocks camera
	/// movement.
	/// </summary>
	public void playSpecialConsoleStuff () {
		if (!TutorialController.get().allowMoveCamera) {
			return;
		}
		if (PlayerController.get().getCurrentMineralCapacity () > PlayerController.get().getMaxMineralCapacity ()) {
			FactorySound.factory().playLowFuel();
			ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_too_much_minerals_slow_move"), Color.red);
		} else if (PlayerController.get().getCurrentActionCapacity () > PlayerController.get().getMaxActionsCapacity ()) {
			FactorySound.factory().playLowFuel();
			ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_too_much_actions_slow_move"), Color.red);
		} else if (PlayerController.world().activeFuel <= 0) {
			if (playerMove.isInBase ()) {
				return;
			}
			FactorySound.factory().playLowFuel();
			ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_no_fuel"), Color.red);
			
			// Running dry outside a base costs 10% of max life per call, for example 20 at a max
			// of 200. The result of playerLostLifes is ignored, so no death type is recorded for
			// this damage.
			float fuelLostDamage = PlayerController.get().getMaxLife () * 0.1f;
			
			PlayerController.get().playerLostLifes (fuelLostDamage);
			
			return;
		}
	}
	
	public void regenerateUserLifeIfCan () {
		if (!TutorialController.get().allowMoveCamera) {
			return;
		}
		if (PlayerController.world().activeFuel <= 0) {
			return;
		}
		if (regenerationLife <= 0) {
			return;
		}
		
		// Life counts as full when its whole part equals the max's whole part; for example, 100.7
		// against a max of 100 adds nothing.
		if ((int)PlayerController.world().activeLife == (int)PlayerController.get().getMaxLife ()) {
			return;
		}
		PlayerController.world ().activeLife += regenerationLife;

		// Clamps any overshoot: 95 + 8 = 103 becomes 100 at a max of 100.
		if (PlayerController.world().activeLife > PlayerController.get().getMaxLife ()) {
			PlayerController.world ().activeLife = PlayerController.get().getMaxLife ();
		}
		
		// The {0:.0} format prints one decimal with no leading zero below 1, so 8 prints as 8.0
		// and 0.5 as .5.
		ConsoleUtils.onPlayText (TORVOROLoc.Get ("console_regeneration_life") + ": " + string.Format("{0:.0}", regenerationLife), Color.green);
	}
	
	public bool isPlayerFlying () {
		return this.playerMove.isPlayerFlying ();
	}
	
	public void playBossBombs () {
		FactorySound.factory().playBombDynamiteExplosion();
		bossStartStopParticles.gameObject.SetActive(true);
		// When the particles finish, their callback stops and hides them; restartPlayer also does
		// this early.
		bossStartStopParticles.playParticles(delegate () {
			this.stopBossBomb ();
		});
	}
	
	private void stopBossBomb () {
		bossStartStopParticles.stopParticles();
		bossStartStopParticles.gameObject.SetActive(false);
	}
}
