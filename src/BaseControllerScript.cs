/*
 * Shows the player's bases in the level from two prefabs loaded from Resources: a default base
 * fixed at the first base slot, and one shared instance for the current world that is moved to
 * whichever other base slot is nearest the player. Awake turns each base's teleport grid cell into
 * a position, scaled by the map box size when a MapSC exists and by the world box size otherwise.
 * Outside code then calls updateBaseData with the player's position to hide or show the bases.
 * Building a base spends the world part's costs, marks the slot built and saves.
 */
using UnityEngine;

public class BaseControllerScript : MonoBehaviour {

	private const int MAX_BASES = 5;
	private const float MIN_PLAYER_Y_FOR_START_BASE = -15f;
	private const float MIN_DISTANCE_BASE_SHOWROOM = 18f;

	private BaseScript startBase;
	private BaseScript baseToBuild;
	
	private Vector3[] basesPositions;

	private int prevShownBase = -1;
	
	private void loadDefaultBase() {
		var baseObject = Instantiate(Resources.Load("Bases/defaultBase", typeof (GameObject))) as GameObject;
		if (baseObject == null) {
			return;
		}
		startBase = baseObject.GetComponent<BaseScript>();
		startBase.transform.position = Vector3.zero;
		startBase.transform.SetParent(gameObject.transform);
	}
	
	private void loadBaseToBuild() {
		var worldNumber = PlayerController.world().world;
		var baseObject = Instantiate(Resources.Load("Bases/base_" + worldNumber, typeof (GameObject))) as GameObject;
		if (baseObject == null) {
			return;
		}
		baseToBuild = baseObject.GetComponent<BaseScript>();
		baseToBuild.transform.position = Vector3.zero;
		baseToBuild.transform.SetParent(gameObject.transform);
		// Kept hidden until updateBaseData finds a base slot in range.
		TORVOROUtils.disable(baseToBuild.gameObject);
	}
	
	void Awake () {
		// With no world, basesPositions stays null, so updateBaseData returns at once.
		if (PlayerController.world() == null) {
			return;
		}

		loadDefaultBase();
		loadBaseToBuild();
		
		basesPositions = new Vector3[MAX_BASES];
		for (var i = 0; i < MAX_BASES; i++) {
			var bd = PlayerController.world().baseBuildings[i];
			if (MapSC.get() != null) {
				// The grid row is negated because rows count downward, so baseTeleportY 3 with a
				// box height of 2 gives y = -6.
				basesPositions[i] = new Vector3(bd.baseTeleportX * GC.mapBoxSize.x, bd.baseTeleportY * -GC.mapBoxSize.y, 0);
			} else {
				basesPositions[i] = new Vector3(bd.baseTeleportX * GC.worldBoxSize.x, bd.baseTeleportY * -GC.worldBoxSize.y, 0);
			}
		}

		setStartBasePos();
	}

	private void setStartBasePos() {
		startBase.transform.position = basesPositions[0];
		startBase.buildBaseIn(0, true);
		if (MapSC.get() != null) {
			startBase.transform.localScale = new Vector2(0.5f, 0.5f);
		}
	}
	
	public void updateBaseData(Vector3 playerPosition, float playerY, bool updateAsAMap = false) {
		if (basesPositions == null) {
			return;
		}
		// SetActive is called only when the state has to change; the start base is hidden once the
		// player is deeper than the threshold.
		if (playerY < MIN_PLAYER_Y_FOR_START_BASE) {
			if (startBase.gameObject.activeSelf) {
				startBase.gameObject.SetActive(false);
			}
		} else {
			if (!startBase.gameObject.activeSelf) {
				startBase.gameObject.SetActive(true);
			}
		}
		var best = -1;
		var minDistanceValue = 99999f;
		// Starts at 1 because slot 0 belongs to startBase. Example: slots 1 and 2 at distances 10
		// and 20 give best = 1, since 20 fails the showroom limit; if no slot is in range, best
		// stays -1.
		for (var i = 1; i < basesPositions.Length; i++) {
			var basePos = basesPositions[i];
			var dist = Mathf.Abs(Vector2.Distance(playerPosition, basePos));
			if (dist < MIN_DISTANCE_BASE_SHOWROOM && dist < minDistanceValue) {
				best = i;
				minDistanceValue = dist;
			}
		}

		// Skips the rebuild while the same slot is already shown, because buildBaseIn stops the
		// build particles and would cut them off on every call.
		if (baseToBuild.gameObject.activeSelf && prevShownBase == best) {
			prevShownBase = best;
			return;
		}
		
		if (best != -1) {
			if (!baseToBuild.gameObject.activeSelf) {
				baseToBuild.gameObject.SetActive(true);
			}
			baseToBuild.gameObject.transform.position = basesPositions[best];
			if (MapSC.get() != null) {
				baseToBuild.transform.localScale = new Vector2(0.4f, 0.4f);
			}
			// isBuild decides whether the shown instance takes its full or destroyed look.
			var data = PlayerController.world().baseBuildings[best];
			baseToBuild.buildBaseIn(best, data.isBuild);
			prevShownBase = best;
		} else {
			if (baseToBuild.gameObject.activeSelf) {
				baseToBuild.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Pauses the game and opens the shop; any close of the dialog resumes the game, and the base
	/// tutorial is requested too.
	/// </summary>
	public void goInsideBase() {
		UIController.getUI().pauseGame();
		UIController.getUI().openShop().setDelegate((dialogId, dialog) => {
			UIController.getUI().resumeGame();
		});
		TutorialController.get().showTutorialFor(TutorialTypes.BaseTutorial);
	}

	public void goBuildBase() {
		
		var baseID = baseToBuild.getBaseId();
		// Slot 0 is built at once, without the confirmation dialog, the goal update or the save.
		if (baseID == 0) {
			buildBase(baseID);
			return;
		}
		UIController.getUI().pauseGame();
		UIController.getUI().openBuildBase().setDelegate((dialogId, dialog) => {
			// Only the Left button builds and saves; every button resumes the game.
			if (dialog == TORVORODialogButtonType.Left) {
				buildBase(baseID);
				PlayerController.get().callUpdateBuildBasesGoal();

				GC.get().saveConfig(); 
				GC.get().forceSaveGame();
			}
			UIController.getUI().resumeGame();
			
		});
	}

	/// <summary>
	/// Subtracts every cost of the current world part, then marks the slot built. The order at the
	/// end matters: buildBaseIn stops the particles, so firstTimeBuild has to come after it for
	/// them to play.
	/// </summary>
	private void buildBase(int baseID) {
		var world = GameData.getWorldPartFor(PlayerController.world().worldPart);
		for (int i = 0; i < world.baseBuildCost.Length; i++) {
			var cost = world.baseBuildCost[i];
			GUtils.changeValueFor(cost.type, -cost.needValue);
		}
		var buildData = PlayerController.world().baseBuildings[baseID];
		buildData.isBuild = true;
		baseToBuild.buildBaseIn(baseID, true);
		baseToBuild.firstTimeBuild(() => {
			
		});
	}

	/// <summary>
	/// Only built slots count, and a tie keeps the lower index because the test is strict. If
	/// nothing is built, id stays 0 and the start slot's position is returned. It reads
	/// basesPositions, so it needs Awake to have run.
	/// </summary>
	public Vector3 getNearestBase(Vector3 playerInFields) {
		var min = 999999f;
		var id = 0;
		for (int i = 0; i < MAX_BASES; i++) {
			var data = PlayerController.world().baseBuildings[i];
			if (!data.isBuild) {
				continue;
			}
			var distance = Mathf.Abs(Vector2.Distance(playerInFields, new Vector2(basesPositions[i].x, basesPositions[i].y)));
			
			if (min > distance) { //first will be start
				min = distance;
				id = i;
			}
		}
		
		return new Vector3(basesPositions[id].x, basesPositions[id].y, basesPositions[id].z);
	}
	
	//The +0.5f positions in the blocks are because we always want to back down
	public static Vector3 getNearestBaseOrTeleport(Vector3 playerInFields) {
		// Static, so it reads each building's getWorldPosition instead of the cached positions and
		// scans the whole baseBuildings array. With nothing built, source stays zero and the
		// result is (0.5, 0, 0).
		var min = 999999f;
		var length = PlayerController.world().baseBuildings.Length;
		var source = Vector3.zero;
		
		for (int i = 0; i < length; i++) {
			var data = PlayerController.world().baseBuildings[i];
			if (!data.isBuild) {
				continue;
			}
			var distance = Mathf.Abs(Vector2.Distance(playerInFields, data.getWorldPosition()));
			
			if (min > distance) { //first will be start
				min = distance;
				source = data.getWorldPosition();
			}
		}
		
		return new Vector3(source.x + 0.5f, source.y, source.z);
	}
}
