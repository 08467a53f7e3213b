/*
 * Tracks per-mineral achievement states in the byte array GC.game().achievementList, where each
 * world owns a block of WORLD_OFFSET slots indexed by mineral type. A slot holds one of four
 * states: 0 when the mineral has no sprite in the current world, 1 when it is available but
 * locked, 2 (IS_UNLOCKED) once unlocked, and 3 (WAS_CALIMED) once claimed. Reads outside the array
 * give -1. unlockAchievement moves a slot from 1 to 2 and claimAchievement moves it from 2 to 3.
 * resetAchievement puts every slot back to 1, and checkAchievementsAvability zeroes the slots
 * whose sprite is missing.
 */
using System;
using UnityEngine;

public class AchievementsUtils : MonoBehaviour {

	private static int IS_UNLOCKED = 2;
	private static int WAS_CALIMED = 3;

	/// <summary>
	/// The slot index is worldID * WORLD_OFFSET + the mineral's byte value; for example world 1,
	/// mineral 5 maps to slot 65.
	/// </summary>
	public static int WORLD_OFFSET = 60;

	/// <summary>
	/// Minerals map straight to mineral sprites by byte value, while treasures from MineralChest to
	/// MineralBagOfGold2 are indexed from zero relative to MineralChest. Any other type returns
	/// null.
	/// </summary>
	public static Sprite getCorrectMineralSprite(MineralType mineralUnlocked) {
		if (mineralUnlocked >= MineralType.MineralGoldLittle && mineralUnlocked <= MineralType.MineralDiamond5) {
			return FactoryWorldEarthSprite.factory ().getMineral ((byte)mineralUnlocked);
		} else if (mineralUnlocked >= MineralType.MineralChest && mineralUnlocked <= MineralType.MineralBagOfGold2 ) {
			return FactoryWorldEarthSprite.factory ().getTreasure ((byte)mineralUnlocked - (byte)MineralType.MineralChest);
		}
		return null;
	}

	/// <summary>
	/// This is a bounds-checked read: a negative id, a null list or an index past the end all yield
	/// -1, which callers treat like the unavailable 0 state.
	/// </summary>
	private static int getAchievementValue(int iD) {
		if (iD < 0) {
			return -1;
		}
		byte[] arrayOfAchievements = GC.game ().achievementList;
		if (arrayOfAchievements == null || arrayOfAchievements.Length <= iD) {
			return -1;
		}
		return arrayOfAchievements [iD];
	}

	public static bool isAchievementUnlocked(int worldID, MineralType mineralID) {
		int correctId = worldID * WORLD_OFFSET + (byte)mineralID;
		// Types at or past MineralChestEnd have no slot and are reported as unlocked here, and as
		// claimed in isAchievementClaimed.
		if (mineralID >= MineralType.MineralChestEnd) {
			return true;
		}
		if (getAchievementValue (correctId) >= IS_UNLOCKED) {
			return true;
		}
		return false;
	}

	public static bool isAchievementClaimed(int worldID, MineralType mineralID) {
		int correctId = worldID * WORLD_OFFSET + (byte)mineralID;
		if (mineralID >= MineralType.MineralChestEnd) {
			return true;
		}
		if (getAchievementValue (correctId) == WAS_CALIMED) {
			return true;
		}
		return false;
	}

	public static bool unlockAchievement(int worldID, MineralType mineralID) {
		if (mineralID < 0 || mineralID >= MineralType.MineralChestEnd) {
			return false;
		}
		int correctId = worldID * WORLD_OFFSET + (byte)mineralID;
		int statusOfUnlock = getAchievementValue (correctId);

		// Only the locked-but-available state 1 can be unlocked; 0 (no sprite) and -1 (out of
		// range) are refused as well, and false tells the caller nothing changed.
		if (statusOfUnlock == IS_UNLOCKED || statusOfUnlock == WAS_CALIMED || statusOfUnlock < 1) {
			return false;
		}

		TORVORO.i ("Unlocking achievement checking for: " + mineralID + " ID: " + correctId);

		GC.game ().achievementList [correctId] = (byte)IS_UNLOCKED;

		return true;
	}

	public static bool claimAchievement(int worldID, MineralType mineralID) {
		int correctId = worldID * WORLD_OFFSET + (byte)mineralID;
		if (mineralID >= MineralType.MineralChestEnd) {
			return false;
		}
		int statusOfUnlock = getAchievementValue (correctId);
		// Claiming needs state 2 exactly, so a second claim of the same mineral returns false.
		if (statusOfUnlock == IS_UNLOCKED) {
			GC.game ().achievementList [correctId] = (byte)WAS_CALIMED;
			return true;
		}
		return false;
	}

	public static void resetAchievement() {
		for (int i = 0; i < GC.game().achievementList.Length; i++) {
			GC.game ().achievementList[i] = 1;
		}
	}

	/// <summary>
	/// Counts the slots in the world's block that are in state 1 or 2; claimed, unavailable and
	/// out-of-range slots are skipped.
	/// </summary>
	public static int getAchievementCountForWorld(int worldID) {
		int wereUnlocked = 0;
		int offset = worldID * WORLD_OFFSET;
		int end = WORLD_OFFSET + WORLD_OFFSET * worldID;
		for (int i = 0 + offset; i < end; i++) {
			int statusOfUnlock = getAchievementValue (i);
			if (statusOfUnlock == WAS_CALIMED || statusOfUnlock < 1) {
				continue;
			}
			wereUnlocked ++;
		}

		return wereUnlocked;
	}

	public static int achievementPosToID(int achievementPosition) {
		return achievementPosition; 
	}

	/// <summary>
	/// Scans forward from the world's first slot, or from one past mineralLastId, and returns the
	/// first mineral in state 1 or 2, converted back to a world-relative type. MineralDeath means
	/// none are left. Example: world 1 with last mineral 3 starts at slot 64 and stops before slot
	/// 120.
	/// </summary>
	public static MineralType getNextNonEmptyAchievementFor(int worldID, MineralType mineralLastId) {
		int offset = worldID * WORLD_OFFSET;
		if (mineralLastId != MineralType.MineralEmpty) {
			offset = (byte)mineralLastId + offset + 1;
		}
		int end = WORLD_OFFSET + WORLD_OFFSET * worldID;
		for (int i = offset; i < end; i++) {
			int statusOfUnlock = getAchievementValue (i);
			if (statusOfUnlock == WAS_CALIMED || statusOfUnlock < 1) {
				continue;
			}
			return (MineralType) (i - worldID * WORLD_OFFSET);
		}
		return MineralType.MineralDeath;
	}

	/// <summary>
	/// Only the world in the current save is checked, and the loop stops early if the block runs
	/// past the array end. Nothing in this class except resetAchievement raises a 0 slot again.
	/// </summary>
	public static void checkAchievementsAvability() {
		if (FactoryWorldEarthSprite.factory () == null) {
			return;
		}
		int worldID = PlayerController.world ().world;
		int offset = worldID * WORLD_OFFSET;
		int end = offset + WORLD_OFFSET;
		for (int i = 0 + offset; i < end; i++) {
			if (i >= GC.game().achievementList.Length) {
				return;
			}
			int mineralID = i - offset;
			if (mineralID >= (byte)MineralType.MineralChest) {
				if (FactoryWorldEarthSprite.factory ().getTreasure(mineralID - (byte)MineralType.MineralChest) == null) {
					GC.game ().achievementList[i] = 0;
				}
			} else {
				if (FactoryWorldEarthSprite.factory ().getMineral(mineralID) == null) {
					GC.game ().achievementList[i] = 0;
				}
			}
		}
	}
}
