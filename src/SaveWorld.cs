using UnityEngine;

/// <summary>
/// One run: world, mission and digger, life, fuel and position, the map, the bases and teleports,
/// the boss, the backpack, the items with their quick slots, the auras and the goal values.
/// PlayerController saves it as saves/gameSave.
/// </summary>
[System.Serializable]
public class SaveWorld {
	/// <summary>
	/// baseBuildings holds the bases in slots 0..4 and the teleports after them.
	/// </summary>
	public const int NUMBER_OF_BASES = 5;
	public const int MAX_TELEPORTS = 10;

	public byte world;
	public byte worldPart;
	public byte diggerSettingsId;
	public byte mapWorldType;

	public float activeLife;
	public float activeFuel;
	/// <summary>
	/// Digger position in world units.
	/// </summary>
	public float diggerPosX;
	public float diggerPosY;
	public CompasType compasType = CompasType.compasNone;

	public BuildData[] baseBuildings;
	public BossData bossData;

	/// <summary>
	/// The map: one MineralType a cell, row by row, cell (x, row) at row * xSize + x.
	/// </summary>
	public int xSize;
	public int ySize;
	public byte[] worldArray;

	/// <summary>
	/// Backpack: units held per mineral/treasure id.
	/// </summary>
	public int[] minerals;
	/// <summary>
	/// Items held, and the auras left, per 0-based action id.
	/// </summary>
	public int[] actions;
	public int[] auras;
	/// <summary>
	/// The four quick slots: GameIds 200.. or ActionNone.
	/// </summary>
	public int[] actionSlots;
	/// <summary>
	/// Goal values by goal index (GameIds.Goal_X - 100).
	/// </summary>
	public long[] goals;

	/// <summary>
	/// Resets to a blank run: no map, unbuilt base and teleport slots, empty backpack and items.
	/// </summary>
	public void restartData() {
		world = 0;
		worldPart = 0;
		diggerSettingsId = 0;
		mapWorldType = 0;
		activeLife = 0;
		activeFuel = 0;
		diggerPosX = 0;
		diggerPosY = 0;
		compasType = CompasType.compasNone;
		xSize = 0;
		ySize = 0;
		worldArray = null;
		bossData = null;

		baseBuildings = new BuildData[NUMBER_OF_BASES + MAX_TELEPORTS];
		for(int i = 0; i < baseBuildings.Length; i++) {
			baseBuildings[i] = new BuildData();
			baseBuildings[i].isTeleport = i >= NUMBER_OF_BASES;
		}

		minerals = new int[52];
		actions = new int[50];
		auras = new int[50];
		actionSlots = new int[4];
		for(int i = 0; i < actionSlots.Length; i++) {
			actionSlots[i] = (int)GameIds.ActionNone;
		}
		goals = new long[12];
	}

	/// <summary>
	/// Places the five bases: base 0 just under the surface, the others about 200 rows apart. A base
	/// room spans columns x-2..x+1 and rows y-2..y, so x keeps a margin from the sides.
	/// </summary>
	public void randomBases() {
		for(int i = 0; i < NUMBER_OF_BASES; i++) {
			BuildData b = baseBuildings[i];
			if(i == 0) {
				b.baseTeleportX = Random.Range(10, xSize - 10);
				b.baseTeleportY = 3;
			} else {
				b.baseTeleportX = Random.Range(5, xSize - 5);
				b.baseTeleportY = Random.Range(i * 200 - 50, i * 200 + 50);
			}
			b.isBuild = false;
		}
	}

	/// <summary>
	/// A boss world is a mission with a Goal_Beat_Boss goal.
	/// </summary>
	public bool isBossWorld() {
		WorldData wd = GameData.getWorldPartFor(worldPart);
		if(wd == null || wd.availableGoals == null) {
			return false;
		}
		for(int i = 0; i < wd.availableGoals.Length; i++) {
			if(wd.availableGoals[i].type == GameIds.Goal_Beat_Boss) {
				return true;
			}
		}
		return false;
	}

	public void createBossData(int x, int row) {
		bossData = new BossData();
		bossData.diggerRestartX = x;
		bossData.diggerRestartY = row;
		bossData.wasBossKilled = false;
	}

	public BossData getBossData() {
		return bossData;
	}

	#region Goals
	public long getGoalValueFor(int goalIndex) {
		if(goals == null || goalIndex < 0 || goalIndex >= goals.Length) {
			return 0;
		}
		return goals[goalIndex];
	}

	public void setGoalFor(uint value, int goalIndex) {
		if(goals == null || goalIndex < 0 || goalIndex >= goals.Length) {
			return;
		}
		goals[goalIndex] = value;
	}

	public void upgradeGoalFor(uint toAdd, int goalIndex) {
		if(goals == null || goalIndex < 0 || goalIndex >= goals.Length) {
			return;
		}
		goals[goalIndex] += toAdd;
	}
	#endregion

	#region Bases and teleports
	public BuildData[] getBases() {
		return baseBuildings;
	}

	/// <summary>
	/// A built teleport whose cell no longer holds a teleport (it fell and broke) is free again, and
	/// the built ones move to the first slots, as TeleportGUI lists slots 5.. by count. True when a
	/// teleport slot is free.
	/// </summary>
	public bool checkIfWeCanBuildTeleport() {
		int next = NUMBER_OF_BASES;
		for(int i = NUMBER_OF_BASES; i < baseBuildings.Length; i++) {
			BuildData t = baseBuildings[i];
			if(t.isBuild && GameWorldHelper.getWorldField(this, t.baseTeleportX, -t.baseTeleportY) != MineralType.MineralTeleport) {
				t.isBuild = false;
			}
			if(t.isBuild) {
				baseBuildings[i] = baseBuildings[next];
				baseBuildings[next] = t;
				next++;
			}
		}
		return next < baseBuildings.Length;
	}

	/// <summary>
	/// Takes the first free teleport slot for the cell (column, positive row); false when all are
	/// built. The caller puts the MineralTeleport cell in the map.
	/// </summary>
	public bool buildTeleportAt(int x, int row) {
		for(int i = NUMBER_OF_BASES; i < baseBuildings.Length; i++) {
			BuildData t = baseBuildings[i];
			if(!t.isBuild) {
				t.baseTeleportX = x;
				t.baseTeleportY = row;
				t.isTeleport = true;
				t.isBuild = true;
				return true;
			}
		}
		return false;
	}

	public int getNumberOfBuildedTeleports() {
		int count = 0;
		for(int i = NUMBER_OF_BASES; i < baseBuildings.Length; i++) {
			if(baseBuildings[i].isBuild) {
				count++;
			}
		}
		return count;
	}

	public int getMaxNumberOfTeleports() {
		return baseBuildings.Length - NUMBER_OF_BASES;
	}
	#endregion
}
