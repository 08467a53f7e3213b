/*
 * Player save state: currencies, experience and level, per-digger settings, action levels, passed
 * levels, achievements and puzzle-animal parts, together with the AnimalPartsData and
 * GlobalRewardItems helpers. Gained experience goes through checkUpdates. It levels the player up
 * while the stored exp covers the next requirement, freezing time behind a panel whose callback
 * pays diamonds and checks again, and it saves once no level-up is due. Action levels are kept as
 * one byte per action offset by 10. Passed levels are kept as a "|"-separated string with a lazily
 * parsed cache. Puzzle parts use byte codes in which 1 means unlocked and 2 means the reward was
 * taken.
 */
using UnityEngine;

[System.Serializable]
public class GameConfig : ConfigWithStats {

	public byte userLevel;
	public ulong userExp;
	public long money;
	public long diamonds;
	public long pills;
	public long wood;

	public long foundMinerals;
	public long foundTreasures;

	/// <summary>
	/// Fifty slots; resetValues fills each one with a PlayerDiggerSettings built from its index,
	/// and the lookups below read the slots without a null check.
	/// </summary>
	public PlayerDiggerSettings[] diggersData = new PlayerDiggerSettings[50];

	/// <summary>
	/// One byte per action id: 0 through 9 means locked, and 10 + n means unlocked at level n. For
	/// example, 13 is level 3, and unlockActions writes 10 for level 0.
	/// </summary>
	public byte[] actionLevels;
	
	/// <summary>
	/// Persisted form of the passed levels: each id followed by "|", for example "3|7|".
	/// </summary>
	public string passedLevels = TORVOROUtils.emptyString;
	/// <summary>
	/// Parsed ints of passedLevels; null until the first isLevelPassed or setLevelAsPassed call
	/// fills it.
	/// </summary>
	private System.Collections.ArrayList passedLevelsArray = null;

	/// <summary>
	/// One byte per achievement, WORLD_OFFSET entries per world; resetValues and the version update
	/// start new entries at 1.
	/// </summary>
	public byte[] achievementList = null;

	/// <summary>
	/// Mammoth parts use their own codes: 200 is locked, 1 through 9 counts as unlocked (1 after
	/// unlocking), and 2 means the reward was taken.
	/// </summary>
	public byte[] mamutUnlockedParts = new byte[16];
	/// <summary>
	/// Indexed by the PuzzleAnimalType value; the mammoth's own entry is not used by the mammoth
	/// paths below.
	/// </summary>
	public AnimalPartsData[] animalUnlockParts = new AnimalPartsData[20];

	public string dailyTask = TORVOROUtils.emptyString;

	public GameConfig() : base() { }

	/// <summary>
	/// Null when no world is active; otherwise the slot whose diggerID equals the world's
	/// diggerSettingsId, or null when none matches.
	/// </summary>
	public PlayerDiggerSettings getActiveDigger() {
		if(PlayerController.world() == null) return null;
		return getDigger(PlayerController.world().diggerSettingsId);
	}

	public PlayerDiggerSettings getDigger(int id) {
		for(int i = 0; i < diggersData.Length; i++) {
			if(diggersData[i].diggerID == id) {
				return diggersData[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Scans only the first getAllDiggersCount() slots, as many as the loaded digger table has
	/// rows, not all 50.
	/// </summary>
	public int getNumberOfYourDiggers() {
		int counter = 0;
		for(int i = 0; i < GameData.getAllDiggersCount(); i++) {
			if(diggersData[i].isUnlocked()) {
				counter++;
			}
		}
		return counter;
	}

	public ulong increaseUserExperience(int increaseValue = 1) {
		if(userExp >= ulong.MaxValue) {
			userExp = ulong.MaxValue;
		}
		if(userExp < 0) {
			userExp = 0;
		}
		userExp += (ulong) increaseValue;

		// checkUpdates can level up and subtract the requirement before this returns. The returned
		// value is therefore the exp left within the current level.
		checkUpdates();
		
		return userExp;
	}
	
	/// <summary>
	/// Reads index userLevel of the int array "userNeedExpPerLevel"; a missing array or index gives
	/// -1.
	/// </summary>
	public long getNeededExpForNextLevel() {
		///1 - ValueDef: userNeedExpPerLevel
		return GC.Data.getIArrayValue("userNeedExpPerLevel", getUserLevel(), -1);
	}
	
	/// <summary>
	/// Example: at level 2 with need 100 and exp 130, the result is 30, so the level becomes 3 and
	/// the exp 30. Time is frozen while the panel shows, and the callback restores time and runs
	/// this check again. A gain worth several levels therefore shows one panel per level. The chain
	/// stops, and the config is saved, when exp falls short or the level reaches 50.
	/// </summary>
	private void checkUpdates() {
		///1 - ValueDef: userNeedExpPerLevel
		long needValue = getNeededExpForNextLevel();
		
		long result = (long)userExp - needValue;
		
		if(result < 0 || getUserLevel() >= 50) {
			GC.get().saveConfig();
			return;
		}
		userLevel++;
		
		userExp = (ulong) result;
		
		// The current scale is saved so that the callback can put back whatever it was, not just
		// 1.
		float timeSave = Time.timeScale;
		Time.timeScale = 0;
		
		NewLevelPanelUI.create()
			.showWithLevel(userLevel + 1)
			.setDelegate((int response, TORVORODialogButtonType type) => {
				// Diamonds per level come from the int "diamondsPerLevel", and are 0 when it is
				// missing.
				GUtils.changeValueFor(GameIds.Ico_Diamonds, GC.Data.getInt("diamondsPerLevel", 0));
				Time.timeScale = timeSave;
				// Re-checks with the leftover exp, which is how consecutive level-ups chain.
				checkUpdates();
			});
	}
	
	/// <summary>
	/// Writes the clamp back, so a stored level above 50 is lowered to 50 on the first read.
	/// </summary>
	public int getUserLevel() {
		if(userLevel < 0) {
			userLevel = 0;
		}
		if(userLevel > 50) {
			userLevel = 50;
		}
		return userLevel;
	}

	public void updateMineralsNumber() {
		// A negative count restarts from 0 before the increment.
		if(foundMinerals < 0) foundMinerals = 0;
		foundMinerals++;
		if(foundMinerals > long.MaxValue) foundMinerals = long.MaxValue;
	}

	public void updateTreasureNumber() {
		// A negative count restarts from 0 before the increment.
		if(foundTreasures < 0) foundTreasures = 0;
		foundTreasures++;
		if(foundTreasures > long.MaxValue) foundTreasures = long.MaxValue;
	}

	/// <summary>
	/// Parses the string on first use, then scans the cache linearly.
	/// </summary>
	public bool isLevelPassed(int levelID) {
		if(passedLevelsArray == null) {
			parseLevelsString();
		}
		for(int i = 0; i < passedLevelsArray.Count; i++) {
			if(((int)passedLevelsArray[i])==levelID) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Appends "id|" and re-parses the whole string so the cache matches it. For example, "3|" with
	/// 7 becomes "3|7|", and a repeated id is ignored.
	/// </summary>
	public void setLevelAsPassed(int levelID) {
		if(isLevelPassed(levelID)) {
			return; ///Already is added
		}
		passedLevels += TORVOROUtils.emptyString + levelID + "|";
		parseLevelsString();
	}
	
	/// <summary>
	/// Skips empty pieces, such as the one after the trailing "|"; int.Parse throws on any
	/// non-numeric piece.
	/// </summary>
	private void parseLevelsString() {
		string[] temp = passedLevels.Split('|');
		if(temp == null || temp.Length == 0) {
			passedLevelsArray = new System.Collections.ArrayList();
			return;
		}
		passedLevelsArray = new System.Collections.ArrayList();
		for(int i = 0; i < temp.Length; i++) {
			string str = temp[i];
			if(str == null || str.Length == 0) {
				continue;
			}
			passedLevelsArray.Add(int.Parse(str));
		}
	}

	/// <summary>
	/// Raises the level by one unless it is at the maximum. A locked action reads as level 0, so it
	/// is stored as 0 + 1 + 10 = 11, unlocked at level 1. An action stored as 12 becomes 13.
	/// </summary>
	public int updateActionWithId(GameIds actionId) {
		int actionLvl = getActionLevelForId(actionId);
		if(!isMaxActionForId(actionId)) {
			actionLevels[(int)actionId] = (byte)(actionLvl + 1 + 10);
		}
		return getActionLevelForId(actionId);
	}
	
	/// <summary>
	/// An id outside actionLevels logs an error and gives 0; a locked action also gives 0, so the
	/// two cannot be told apart here.
	/// </summary>
	public int getActionLevelForId(GameIds actionId) {
		if(((int)actionId) >= actionLevels.Length || ((int)actionId) < 0) {
			TORVORO.e("getActionLevelForId - wrong actionID: "+actionId);
			return 0;
		}
		byte value = actionLevels[(int)actionId];
		if(value < 10) {
			return 0;
		}
		return value - 10;
	}
	
	/// <summary>
	/// Adding ActionMine turns the 0-based id into its GameIds form. Wooden holder, metal holder
	/// and teleport have a single level, so for them maximum means unlocked. Any other id outside
	/// the array counts as maximum, which keeps updateActionWithId from writing to it. A locked
	/// action is never at maximum. Example: with actions_max_level 5, a stored 15 is level 5, which
	/// is at maximum.
	/// </summary>
	public bool isMaxActionForId(GameIds actionId) {
		if(actionId + (int)GameIds.ActionMine == GameIds.ActionWoodenHoler || actionId + (int)GameIds.ActionMine == GameIds.ActionMetalHolder || actionId + (int)GameIds.ActionMine == GameIds.ActionTeleport) {
			return isUnlockedAction(actionId);
		}
		
		if(((int)actionId) < 0 || actionLevels.Length <= ((int)actionId)) return true;
		
		int actionLvl = actionLevels[(int)actionId];
		
		if(actionLvl < 10) {
			return false;
		}
		
		actionLvl -= 10;
		
		int maxActionValue = GameData.getActionFor((int)actionId).actions_max_level;
		if(actionLvl >= maxActionValue) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Uses the current level as the index into actions_update_cost_in_city, so the array must have
	/// an entry for every level below the maximum.
	/// </summary>
	public long getActionUpdatePriceForId(GameIds actionId) {
		int actionLvl = getActionLevelForId(actionId);
		return GameData.getActionFor((int)actionId).getUpdateCostForActionInCity(actionLvl);
	}
	
	
	/// <summary>
	/// Indexes directly, so the id must lie within actionLevels.
	/// </summary>
	public bool isUnlockedAction(GameIds id) {
		byte val = actionLevels[(int)id];
		if(val < 10) {
			return false;
		}
		return true;
	}
	/// <summary>
	/// Stores level 0, overwriting any higher level the action already had.
	/// </summary>
	public void unlockActions(GameIds id) {
		actionLevels[(int)id] = 10;
	}

	public override void decrypt() {

	}
	
	public override void encrypt() {

	}

	/// <summary>
	/// Rebuilds each table at its fixed size: 50 locked digger slots, 50 zero action bytes,
	/// WORLD_OFFSET × NumberOfWorlds achievement bytes at 1, all 16 mammoth parts at 200, and 20
	/// fresh animal records.
	/// </summary>
	protected override void resetValues() {
		base.resetValues();
		restartConfigWithStats();

		userExp = 0;
		userLevel = 0;
		pills = 0;
		money = 0;
		diamonds = 0;
		wood = 0;

		diggersData = new PlayerDiggerSettings[50];
		for(int i = 0; i < diggersData.Length; i++) {
			diggersData[i] = new PlayerDiggerSettings(i, false);
		}

		actionLevels = new byte[50];
		for(int i = 0; i < actionLevels.Length; i++) {
			actionLevels[i] = 0; //0 - not unlocked;
		}

		achievementList = new byte[AchievementsUtils.WORLD_OFFSET * GameData.NumberOfWorlds];
		for(int i = 0; i < achievementList.Length; i++) {
			achievementList[i] = 0x01; //Initial 
		}


		//Mammut
		for(int i = 0; i < 16; i++) {
			mamutUnlockedParts[i] = 200;
		}

		animalUnlockParts = new AnimalPartsData[20];
		for(int i = 0; i < 20; i++) {
			animalUnlockParts[i] = new AnimalPartsData(i);
		}
	}

	/// <summary>
	/// True while any part of the animal is still locked. The mammoth walks its 16 parts; the other
	/// animals ask their AnimalPartsData.
	/// </summary>
	public bool isAvailablePuzzleToUnlock(PuzzleAnimalType puzzleAnimalId) {
		//Mamut
		if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut) {
			for (int i = 0, len = 16; i < len; i++) {
				if(!isPuzzleAnimalPartUnlocked(i, puzzleAnimalId)) {
					return true;
				}
			}
			return false;
		}

		return !animalUnlockParts[(byte)puzzleAnimalId].isAllUnlocked();
	}

	/// <summary>
	/// A null mammoth array is recreated with all parts locked (200) before it is read. For the
	/// mammoth, only codes 1 through 9 count as unlocked.
	/// </summary>
	public bool isPuzzleAnimalPartUnlocked (int partID, PuzzleAnimalType puzzleAnimalId) {
		//Mamut
		if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut) {

			if(mamutUnlockedParts == null) {
				mamutUnlockedParts = new byte[16];
				for(int i = 0; i < 16; i++) {
					mamutUnlockedParts[i] = 200;
				}
			}
			if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut && mamutUnlockedParts[partID] >= 1 && mamutUnlockedParts[partID] < 10) {
				return true;
			}
			return false;
		}

		return animalUnlockParts[(byte)puzzleAnimalId].isUnlocked(partID);
	}

	/// <summary>
	/// For the mammoth, a reward is open while part 15 is still at 1 (not 2) and no part is locked.
	/// For the other animals, the last part must be exactly 1 and every part at least 1. After
	/// setAsDone every part is 2, so this turns false.
	/// </summary>
	public bool isAvailableRewardForPuzzleAnimal(PuzzleAnimalType puzzleAnimalId) {
		//Mamut
		if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut && mamutUnlockedParts[15] == 1) {
			return !isAvailablePuzzleToUnlock(puzzleAnimalId);
		}

		int numberOfAnimalsParts = GameData.NumberOfAnimalParts[(byte)puzzleAnimalId];
		return animalUnlockParts[(byte)puzzleAnimalId].isAvailableForReward(numberOfAnimalsParts-1) && animalUnlockParts[(byte)puzzleAnimalId].isAllUnlocked();
	}

	/// <summary>
	/// Only marks every part as 2 so that the reward cannot be claimed again; this method grants
	/// nothing itself.
	/// </summary>
	public void getRewardForPuzzleAnimal(PuzzleAnimalType puzzleAnimalId) {
		if(!isAvailableRewardForPuzzleAnimal(puzzleAnimalId)) return;

		//Mamut
		if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut) {
			for(int i = 0; i < 16; i++) {
				mamutUnlockedParts[i] = 2;
			}
			return;
		}

		animalUnlockParts[(byte)puzzleAnimalId].setAsDone();
	}

	/// <summary>
	/// Returns false, with a warning, when the part is already unlocked, which includes parts whose
	/// reward was taken.
	/// </summary>
	public bool unlockPuzzleAnimalPart(int partID, PuzzleAnimalType puzzleAnimalId) {
		if(isPuzzleAnimalPartUnlocked(partID, puzzleAnimalId)) {
			TORVORO.w("Already unlocked! "+partID);
			return false;
		}

		//Mamut
		if(puzzleAnimalId == PuzzleAnimalType.PuzzleMamut) {
			mamutUnlockedParts[partID] = 1;
		} else {
			animalUnlockParts[(byte)puzzleAnimalId].unlock(partID);
		}
		return true;
	}

	/// <summary>
	/// Counts locked parts across the three puzzle animals; with the part counts 16, 20 and 20, at
	/// most 56.
	/// </summary>
	public int getNumberOfPuzzleToUnlock() {
		int counter = 0;
		for(int i = 0; i < 3; i++) {
			int numberOfAnimalParts = GameData.NumberOfAnimalParts[i];
			for(int j = 0; j < numberOfAnimalParts; j++) {
				if(!isPuzzleAnimalPartUnlocked(j, (PuzzleAnimalType)(byte)i)) {
					counter++;
				}
			}
		}
		return counter;
	}

	/// <summary>
	/// Collects the indices of the still-locked parts of one animal, in ascending order.
	/// </summary>
	public int[] getLockedPuzzleForRandomizing(PuzzleAnimalType puzzleAnimalId){
		int numberOfAnimalParts = GameData.NumberOfAnimalParts[(byte)puzzleAnimalId];
		System.Collections.ArrayList parts = new System.Collections.ArrayList();
		for(int i = 0; i < numberOfAnimalParts; i++) {
			if(!isPuzzleAnimalPartUnlocked(i, puzzleAnimalId)) {
				parts.Add(i);
			}
		}
		return (int[])parts.ToArray(typeof(int));
	}

	/// <summary>
	/// Collects the ids from 0 to 2 of the animals that still have a locked part.
	/// </summary>
	public int[] getAnimalsIdsForRandomizing() {
		System.Collections.ArrayList animalsIds = new System.Collections.ArrayList();
		for(int i = 0; i < 3; i++) {
			if(isAvailablePuzzleToUnlock((PuzzleAnimalType)(byte)i)) {
				animalsIds.Add(i);
			}
		}
		return (int[])animalsIds.ToArray(typeof(int));
	}

	/// <summary>
	/// Saves from before version 2 get fresh animal records, dropping any stored ones. Saves from
	/// version 3 or older have their achievement list resized, keeping the old bytes and filling
	/// the new ones with 1. For example, 10 old entries in a 40-entry list keep entries 0 to 9 and
	/// set 10 to 39 to 1.
	/// </summary>
	public override void updateToNewVersion(short oldVersion, short newVersion) {

		if(oldVersion < 2 && newVersion >= 2) {
			animalUnlockParts = new AnimalPartsData[20];
			for(int i = 0; i < 20; i++) {
				animalUnlockParts[i] = new AnimalPartsData(i);
			}
		}

		//Achievement list update
		if(oldVersion <= 3) {
			byte[] oldAchievementList = achievementList;

			achievementList = new byte[AchievementsUtils.WORLD_OFFSET * GameData.NumberOfWorlds];
			for(int i = 0; i < achievementList.Length; i++) {
				if(oldAchievementList != null && oldAchievementList.Length > i) {
					achievementList[i] = oldAchievementList[i];
				} else {
					achievementList[i] = 0x01;
				}
			}


		}

	}
}

/// <summary>
/// Part state of one puzzle animal: 0 is locked, 1 is unlocked and 2 means the reward was taken.
/// Only the first NumberOfAnimalParts[animalID] entries of the 20 are counted.
/// </summary>
[System.Serializable]
public class AnimalPartsData {
	public byte animalID;
	public byte[] partsToUnlock = new byte[20];

	/// <summary>
	/// Leaves animalID at 0.
	/// </summary>
	public AnimalPartsData() {
		reset();
	}

	public AnimalPartsData(int id) {
		animalID = (byte)id;
		reset();
	}
	
	public void reset() {
		for(int i = 0; i < 20; i++) {
			partsToUnlock[i] = 0;
		}
	}
	
	/// <summary>
	/// An index outside the array is ignored. Any other part is set to 1 whatever its code, so
	/// callers check isUnlocked first, as unlockPuzzleAnimalPart does.
	/// </summary>
	public void unlock(int pos) {
		if(pos < 0 || pos >= partsToUnlock.Length) {
			return;
		}
		partsToUnlock[pos] = 1;
	}
	
	public void setAsDone() {
		for(int i = 0; i < 20; i++) {
			partsToUnlock[i] = 2;
		}
	}
	
	/// <summary>
	/// A part whose reward was taken (2) also counts as unlocked; there is no bounds check.
	/// </summary>
	public bool isUnlocked(int partID) {
		if(partsToUnlock[partID] >= 1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Exactly 1, so a part whose reward was taken (2) returns false.
	/// </summary>
	public bool isAvailableForReward(int partID) {
		if(partsToUnlock[partID] == 1) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Unlocked (1) and done (2) parts both count, so an animal whose reward was taken stays complete.
	/// </summary>
	public bool isAllUnlocked() {
		int numberOfParts = GameData.NumberOfAnimalParts[animalID];
		int counter = 0;
		
		for(int i = 0; i < numberOfParts; i++) {
			if(partsToUnlock[i] >= 1) {
				counter++;
			}
		}
		
		if(counter == numberOfParts) {
			return true;
		}
		return false;
	}

}

public class GlobalRewardItems {
	public GameIds rewardType;
	public long toAdd;
	public Sprite icoToShow;

	/// <summary>
	/// Leaves rewardType at the zero GameIds value.
	/// </summary>
	public static GlobalRewardItems create(long amount, Sprite ico) {
		return new GlobalRewardItems() { toAdd = amount, icoToShow = ico };
	}

	public static GlobalRewardItems create(long amount, GameIds type, Sprite ico) {
		return new GlobalRewardItems() { toAdd = amount, icoToShow = ico, rewardType = type };
	}
}
