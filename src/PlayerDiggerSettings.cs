/// <summary>
/// The player's state of one digger, saved in GameConfig.diggersData: unlocked or not, its level
/// (0-based) and the level of each upgrade (index = GameIds.Ico_Digging_Power..Ico_GPS_Range).
/// Upgrades are bought up to the count the digger level allows (diggerNeedUpgradeAfterUpdates);
/// then the digger levels up, which raises how far each upgrade may go
/// (maxLevelOfUpdateDependsOnDiggerLevel).
/// </summary>
[System.Serializable]
public class PlayerDiggerSettings {
	public int diggerID;
	public bool isDiggerUnlocked;
	public int diggerLevel;
	public int[] upgradeLevels = new int[GameData.NumberOfDiggersUpdates];

	public PlayerDiggerSettings() { }

	public PlayerDiggerSettings(int id, bool unlocked) {
		diggerID = id;
		isDiggerUnlocked = unlocked;
	}

	public bool isUnlocked() {
		return isDiggerUnlocked;
	}

	public void unlock() {
		isDiggerUnlocked = true;
	}

	public DiggerData getData() {
		return GameData.getDiggerFor(diggerID);
	}

	/// <summary>
	/// The level of one upgrade: the index into its level table.
	/// </summary>
	public int getLevelFor(GameIds upgradeId) {
		return GameData.getInt(upgradeLevels, (int)upgradeId);
	}

	public int getCurrentLevel() {
		return diggerLevel;
	}

	/// <summary>
	/// Upgrades bought, all upgrades together.
	/// </summary>
	public int getCurrentUpgrades() {
		int count = 0;
		for(int i = 0; i < upgradeLevels.Length; i++) {
			count += upgradeLevels[i];
		}
		return count;
	}

	/// <summary>
	/// Upgrades the current digger level allows.
	/// </summary>
	public int getCurrentMaxUpgrades() {
		int max = getMaxUpgrades();
		return System.Math.Min(GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", diggerLevel, max), max);
	}

	/// <summary>
	/// The highest level, also bounded by the digger's stars (diggerMaxLevelsPerStar counts levels).
	/// </summary>
	public int getMaxLevel() {
		DiggerData data = getData();
		int byStars = GC.Data.getIArrayValue("diggerMaxLevelsPerStar", data.getStars() - 1, 0) - 1;
		if(byStars < 0) {
			return data.getMaxLevel();
		}
		return System.Math.Min(data.getMaxLevel(), byStars);
	}

	public int getMaxUpgrades() {
		return getData().getMaxNumberOfUpdates();
	}

	#region Buying upgrades and levels
	/// <summary>
	/// The highest level of one upgrade at the current digger level.
	/// </summary>
	public int getMaxLevelFor(GameIds upgradeId) {
		int tableMax = upgradeTableLength(upgradeId) - 1;
		return System.Math.Min(tableMax, GC.Data.getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", diggerLevel, tableMax));
	}

	public bool canUpgradeFor(GameIds upgradeId) {
		return getData().isDiggerUpgradeAvailableFor((int)upgradeId)
			&& getLevelFor(upgradeId) < getMaxLevelFor(upgradeId)
			&& getCurrentUpgrades() < getCurrentMaxUpgrades();
	}

	/// <summary>
	/// Coins for the next level of one upgrade (GLOBAL diggerUpgradeCost by that level).
	/// </summary>
	public long getUpgradeCostFor(GameIds upgradeId) {
		return GC.Data.getIArrayValue("diggerUpgradeCost", getLevelFor(upgradeId), 0);
	}

	/// <summary>
	/// Raises one upgrade; false when it may not be raised now.
	/// </summary>
	public bool upgradeFor(GameIds upgradeId) {
		if(!canUpgradeFor(upgradeId)) {
			return false;
		}
		upgradeLevels[(int)upgradeId]++;
		return true;
	}

	/// <summary>
	/// The digger can go up a level once it has every upgrade its level allows.
	/// </summary>
	public bool canLevelUp() {
		return diggerLevel < getMaxLevel() && getCurrentUpgrades() >= getCurrentMaxUpgrades();
	}

	/// <summary>
	/// Diamonds for the next digger level (GLOBAL diggerLevelUpCost by the current level).
	/// </summary>
	public long getLevelUpCost() {
		return GC.Data.getIArrayValue("diggerLevelUpCost", diggerLevel, 0);
	}

	public bool levelUp() {
		if(!canLevelUp()) {
			return false;
		}
		diggerLevel++;
		return true;
	}

	private int upgradeTableLength(GameIds upgradeId) {
		DiggerData d = getData();
		switch(upgradeId) {
		case GameIds.Ico_Digging_Power: return d.level_digging_power.Length;
		case GameIds.Ico_Digging_Consumption: return d.level_digging_consumption.Length;
		case GameIds.Ico_Digging_Speed: return d.level_digging_speed.Length;
		case GameIds.Ico_Engine_Consumption: return d.level_engine_consumption.Length;
		case GameIds.Ico_Engine_Fly_Speed: return d.level_engine_fly_speed.Length;
		case GameIds.Ico_Engine_Drive_Speed: return d.level_engine_drive_speed.Length;
		case GameIds.Ico_Fuel_Max: return d.level_fuel.Length;
		case GameIds.Ico_Life_Max: return d.level_life.Length;
		case GameIds.Ico_Capacity_Items: return d.level_capacity_items.Length;
		case GameIds.Ico_Capacity_Minerals: return d.level_capacity_minerals.Length;
		case GameIds.Ico_Other_Refresh_Time: return d.level_other_refresh_time.Length;
		case GameIds.Ico_Armor_Gas: return d.level_armor_gas.Length;
		case GameIds.Ico_Armor_Ice: return d.level_armor_ice.Length;
		case GameIds.Ico_Armor_Water: return d.level_armor_water.Length;
		case GameIds.Ico_Armor_Lawa: return d.level_armor_lawa.Length;
		case GameIds.Ico_Armor_Explosion: return d.level_armor_explosions.Length;
		case GameIds.Ico_Armor_Hit: return d.level_armor_hit.Length;
		case GameIds.Ico_Better_Prices: return d.level_lower_items_price.Length;
		case GameIds.Ico_Better_Mineral_Price: return d.level_better_mieral_price.Length;
		case GameIds.Ico_Regeneration: return d.level_regeneration.Length;
		case GameIds.Ico_Map_Range: return d.level_map_range.Length;
		case GameIds.Ico_GPS_Range: return d.level_gps_range.Length;
		}
		return 0;
	}
	#endregion
}
