using UnityEngine;

/// <summary>
/// The boss of the cage (root of Bosses/boss_world_{world}, its solid collider tagged "boss"). Once
/// started it walks to the player and attacks: a stamp on its attack place (Attack1, a child
/// trigger tagged "boss_attack_place"), a run at the player (Attack2, by body contact) or a jump
/// that drops the cage's falling stones on the player (Attack3). The player's blasts lower its
/// life; at 0 it dies and the world's boss data remembers the kill.
/// </summary>
public class BossController : MonoBehaviour
{
	/// <summary>
	/// Three hits of a level-0 explosive (actions_boss_hit 10): a digger first carries 4 items, and
	/// the boss heals whenever the digger leaves the cage.
	/// </summary>
	public float maxLife = 30f;
	public float attack1Damage = 30f;
	public float attack2Damage = 20f;
	public float attack3Damage = 15f;
	public float moveSpeed = 2f;
	public float runSpeed = 6f;
	/// <summary>
	/// Within this distance from the player the boss stamps instead of running or jumping.
	/// </summary>
	public float stampDistance = 3f;
	/// <summary>
	/// Half the boss's size, for the blasts that touch it.
	/// </summary>
	public float bossHalfSize = 1f;
	public float blastSeconds = 0.3f;
	public GameObject attackPlace;
	public Animator bossAnimator;

	private BossCageController parentController;
	private BossState state = BossState.BossUnknown;
	private float life;
	private float stateTimeLeft;
	private int runDirection;
	private float lastBlastTime = -1f;
	private float minX;
	private float maxX;

	public void setParentController (BossCageController controller)
	{
		parentController = controller;
	}

	#region life

	/// <summary>
	/// Back at startPos with full life, waiting, its stones put away.
	/// </summary>
	public void restartBoss (Transform startPos)
	{
		transform.position = startPos.position;
		life = maxLife;
		setState (BossState.BossIdle, 0);
		FactorySound.factory ().stopMamutRun ();
		parentController.restartFallingFields ();
		updateLifeBar ();

		// It walks inside the cage: columns cage.x .. cage.x + size.x.
		Vector2 cage = WorldRandomizerUtils.getBossCagePosition ();
		Vector2 size = WorldRandomizerUtils.getBossCageSize ();
		float left = GameWorld.getRecountedFieldPos ((int)cage.x, (int)cage.y).x;
		minX = left + 1f;
		maxX = left + (size.x + 1f) * GC.worldBoxSize.x - 1f;
	}

	/// <summary>
	/// Starts the fight, unless the boss of this world was already killed.
	/// </summary>
	public void startBoss ()
	{
		if (PlayerController.world ().getBossData ().wasBossKilled) {
			setState (BossState.BossDead, 0);
			return;
		}
		setState (BossState.BossMoving, 2f);
		updateLifeBar ();
	}

	/// <summary>
	/// A blast cell whose top-left corner is at cellPos: if it touches the boss, the boss takes the
	/// damage of the item last used (actions_boss_hit at its level). One explosion makes several
	/// cells, so blasts within blastSeconds of a hit count as that one.
	/// </summary>
	public void hitByBlastAt (Vector3 cellPos)
	{
		float half = GC.worldBoxSize.x / 2f;
		Vector3 pos = transform.position;
		if (Time.time - lastBlastTime < blastSeconds ||
			Mathf.Abs (cellPos.x + half - pos.x) > bossHalfSize + half ||
			Mathf.Abs (cellPos.y - half - pos.y) > bossHalfSize + half) {
			return;
		}
		ActionData action = GameData.getActionFor ((int)Player.lastUsedAction);
		if (action == null) {
			return;
		}
		lastBlastTime = Time.time;
		hitBoss (GameData.getInt (action.actions_boss_hit, PlayerController.get ().getActionLevelFor (Player.lastUsedAction)));
	}

	public void hitBoss (float damage)
	{
		if (!isFighting ()) {
			return;
		}
		life = Mathf.Max (0, life - damage);
		updateLifeBar ();
		if (life > 0) {
			FactorySound.factory ().playMamutHit ();
			return;
		}
		setState (BossState.BossDead, 0);
		FactorySound.factory ().playMamutDead ();
		SaveWorld world = PlayerController.world ();
		world.getBossData ().wasBossKilled = true;
		GoalUtils.setNewGoalWorldValueFor (world, GameIds.Goal_Beat_Boss - GameIds.Goal_Dig_Deep, 1);
		PlayerController.get ().save (true);
	}

	public float getCurrentBossLifeValue ()
	{
		return life / maxLife;
	}

	public float getAttack1Damage ()
	{
		return attack1Damage;
	}

	public float getAttack2Damage ()
	{
		return attack2Damage;
	}

	public float getAttack3Damage ()
	{
		return attack3Damage;
	}

	/// <summary>
	/// The game HUD's boss life bar, shown only while the player is in the cage.
	/// </summary>
	private void updateLifeBar ()
	{
		GameGUI.create ().bossLife.updateBossLife ();
	}

	public bool isFighting ()
	{
		return state != BossState.BossUnknown && state != BossState.BossIdle && state != BossState.BossDead;
	}
	#endregion

	#region fight

	private void setState (BossState newState, float seconds)
	{
		state = newState;
		stateTimeLeft = seconds;
		attackPlace.SetActive (newState == BossState.BossAttack1);
		// A dead boss's body no longer touches the digger, until restartBoss brings it back.
		GetComponent<Collider2D> ().enabled = newState != BossState.BossDead;
		bossAnimator.SetTrigger (newState.ToString ());
	}

	private void Update ()
	{
		if (!isFighting ()) {
			return;
		}
		Player player = InGameController.getPlayer ();
		if (player == null || player.isPlayerDead ()) {
			return;
		}
		stateTimeLeft -= Time.deltaTime;
		float dx = player.getPlayerPosX () - transform.position.x;

		if (state == BossState.BossMoving) {
			moveBy (Mathf.Sign (dx) * Mathf.Min (Mathf.Abs (dx), moveSpeed * Time.deltaTime));
			if (stateTimeLeft <= 0) {
				chooseAttack (dx);
			}
		} else if (state == BossState.BossRuning) {
			if (!moveBy (runDirection * runSpeed * Time.deltaTime) || stateTimeLeft <= 0) {
				FactorySound.factory ().stopMamutRun ();
				setState (BossState.BossMoving, 2f);
			}
		} else if (state == BossState.BossJumping) {
			if (stateTimeLeft <= 0) {
				setState (BossState.BossAttack3, 1f);
				float startX = parentController.fallingStoneStartPos.position.x;
				parentController.showRandomFallingFields ((int)(player.getPlayerPosX () - startX));
			}
		} else if (stateTimeLeft <= 0) {
			setState (BossState.BossMoving, 2f);
		}
	}

	private void chooseAttack (float dx)
	{
		if (Mathf.Abs (dx) < stampDistance) {
			setState (BossState.BossAttack1, 1f);
		} else if (Random.Range (0, 2) == 0) {
			runDirection = dx > 0 ? 1 : -1;
			setState (BossState.BossRuning, 1.5f);
			FactorySound.factory ().playMamutRun ();
		} else {
			setState (BossState.BossJumping, 0.8f);
			FactorySound.factory ().playMamutJump ();
		}
	}

	/// <summary>
	/// Moves along x inside the cage; false when a cage wall stopped it.
	/// </summary>
	private bool moveBy (float step)
	{
		Vector3 pos = transform.position;
		float x = Mathf.Clamp (pos.x + step, minX, maxX);
		transform.position = new Vector3 (x, pos.y, pos.z);
		return x == pos.x + step;
	}
	#endregion
}
