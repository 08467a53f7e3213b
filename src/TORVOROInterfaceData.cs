/// <summary>
/// Typed accessors over the key/value store of TORVOROInterfaceData for one digger, one reward and
/// one action row. A missing int key gives the default in its getter, and a missing array key gives
/// null. The long properties are read through getInt, so their values are bounded by the int range.
/// DiggerData derives its upgrade count and maximum level from the lengths of its level tables and
/// a global threshold list. ActionData computes the teleport cost from live player and world
/// counts.
/// </summary>
public class DiggerData : TORVOROInterfaceData {
	public DiggerData() : base() { }

	/// <summary>
	/// -1 when the row has no digger_id.
	/// </summary>
	public int ID {
		get { return getInt("digger_id", -1); }
	}

	public int digger_stars_number {
		get { return getInt("digger_stars_number", 0); }
	}

	/// <summary>
	/// Typed as long but read with getInt, so the value cannot exceed the int range.
	/// </summary>
	public long diggers_unlock_cost_diamonds {
		get { return getInt("diggers_unlock_cost_diamonds", 0); }
	}
	
	public long diggers_unlock_cost_coins {
		get { return getInt("diggers_unlock_cost_coins", 0); }
	}
	
	public int[] level_digging_consumption {
		get { return getIArray("level_digging_consumption"); }
	}
	public float[] level_digging_speed {
		get { return getFArray("level_digging_speed"); }
	}
	public int[] level_digging_power {
		get { return getIArray("level_digging_power"); }
	}
	public int[] digging_consumption {
		get { return getIArray("digging_consumption"); }
	}
	
	public float[] level_engine_fly_speed {
		get { return getFArray("level_engine_fly_speed"); }
	}
	public float[] level_engine_drive_speed {
		get { return getFArray("level_engine_drive_speed"); }
	}
	public int[] level_engine_consumption {
		get { return getIArray("level_engine_consumption"); }
	}
	public int[] engine_consumption {
		get { return getIArray("engine_consumption"); }
	}
	
	public int[] level_armor_hit {
		get { return getIArray("level_armor_hit"); }
	}
	public int[] level_armor_explosions {
		get { return getIArray("level_armor_explosions"); }
	}
	public int[] level_armor_lawa {
		get { return getIArray("level_armor_lawa"); }
	}
	public int[] level_armor_gas {
		get { return getIArray("level_armor_gas"); }
	}
	public int[] level_armor_ice {
		get { return getIArray("level_armor_ice"); }
	}
	public int[] level_armor_water {
		get { return getIArray("level_armor_water"); }
	}
	public int[] level_life {
		get { return getIArray("level_life"); }
	}
	public int[] level_fuel {
		get { return getIArray("level_fuel"); }
	}
	public int[] level_other_refresh_time {
		get { return getIArray("level_other_refresh_time"); }
	}
	public int[] level_better_mieral_price {
		get { return getIArray("level_better_mieral_price"); }
	}
	public int[] level_lower_items_price {
		get { return getIArray("level_lower_items_price"); }
	}
	public float[] level_regeneration {
		get { return getFArray("level_regeneration"); }
	}
	public int[] level_map_range {
		get { return getIArray("level_map_range"); }
	}
	public int[] level_gps_range {
		get { return getIArray("level_gps_range"); }
	}
	public int[] level_capacity_minerals {
		get { return getIArray("level_capacity_minerals"); }
	}
	public int[] level_capacity_items {
		get { return getIArray("level_capacity_items"); }
	}
	
	public int[] availableDiggerUpgrades {
		get { return getIArray("availableDiggerUpgrades"); }
	}
	
	/// <summary>
	/// Offered only when the digger's own flag is exactly 1; a missing table or an out-of-range id
	/// gives false. GameData.isDiggerUpgradeAvailableFor reads the global flags instead.
	/// </summary>
	public bool isDiggerUpgradeAvailableFor(int updateID) {
		if(availableDiggerUpgrades == null || updateID < 0 || updateID >= availableDiggerUpgrades.Length) return false;
		if(availableDiggerUpgrades[updateID] == 1) return true;
		return false;
	}

	/// <summary>
	/// The stored number is one less than the stars shown; 0 gives 1 star.
	/// </summary>
	public int getStars() {
		return digger_stars_number + 1;
	}

	/// <summary>
	/// A table with n entries gives n − 1 upgrades, the first entry being the base value. For
	/// example, a digging speed of [1.0, 1.2, 1.5] adds 2. The 22 tables summed here match
	/// NumberOfDiggersUpdates, and digging_consumption and engine_consumption are not counted. Any
	/// missing table is null and makes this throw.
	/// </summary>
	public int getMaxNumberOfUpdates() {
		
		int count = 0;
		
		count += level_digging_consumption.Length - 1;
		count += level_digging_speed.Length - 1;
		count += level_digging_power.Length - 1;

		count += level_engine_fly_speed.Length - 1;
		count += level_engine_drive_speed.Length - 1;
		count += level_engine_consumption.Length - 1;

		count += level_armor_hit.Length - 1;
		count += level_armor_explosions.Length - 1;
		count += level_armor_lawa.Length - 1;
		count += level_armor_gas.Length - 1;
		count += level_armor_ice.Length - 1;
		count += level_armor_water.Length - 1;
		count += level_life.Length - 1;
		count += level_fuel.Length - 1;

		count += level_other_refresh_time.Length - 1;
		count += level_better_mieral_price.Length - 1;
		count += level_lower_items_price.Length - 1;
		count += level_regeneration.Length - 1;
		count += level_map_range.Length - 1;
		count += level_gps_range.Length - 1;

		count += level_capacity_minerals.Length - 1;
		count += level_capacity_items.Length - 1;

		return count;
	}

	/// <summary>
	/// Counts the thresholds in "diggerNeedUpgradeAfterUpdates" that lie below the digger's upgrade
	/// total. For example, thresholds [5, 10, 20] with 12 upgrades give 2. A missing array makes
	/// this throw.
	/// </summary>
	public int getMaxLevel() {
		int count = 0;
		int maxUpdates = getMaxNumberOfUpdates();
		int[] list = GC.Data.getIArray("diggerNeedUpgradeAfterUpdates");
		for(int i = 0; i < list.Length; i++) {
			if(list[i] < maxUpdates) {
				count++;
			}
		}
		return count;
	}
}

public class RewardData : TORVOROInterfaceData {
	public RewardData() : base() { }

	public int day {
		get { return getInt("day", 0); }
	}
	
	public int rewards_type {
		get { return getInt("rewards_type", 0); }
	}
	
	public long rewards_value {
		// Typed as long but read with getInt, so the value cannot exceed the int range.
		get { return getInt("rewards_value", 0); }
	}
}

public class ActionData : TORVOROInterfaceData {
	public ActionData() : base() { }

	public long actions_unlock_cost {
		get { return getInt("actions_unlock_cost", 0); }
	}
	
	public long actions_cost_in_game {
		get { return getInt("actions_cost_in_game", 0); }
	}
	
	public int actions_max_level {
		get { return getInt("actions_max_level", 0); }
	}
	
	public int actions_required_user_level_to_unlock {
		get { return getInt("actions_required_user_level_to_unlock", 0); }
	}
	
	/// <summary>
	/// Read from "actions_refresh_time", in milliseconds; 1000 when the key is missing.
	/// </summary>
	public int refreshTimeInMS {
		get { return getInt("actions_refresh_time", 1000); }
	}
	
	public int[] actions_update_cost_in_city {
		get { return getIArray("actions_update_cost_in_city"); }
	}
	
	public int[] actions_statistics {
		get { return getIArray("actions_statistics"); }
	}
	
	public int[] actions_boss_hit {
		get { return getIArray("actions_boss_hit"); }
	}
	
	public int ID {
		get { return getInt("action_id", -1); }
	}

	/// <summary>
	/// The level is used directly as an index, with no bounds or null check.
	/// </summary>
	public long getUpdateCostForActionInCity(int lvl) {
		return actions_update_cost_in_city[lvl];
	}

	/// <summary>
	/// Only the station teleport scales its price. The base cost is multiplied by the teleports
	/// used plus built, capped at the world's maximum, and never drops below the base. For example,
	/// with base 50 and maximum 5, 1 used and 2 built cost 150, 6 in total cost 250, and 0 costs
	/// 50.
	/// </summary>
	public long getTeleportCost() {
		long toReturn = actions_cost_in_game;
		if(type == GameIds.ActionStationTeleport) {

			int numberOfUsedTeleports = PlayerController.get().getActionNumberForId(GameIds.ActionStationTeleport);
			int numberOfAddedTeleports = PlayerController.world().getNumberOfBuildedTeleports();
			int maxTeleports = PlayerController.world().getMaxNumberOfTeleports();

			numberOfUsedTeleports += numberOfAddedTeleports;
			if(numberOfUsedTeleports >= maxTeleports) {
				toReturn *= maxTeleports;
			} else {
				toReturn = numberOfUsedTeleports * toReturn;
			}

			if(toReturn < actions_cost_in_game) {
				toReturn = actions_cost_in_game;
			}
		}
		return toReturn;
	}

	/// <summary>
	/// Not read from the data keys; it stays at the zero GameIds value until something assigns it.
	/// </summary>
	public GameIds type;
}

/// <summary>
/// Key/value data of one item read from the data files: ints and the int and float arrays, each
/// kind under its own keys. Adding a key again replaces its value.
/// </summary>
public class TORVOROInterfaceData {
	/// <summary>
	/// Each kind has its own dictionary, so the same key can hold an int and an array at the same
	/// time.
	/// </summary>
	private System.Collections.Generic.Dictionary<string, int> ints = new System.Collections.Generic.Dictionary<string, int>();
	private System.Collections.Generic.Dictionary<string, int[]> intArrays = new System.Collections.Generic.Dictionary<string, int[]>();
	private System.Collections.Generic.Dictionary<string, float[]> floatArrays = new System.Collections.Generic.Dictionary<string, float[]>();

	public TORVOROInterfaceData() { }

	public void addInt(string key, int value) {
		ints[key] = value;
	}

	/// <summary>The loader hands on single floats and strings too; no caller reads them, so none is kept.</summary>
	public void addFloat(string key, float value) {
	}

	public void addString(string key, string value) {
	}

	public void addIArray(string key, int[] value) {
		intArrays[key] = value;
	}

	public void addFArray(string key, float[] value) {
		floatArrays[key] = value;
	}

	public int getInt(string key) {
		return getInt(key, 0);
	}

	public int getInt(string key, int def) {
		int value;
		// Returns def when the key is missing, and getInt(key) passes 0.
		return ints.TryGetValue(key, out value) ? value : def;
	}

	/// <summary>The int array under key, or null when there is none.</summary>
	public int[] getIArray(string key) {
		int[] value;
		return intArrays.TryGetValue(key, out value) ? value : null;
	}

	/// <summary>The float array under key, or null when there is none.</summary>
	public float[] getFArray(string key) {
		float[] value;
		return floatArrays.TryGetValue(key, out value) ? value : null;
	}

	public int getIArrayValue(string key, int index) {
		return getIArrayValue(key, index, 0);
	}

	/// <summary>Element index of the int array, or def when the array or the index is missing.</summary>
	public int getIArrayValue(string key, int index, int def) {
		int[] array = getIArray(key);
		if(array == null || index < 0 || index >= array.Length) {
			return def;
		}
		return array[index];
	}

	/// <summary>Element index of the float array, or def when the array or the index is missing.</summary>
	public float getFArrayValue(string key, int index, float def) {
		float[] array = getFArray(key);
		if(array == null || index < 0 || index >= array.Length) {
			return def;
		}
		return array[index];
	}
}
