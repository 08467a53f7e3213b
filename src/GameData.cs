/*
 * Parses the game's delimited data strings into world, randomizer, goal and cost records, and
 * holds the loaded tables in the static GameData. Each string splits on "|" into entries and on
 * "," into fields. The WorldData constructor hands each column to the matching create method, and
 * its lookups return null or -1 when out of range. GameData's lists and flag are process-wide
 * state read by lookups such as getActionFor and getDailyTaskFor, and clearLoadedData empties some
 * of them before data is loaded again.
 */
using UnityEngine;

public class WorldData {

	public int ID;
	public bool isUnlocked = false;
	/// <summary>
	/// Index of the world the part belongs to; ID minus 20 × this gives the part's position within
	/// its world.
	/// </summary>
	public int currentWorldID = 0;
	public string name = null;

	/// <summary>
	/// Display text of the depth range. For example, ID 23 in world 1 gives diff 23000 − 20000 =
	/// 3000 and the text "3000 - 4000".
	/// </summary>
	public string deepData;
	
	public RandomizerData[] availableMinerals = null;
	public RandomizerData[] availableObstacles = null;

	public TypeValueData[] baseBuildCost = null;

	/// <summary>
	/// Null unless the source string has at least two "|"-separated pieces.
	/// </summary>
	public int[] rangeOfTypes = null;
	public int userMinLevel = -1;
	public GoalData[] availableGoals = null;

	/// <summary>
	/// Every string column except rangeOfTypes is split or parsed without a null check, so the
	/// constructor throws on a null or non-numeric value in them.
	/// </summary>
	public WorldData(int ID, string name, string availableMinerals, string availableGoalsString, string obstacles, string userRequirements,
	                 string baseRequirements, string rangeOfTypes, int worldID) {
		
		this.ID = ID;
		this.name = name;
		this.availableMinerals = RandomizerData.create(availableMinerals);
		this.availableObstacles = RandomizerData.create(obstacles);
		this.availableGoals = GoalData.create(availableGoalsString);
		this.userMinLevel = int.Parse(userRequirements);
		this.baseBuildCost = TypeValueData.create(baseRequirements);
		
		if(rangeOfTypes != null) {
			this.rangeOfTypes = toInt(rangeOfTypes.Split('|'));
		} else {
			this.rangeOfTypes = null;
		}
		this.isUnlocked = false;
		this.currentWorldID = worldID;


		int diff = ID*1000 - (worldID*20000);
		deepData = TORVOROUtils.emptyString + diff + " - " + (diff + 1000);
	}

	/// <summary>
	/// Position within the world, at 20 parts per world; for example, ID 23 in world 1 gives 3.
	/// </summary>
	public int getFixedID() {
		return ID - 20 * currentWorldID;
	}
	
	/// <summary>
	/// A single piece gives null rather than a one-element array, and so does an empty first piece.
	/// "1|4" gives [1, 4], and any non-numeric piece throws.
	/// </summary>
	private int[] toInt(string[] str) {

		if(str == null || str.Length <= 1 || str[0].Length == 0) {
			return null;
		}
		int[] toReturn = new int[str.Length];
		for(int i = 0; i < str.Length; i++) {
			toReturn[i] = int.Parse(str[i]);
		}
		return toReturn;
	}

	public GoalData getGoalFor(int goalID) {
		if(availableGoals == null || goalID < 0 || goalID >= availableGoals.Length) return null;
		return availableGoals[goalID];
	}

	public int getAvailableMineralFor(int mineralPos) {
		if(availableMinerals == null || mineralPos < 0 || mineralPos >= availableMinerals.Length) return -1;
		return availableMinerals[mineralPos].typeOfDataForMap;
	}

	public RandomizerData getMineralFor(int mineralPos) {
		if(availableMinerals == null || mineralPos < 0 || mineralPos >= availableMinerals.Length) return null;
		return availableMinerals[mineralPos];
	}

	/// <summary>
	/// Counts the entries whose type lies from MineralChest to MineralBagOfGold2 inclusive; a type
	/// listed twice is counted twice.
	/// </summary>
	public int getAvailableTreasuresCount() {
		if(availableMinerals == null) return 0;

		int toReturn = 0;
		for(int i = 0; i < availableMinerals.Length; i++) {
			RandomizerData mineral = availableMinerals[i];
			if(mineral.typeOfDataForMap >= (byte)MineralType.MineralChest && mineral.typeOfDataForMap <= (byte)MineralType.MineralBagOfGold2) {
				toReturn += 1;
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Built once on first request and then reused, so it does not follow later changes to
	/// availableMinerals.
	/// </summary>
	private System.Collections.ArrayList nonRepeatedMinerals = null;
	public System.Collections.ArrayList getNonRepeatedAvailableMinerals() {
		if(nonRepeatedMinerals != null) return nonRepeatedMinerals;

		nonRepeatedMinerals = new System.Collections.ArrayList();
		if(availableMinerals == null) return nonRepeatedMinerals;

		for(int i = 0; i < availableMinerals.Length; i++) {
			if(availableMinerals.Length <= i) {
				break;
			}

			// Keeps the first entry for each typeOfDataForMap, in source order, as a lighter
			// record.
			if(!containsMineral(availableMinerals[i])) {
				RandomizerSmallData uniqueMineral = new RandomizerSmallData();
				uniqueMineral.isMineral = availableMinerals[i].isMineral;
				uniqueMineral.typeOfDataForMap = availableMinerals[i].typeOfDataForMap;
				nonRepeatedMinerals.Add(uniqueMineral);
			}
		}
		return nonRepeatedMinerals;
	}

	private bool containsMineral(RandomizerData minToCheck) {
		if(minToCheck == null) return false;
		for(int i = 0; i < nonRepeatedMinerals.Count; i++) {
			if(((RandomizerSmallData)nonRepeatedMinerals[i]).typeOfDataForMap == minToCheck.typeOfDataForMap) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Builds the cache when it has not been built yet, then indexes it; null when the position is
	/// out of range.
	/// </summary>
	public RandomizerSmallData getNonRepeatedMineralFor(int mineralPos) {
		if(nonRepeatedMinerals == null) {
			getNonRepeatedAvailableMinerals();
		}

		if(nonRepeatedMinerals == null || mineralPos < 0 || mineralPos >= nonRepeatedMinerals.Count) {
			return null;
		}

		return (nonRepeatedMinerals[mineralPos] as RandomizerSmallData);
	}

}

/// <summary>
/// Type and mineral flag only, used for the deduplicated mineral list.
/// </summary>
public class RandomizerSmallData {
	public bool isMineral;
	public int typeOfDataForMap = 249;
}

public class RandomizerData {

	public bool isMineral = false;
	public int fromDepth;
	public int typeOfDataForMap = 249;
	public int toDepth = 1000;
	public int avabilityPercent = 100;


	/// <summary>
	/// The stored type is the given value minus 1000; for example, 1005 becomes 5. The depth range
	/// and the percent are kept as passed.
	/// </summary>
	private RandomizerData(int typeOfDataForMaps, int fromL, int toL, int avability = 100) {
		typeOfDataForMap = typeOfDataForMaps - 1000;

		fromDepth = fromL;
		toDepth = toL;
		avabilityPercent = avability;
	}

	/// <summary>
	/// Entries are "type[,fromDepth[,toDepth[,percent]]]", with defaults 0, 1000 and 100, and
	/// fields past the fourth ignored. Empty entries are skipped, so "1003||1004,5" yields two
	/// records. Types from MineralChest upward are marked as not minerals. For example,
	/// "1002,10,50" gives type 2 at depths 10 to 50 with 100 percent.
	/// </summary>
	public static RandomizerData[] create(string availableString) {
		string[] strArr = availableString.Split('|');
		System.Collections.ArrayList temp = new System.Collections.ArrayList();
		for(int i = 0; i < strArr.Length; i++) {
			string str = strArr[i];
			if(str.Length > 0) {
				temp.Add(str);
			}
		}

		RandomizerData[] toreturn = new RandomizerData[temp.Count];
		for(int i = 0; i < temp.Count; i++) {
			string[] str = ((string)temp[i]).Split(',');
			if(str.Length == 0) continue;
			else if(str.Length == 1) {
				toreturn[i] = new RandomizerData(int.Parse(str[0].Trim()), 0, 1000, 100);
			} else if(str.Length == 2) {
				toreturn[i] = new RandomizerData(int.Parse(str[0].Trim()), int.Parse(str[1].Trim()), 1000, 100);
			} else if(str.Length == 3) {
				toreturn[i] = new RandomizerData(int.Parse(str[0].Trim()), int.Parse(str[1].Trim()), int.Parse(str[2].Trim()), 100);
			} else {
				toreturn[i] = new RandomizerData(int.Parse(str[0].Trim()), int.Parse(str[1].Trim()), int.Parse(str[2].Trim()), int.Parse(str[3].Trim()));
			}
			if(toreturn[i].typeOfDataForMap >= (byte)MineralType.MineralChest) {
				toreturn[i].isMineral = false;
			} else {
				toreturn[i].isMineral = true;
			}
		}
		return toreturn;
	}

	/// <summary>
	/// The type still goes through the constructor, so 1000 is subtracted here too.
	/// </summary>
	public static RandomizerData createAs(int type, int from, int to, int avability) {
		return new RandomizerData(type, from, to, avability);
	}

}

public class GoalData {
	public int ID;
	public GameIds type;
	public long needValue;
	public long experience;

	/// <summary>
	/// Every goal gets the same experience value, 534.
	/// </summary>
	private GoalData(int ID, int type, long needValue) {
		this.ID = ID;
		this.type = (GameIds)type;
		this.needValue = needValue;
		this.experience = 534L;
	}

	/// <summary>
	/// Entries need at least "type,value"; shorter ones are skipped. The ID is the entry's position
	/// in the string, skipped entries included, so "|5,10" yields one goal with ID 1.
	/// </summary>
	public static GoalData[] create(string availableGoalsString) {
		string[] strArr = availableGoalsString.Split('|');
		System.Collections.ArrayList temp = new System.Collections.ArrayList();
		for(int i = 0; i < strArr.Length; i++) {
			string[] str = (strArr[i].Split(','));
			if(str == null || str.Length <= 1) {
				continue;
			}
			temp.Add(new GoalData(i, int.Parse(str[0].Trim()), long.Parse(str[1].Trim())));
		}
		return (temp.ToArray(typeof(GoalData)) as GoalData[]);
	}
	
	/// <summary>
	/// The goal type minus 100.
	/// </summary>
	public int getGoalValueAsID() {
		return ((int) type - 100);
	}
}

public class TypeValueData {
	public GameIds type;
	public long needValue;
	public string desc;

	private TypeValueData(int type, long needValue, string desc = "") {
		this.desc = desc;
		this.type = (GameIds)type;
		this.needValue = needValue;
	}

	/// <summary>
	/// Entries are "type,value" or "type,value,desc", and fields past the third are ignored. Empty
	/// entries are not skipped, so an empty string or a trailing "|" makes int.Parse throw.
	/// </summary>
	public static TypeValueData[] create(string requirementsOrMissionsOrRewards) {
		string[] ar = requirementsOrMissionsOrRewards.Split('|');
		if(ar == null) return null;
		TypeValueData[] toReturn = new TypeValueData[ar.Length];
		for(int i = 0; i < ar.Length; i++) {
			string[] temp = ar[i].Split(',');
			if(temp.Length == 3) {
				toReturn[i] = new TypeValueData(int.Parse(temp[0]), long.Parse(temp[1]), temp[2]);
			} else {
				toReturn[i] = new TypeValueData(int.Parse(temp[0]), long.Parse(temp[1]), string.Empty);
			}
		}
		return toReturn;
	}

}

/// <summary>
/// The game's tables, filled by CSVDataLoader, and the lookups over them; also the fixed sizes and
/// the store's product ids.
/// </summary>
public static class GameData {

	public static System.Collections.Generic.List<DiggerData> diggersArray = new System.Collections.Generic.List<DiggerData>();
	public static System.Collections.Generic.List<ActionData> actionsArray = new System.Collections.Generic.List<ActionData>();
	public static System.Collections.Generic.List<System.Collections.Generic.List<RewardData>> rewardsArray = new System.Collections.Generic.List<System.Collections.Generic.List<RewardData>>();
	public static System.Collections.Generic.List<WorldData> worldPartArray = new System.Collections.Generic.List<WorldData>();
	public static System.Collections.Generic.List<RandomRewardsData> randomGlobalData = new System.Collections.Generic.List<RandomRewardsData>();
	public static System.Collections.Generic.List<RandomRewardsData> randomGameData = new System.Collections.Generic.List<RandomRewardsData>();
	public static System.Collections.Generic.List<DailyTask> dailyTasks = new System.Collections.Generic.List<DailyTask>();
	/// <summary>
	/// Process-wide flag, set only through updateGlobalDailyTaskTaken; clearLoadedData does not
	/// reset it.
	/// </summary>
	private static bool globalDailyTaskTaken = false;

	/// <summary>
	/// Upgrade ids Ico_Digging_Power..Ico_GPS_Range.
	/// </summary>
	public static int NumberOfDiggersUpdates = 22;
	/// <summary>
	/// Together with AchievementsUtils.WORLD_OFFSET, this sizes GameConfig.achievementList.
	/// </summary>
	public static int NumberOfWorlds = 4;
	/// <summary>
	/// Action ids ActionDynamite (200)..ActionArmorHit, counted from 0.
	/// </summary>
	public static int NumberOfActions = GameIds.ActionArmorHit - GameIds.ActionDynamite + 1;
	/// <summary>
	/// Parts of each puzzle animal; the mammoth (0) has 16.
	/// </summary>
	public static int[] NumberOfAnimalParts = new int[] { 16, 20, 20 };

	#region Store product ids
	public static string[] skiDiamondsPacks = new string[] { "diamonds_pack_0", "diamonds_pack_1", "diamonds_pack_2", "diamonds_pack_3" };
	public static string skiDiamondsMegaPack = "diamonds_mega_pack";
	public static string[] skiMultiSpecialPacks = new string[] { "special_pack_0", "special_pack_1", "special_pack_2" };
	public static string skiRemoveAds = "remove_ads";
	#endregion

	/// <summary>
	/// Which FieldActionsScript component a special tile gets.
	/// </summary>
	public static System.Collections.Generic.Dictionary<MineralType, FieldComponentsPositions> FieldClassComponentsIds = new System.Collections.Generic.Dictionary<MineralType, FieldComponentsPositions>() {
		{ MineralType.MineralImmortal_Base, FieldComponentsPositions.POS_IMMORTAL },
		{ MineralType.MineralImmortal2, FieldComponentsPositions.POS_IMMORTAL },
		{ MineralType.MineralGas_0, FieldComponentsPositions.POS_GAS },
		{ MineralType.MineralGas_1, FieldComponentsPositions.POS_GAS },
		{ MineralType.MineralLawa_0, FieldComponentsPositions.POS_LAWA },
		{ MineralType.MineralLawa_1, FieldComponentsPositions.POS_LAWA },
		{ MineralType.MineralWater_0, FieldComponentsPositions.POS_WATER },
		{ MineralType.MineralStone_0, FieldComponentsPositions.POS_STONE },
		{ MineralType.MineralExplosionStone_0, FieldComponentsPositions.POS_DYNAMITE_STONE },
		{ MineralType.MineralExplosionStone_1, FieldComponentsPositions.POS_DYNAMITE_STONE },
		{ MineralType.MineralDeath, FieldComponentsPositions.POS_DEATH },
		{ MineralType.MineralMine_0, FieldComponentsPositions.POS_MINE },
		{ MineralType.MineralMine_1, FieldComponentsPositions.POS_MINE },
		{ MineralType.MineralTeleport, FieldComponentsPositions.POS_TELEPORT },
		{ MineralType.MineralWoodenHolder, FieldComponentsPositions.POS_WOOD_HOLDER },
		{ MineralType.MineralMetalHolder, FieldComponentsPositions.POS_WOOD_HOLDER },
		{ MineralType.MineralExplosion, FieldComponentsPositions.POS_EXPLOSION },
		{ MineralType.MineralExplosion2, FieldComponentsPositions.POS_SMALL_EXPLOSION },
		{ MineralType.MineralHardToDestroy_1, FieldComponentsPositions.POS_HARD_TO_DESTROY },
		{ MineralType.MineralHardToDestroy_2, FieldComponentsPositions.POS_HARD_TO_DESTROY },
		{ MineralType.MineralHardToDestroy_AlmostDestroyed_1, FieldComponentsPositions.POS_ALMOST_DESTROYED },
		{ MineralType.MineralHardToDestroy_AlmostDestroyed_2, FieldComponentsPositions.POS_ALMOST_DESTROYED },
		{ MineralType.WootMutation1, FieldComponentsPositions.POS_TREE },
		{ MineralType.WootMutation2, FieldComponentsPositions.POS_TREE },
		{ MineralType.WootMutation3, FieldComponentsPositions.POS_TREE },
		{ MineralType.MineralThunder, FieldComponentsPositions.POS_THUNDER }
	};

	/// <summary>
	/// Empties the tables the loader appends to, so a second load does not repeat them.
	/// </summary>
	public static void clearLoadedData() {
		diggersArray.Clear();
		actionsArray.Clear();
		rewardsArray.Clear();
		randomGlobalData.Clear();
		randomGameData.Clear();
	}

	#region Diggers and actions
	/// <summary>
	/// Null when no digger has that digger_id.
	/// </summary>
	public static DiggerData getDiggerFor(int diggerId) {
		for(int i = 0; i < diggersArray.Count; i++) {
			if(diggersArray[i].ID == diggerId) {
				return diggersArray[i];
			}
		}
		return null;
	}

	public static int getAllDiggersCount() {
		return diggersArray.Count;
	}

	/// <summary>
	/// Takes the 0-based action id or the GameIds form (200 + id); null when absent.
	/// </summary>
	public static ActionData getActionFor(int actionId) {
		// Any id at or above ActionMine is reduced, so ActionMine + 3 and 3 find the same row.
		if(actionId >= (int)GameIds.ActionMine) {
			actionId -= (int)GameIds.ActionMine;
		}
		for(int i = 0; i < actionsArray.Count; i++) {
			if(actionsArray[i].ID == actionId) {
				return actionsArray[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Upgrade ids the game offers, from the GLOBAL flags "availableDiggerUpgrades" (1 = offered).
	/// </summary>
	public static bool isDiggerUpgradeAvailableFor(int upgradeId) {
		return GC.Data.getIArrayValue("availableDiggerUpgrades", upgradeId, 0) == 1;
	}
	#endregion

	#region Rewards and achievements
	/// <summary>
	/// The reward of the 0-based calendar day, from the first reward set; null without data.
	/// </summary>
	public static RewardData getActiveRewardFor(int dayIndex) {
		// Only the first reward set is read; any further sets in rewardsArray are ignored here.
		if(rewardsArray.Count == 0 || dayIndex < 0 || dayIndex >= rewardsArray[0].Count) {
			return null;
		}
		return rewardsArray[0][dayIndex];
	}

	/// <summary>
	/// GLOBAL "achievementExp": [0] for a mineral, [1] for a treasure, times the world number (1..).
	/// </summary>
	public static long getAchievementExpFor(int world, int mineralId) {
		// The world index is 0-based, hence the + 1. For example, world 2 with "achievementExp"
		// [10, 30] and a treasure gives 30 × 3 = 90.
		return (long)GC.Data.getIArrayValue("achievementExp", mineralId < (byte)MineralType.MineralChest ? 0 : 1, 0) * (world + 1);
	}

	/// <summary>
	/// Diamonds for an achievement, GLOBAL "achievementDiamonds" in the same layout.
	/// </summary>
	public static long getAchievementRewardFor(int world, int mineralId) {
		return (long)GC.Data.getIArrayValue("achievementDiamonds", mineralId < (byte)MineralType.MineralChest ? 0 : 1, 0) * (world + 1);
	}
	#endregion

	#region World parts
	/// <summary>
	/// The part (mission) of the loaded world, by its index in the world; null when out of range.
	/// </summary>
	public static WorldData getWorldPartFor(int part) {
		if(worldPartArray == null || part < 0 || part >= worldPartArray.Count) {
			return null;
		}
		return worldPartArray[part];
	}
	#endregion

	#region Safe array reads
	/// <summary>
	/// 0 for a null table or an index out of range.
	/// </summary>
	public static int getInt(int[] array, int index) {
		if(array == null || index < 0 || index >= array.Length) return 0;
		return array[index];
	}

	public static float getFloat(float[] array, int index) {
		if(array == null || index < 0 || index >= array.Length) return 0f;
		return array[index];
	}

	public static long getLong(long[] array, int index) {
		if(array == null || index < 0 || index >= array.Length) return 0L;
		return array[index];
	}
	#endregion

	#region Daily tasks
	/// <summary>
	/// The list always ends with a (-1, 0) placeholder task, which is not counted.
	/// </summary>
	public static int getDailyTaskCount() {
		if(dailyTasks == null) return 0;
		int count = dailyTasks.Count;
		// Only the last entry is checked for the -1 placeholder.
		if(count > 0 && dailyTasks[count - 1].taskID == -1) {
			count--;
		}
		return count;
	}

	public static DailyTask getDailyTaskFor(int index) {
		// The bound excludes the placeholder, so it is never returned.
		if(index < 0 || index >= getDailyTaskCount()) return null;
		return dailyTasks[index];
	}

	/// <summary>
	/// Linear search that returns the first task with that id, without looking at the placeholder.
	/// </summary>
	public static DailyTask getDailyTaskForID(int taskId) {
		int count = getDailyTaskCount();
		for(int i = 0; i < count; i++) {
			if(dailyTasks[i].taskID == taskId) {
				return dailyTasks[i];
			}
		}
		return null;
	}

	public static void updateGlobalDailyTaskTaken(bool wasTaken) {
		globalDailyTaskTaken = wasTaken;
	}

	public static bool wasGlobalDailyTaskTaken() {
		return globalDailyTaskTaken;
	}
	#endregion
}
