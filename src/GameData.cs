using UnityEngine;

public class WorldData {

	public int ID;
	public bool isUnlocked = false;
	public int currentWorldID = 0;
	public string name = null;

	public string deepData;
	
	public RandomizerData[] availableMinerals = null;
	public RandomizerData[] availableObstacles = null;

	public TypeValueData[] baseBuildCost = null;

	public int[] rangeOfTypes = null;
	public int userMinLevel = -1;
	public GoalData[] availableGoals = null;

	public WorldData(int ID, string name, string availableMinerals, string availableGoalsString, string obstacles, string userRequirements,
	                 string baseRequirements, string rangeOfTypes, int worldID) {
		
		this.ID = ID;
		this.name = name;
		this.availableMinerals = RandomizerData.create(availableMinerals);
		this.availableObstacles = RandomizerData.create(obstacles);
		this.availableGoals = GoalData.create(availableGoalsString);
		this.userMinLevel = int.Parse(userRequirements);
		this.baseBuildCost = TypeValueData.create(baseRequirements);
		
		// rangeOfTypes stays null when the source string is null or holds fewer than two entries.
		if(rangeOfTypes != null) {
			this.rangeOfTypes = toInt(rangeOfTypes.Split('|'));
		} else {
			this.rangeOfTypes = null;
		}
		this.isUnlocked = false;
		this.currentWorldID = worldID;


		// deepData shows the depth band of this world as "a - b", 1000 wide. Example: ID 21 with
		// worldID 1 gives 21000-20000 = 1000, so "1000 - 2000".
		int diff = ID*1000 - (worldID*20000);
		deepData = TORVOROUtils.emptyString + diff + " - " + (diff + 1000);
	}

	/// <summary>
	/// IDs run in blocks of 20 per world, so this gives the position inside its world. Example: ID
	/// 23 with currentWorldID 1 gives 3.
	/// </summary>
	public int getFixedID() {
		return ID - 20 * currentWorldID;
	}
	
	private int[] toInt(string[] str) {

		// A single entry or an empty first entry means no range, so null is returned. Any
		// non-numeric part makes int.Parse throw.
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

	public int getAvailableTreasuresCount() {
		if(availableMinerals == null) return 0;

		int toReturn = 0;
		for(int i = 0; i < availableMinerals.Length; i++) {
			RandomizerData obj = availableMinerals[i];
			// Map types 31 to 45 inclusive count as treasures. Each entry is counted, so the same
			// type listed twice counts twice.
			if(obj.typeOfDataForMap >= 31 && obj.typeOfDataForMap <= 45) {
				toReturn += 1;
			}
		}
		return toReturn;
	}

	private System.Collections.ArrayList nonRepeatedMinerals = null;
	/// <summary>
	/// Built once on first call and cached. Later changes to availableMinerals do not show up in
	/// the result.
	/// </summary>
	public System.Collections.ArrayList getNonRepeatedAvailableMinerals() {
		if(nonRepeatedMinerals != null) return nonRepeatedMinerals;

		nonRepeatedMinerals = new System.Collections.ArrayList();
		if(availableMinerals == null) return nonRepeatedMinerals;

		for(int i = 0; i < availableMinerals.Length; i++) {
			if(availableMinerals.Length <= i) {
				break;
			}

			// Keeps the first entry of each map type in source order, so positions here differ
			// from availableMinerals positions.
			if(!containsMineral(availableMinerals[i])) {
				RandomizerSmallData obj = new RandomizerSmallData();
				obj.isMineral = availableMinerals[i].isMineral;
				obj.typeOfDataForMap = availableMinerals[i].typeOfDataForMap;
				nonRepeatedMinerals.Add(obj);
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
	/// Builds the cache on first use, so it can be called before getNonRepeatedAvailableMinerals.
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


	private RandomizerData(int typeOfDataForMaps, int fromL, int toL, int avability = 100) {
		// Source values are offset by 1000, so a stored 1005 becomes map type 5.
		typeOfDataForMap = typeOfDataForMaps - 1000;

		fromDepth = fromL;
		toDepth = toL;
		avabilityPercent = avability;
	}

	/// <summary>
	/// Empty segments between separators are dropped. Each segment is "type[,from[,to[,percent]]]",
	/// with defaults from 0, to 1000 and percent 100. Fields past the fourth are ignored.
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
			// Types 31 and up are non-minerals, which matches the treasure range used in
			// WorldData.
			if(toreturn[i].typeOfDataForMap >= 31) {
				toreturn[i].isMineral = false;
			} else {
				toreturn[i].isMineral = true;
			}
		}
		return toreturn;
	}

	public static RandomizerData createAs(int type, int from, int to, int avability) {
		return new RandomizerData(type, from, to, avability);
	}

}

public class GoalData {
	public int ID;
	public GameIds type;
	public long needValue;
	public long experience;

	private GoalData(int ID, int type, long needValue) {
		this.ID = ID;
		this.type = (GameIds)type;
		this.needValue = needValue;
		this.experience = 534L;
	}

	/// <summary>
	/// Segments with fewer than two comma fields are skipped, but ID stays the segment index, so
	/// IDs can have gaps. Example: "a,1||b,2" gives IDs 0 and 2.
	/// </summary>
	public static GoalData[] create(string availableGoalsString) {
		string[] strArr = availableGoalsString.Split('|');
		System.Collections.ArrayList temp = new System.Collections.ArrayList();
		for(int i = 0; i < strArr.Length; i++) {
			string[] str = (strArr[i].Split(','));
			if(str == null || str.Length <= 1) {
				continue;
			}
			GoalData gData = new GoalData(i, int.Parse(str[0].Trim()), long.Parse(str[1].Trim()));
			temp.Add(gData);
		}
		return (temp.ToArray(typeof(GoalData)) as GoalData[]);
	}
	
	public int getGoalValueAsID() {
		// Goal type IDs are stored 100 above the value this returns.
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
	/// Each segment must hold "type,value" or "type,value,desc". An empty segment, such as one left
	/// by a trailing '|', makes int.Parse throw.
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
