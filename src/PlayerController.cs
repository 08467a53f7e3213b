using UnityEngine;

/// <summary>
/// The current run (a SaveWorld, saved as saves/gameSave) and the rules over it: life, fuel and
/// armour from the active digger's upgrades, auras, the backpack and its selling, the items and
/// their quick slots, and the mission goals.
/// </summary>
public class PlayerController {

	private const string SAVE_NAME = "gameSave";
	private const string SAVE_FOLDER = "saves/";

	private static PlayerController instance;

	private SaveWorld activeWorld;
	private bool needUpdateAura = false;

	/// <summary>
	/// The active digger and its data, looked up again by updateDiggerSettings.
	/// </summary>
	private int settingsDiggerId = -1;
	private PlayerDiggerSettings activeDigger;
	private DiggerData activeDiggerData;

	#region Static
	public static PlayerController get() {
		if(instance == null) {
			instance = new PlayerController();
		}
		return instance;
	}

	/// <summary>
	/// The current run, null when there is none.
	/// </summary>
	public static SaveWorld world() {
		return get().activeWorld;
	}

	public static BossData boss() {
		return world().getBossData();
	}

	/// <summary>
	/// Fields dug with one unit of fuel (level_digging_consumption), shown as "N FLDS".
	/// </summary>
	public static int getDrillFieldConsumptionFor(PlayerDiggerSettings d, int level) {
		return GameData.getInt(d.getData().level_digging_consumption, level);
	}

	/// <summary>
	/// Fuel the engine burns in a minute; level_engine_consumption holds tenths of a unit.
	/// </summary>
	public static float getEngineConsumptionPerMinuteFor(PlayerDiggerSettings d, int level) {
		return GameData.getInt(d.getData().level_engine_consumption, level) / 10f;
	}
	#endregion

	#region Save and load
	/// <summary>
	/// Reads saves/gameSave; with no file there is no run. Needs no game data.
	/// </summary>
	public void load() {
		activeWorld = null;
		settingsDiggerId = -1;
		if(TORVOROFilesUtils.ExistSave(SAVE_NAME, SAVE_FOLDER)) {
			activeWorld = TORVOROFilesUtils.Load<SaveWorld>(SAVE_NAME, SAVE_FOLDER);
		}
		needUpdateAura = true;
	}

	/// <summary>
	/// Writes the run; a forced save also writes the config, which holds the coins and items
	/// changed together with the run.
	/// </summary>
	public void save(bool force = false) {
		if(activeWorld == null) {
			return;
		}
		TORVOROFilesUtils.Save<SaveWorld>(activeWorld, SAVE_NAME, SAVE_FOLDER);
		if(force) {
			GC.get().saveConfig();
		}
	}

	/// <summary>
	/// A new run in the given mission: a fresh map, full life and fuel, the digger in the start base.
	/// </summary>
	public void newGame(World worldId, int worldPart, MapWorldType mapWorldType, int diggerId) {
		activeWorld = WorldRandomizerUtils.newGame(worldId, worldPart, mapWorldType, diggerId);
		updateDiggerSettings();

		activeWorld.activeLife = getMaxLife();
		activeWorld.activeFuel = getMaxFuel();

		BuildData startBase = activeWorld.baseBuildings[0];
		startBase.isBuild = true;
		Vector2 pos = startBase.getWorldPosition();
		activeWorld.diggerPosX = pos.x;
		activeWorld.diggerPosY = pos.y;
		needUpdateAura = true;
	}

	public void clearWorld() {
		activeWorld = null;
		settingsDiggerId = -1;
	}
	#endregion

	#region Digger
	/// <summary>
	/// Looks up the active digger and its data again (on start and after a digger change).
	/// </summary>
	public void updateDiggerSettings() {
		activeDigger = GC.digger();
		activeDiggerData = activeDigger.getData();
		settingsDiggerId = activeWorld == null ? -1 : activeWorld.diggerSettingsId;
	}

	private PlayerDiggerSettings digger() {
		if(activeDigger == null || activeWorld == null || settingsDiggerId != activeWorld.diggerSettingsId) {
			updateDiggerSettings();
		}
		return activeDigger;
	}

	private DiggerData diggerData() {
		digger();
		return activeDiggerData;
	}

	private int levelFor(GameIds upgrade) {
		return digger().getLevelFor(upgrade);
	}

	/// <summary>
	/// Seconds to dig one cell at depth fieldY: the inverse of the digging speed, longer when the
	/// ground (harder with the depth of the mission) beats the digging power. The flag changes
	/// nothing here.
	/// </summary>
	public float getCountedDigTime(int fieldY, bool flag) {
		float speed = GameData.getFloat(diggerData().level_digging_speed, levelFor(GameIds.Ico_Digging_Speed));
		int power = GameData.getInt(diggerData().level_digging_power, levelFor(GameIds.Ico_Digging_Power));
		float seconds = speed > 0 ? 1f / speed : 1f;
		int depth = Mathf.Abs(fieldY) + activeWorld.worldPart * 1000;
		float hardness = 100f + depth / 20f;
		if(power > 0 && hardness > power) {
			seconds *= hardness / power;
		}
		return seconds;
	}
	#endregion

	#region Life and fuel
	public float getMaxLife() {
		return GameData.getInt(diggerData().level_life, levelFor(GameIds.Ico_Life_Max));
	}

	public float getMaxFuel() {
		return GameData.getInt(diggerData().level_fuel, levelFor(GameIds.Ico_Fuel_Max));
	}

	/// <summary>
	/// Life left as a share of the maximum, 0..1.
	/// </summary>
	public float getCurrentLifeValue() {
		float max = getMaxLife();
		return max <= 0 ? 0f : Mathf.Clamp01(activeWorld.activeLife / max);
	}

	public float getCurrentFuelValue() {
		float max = getMaxFuel();
		return max <= 0 ? 0f : Mathf.Clamp01(activeWorld.activeFuel / max);
	}

	/// <summary>
	/// Takes the damage from life; true when no life is left.
	/// </summary>
	public bool playerLostLifes(float damage) {
		activeWorld.activeLife -= damage;
		if(activeWorld.activeLife <= 0) {
			activeWorld.activeLife = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Life and fuel back to full. Sent back to a base, the player also loses the minerals, the
	/// items, the shields and 10% of the coins.
	/// </summary>
	public void restartLifeAndFuelAfterDeath(bool sentToBase) {
		if(sentToBase) {
			GC.game().money -= (long)(GC.game().money * 0.1f);
			System.Array.Clear(activeWorld.minerals, 0, activeWorld.minerals.Length);
			System.Array.Clear(activeWorld.actions, 0, activeWorld.actions.Length);
			System.Array.Clear(activeWorld.auras, 0, activeWorld.auras.Length);
			needUpdateAura = true;
		}
		activeWorld.activeLife = getMaxLife();
		activeWorld.activeFuel = getMaxFuel();
	}

	/// <summary>
	/// One cell dug: the fuel of one field at the digger's consumption level.
	/// </summary>
	public void burnFuelForDigging() {
		int fields = getDrillFieldConsumptionFor(digger(), levelFor(GameIds.Ico_Digging_Consumption));
		burnFuel(fields > 0 ? 1f / fields : 1f);
	}

	/// <summary>
	/// The engine ran (drove or flew) for that many seconds.
	/// </summary>
	public void burnFuelForEngine(float seconds) {
		burnFuel(getEngineConsumptionPerMinuteFor(digger(), levelFor(GameIds.Ico_Engine_Consumption)) * seconds / 60f);
	}

	private void burnFuel(float fuel) {
		if(fuel > activeWorld.activeFuel) {
			fuel = activeWorld.activeFuel;
		}
		if(fuel <= 0) {
			return;
		}
		activeWorld.activeFuel -= fuel;
		DailyTaskUtils.updateTaskBurnFuel(fuel);
	}
	#endregion

	#region Armour
	/// <summary>
	/// The armour tables hold percents taken off the damage, at most 90.
	/// </summary>
	private float reduceByArmor(float damage, int[] armorTable, GameIds upgrade) {
		int percent = Mathf.Min(GameData.getInt(armorTable, levelFor(upgrade)), 90);
		return damage * (100 - percent) / 100f;
	}

	public float getFallArmorDamage(float damage) {
		return reduceByArmor(damage, diggerData().level_armor_hit, GameIds.Ico_Armor_Hit);
	}

	public float getWaterArmorDamage(float damage) {
		return reduceByArmor(damage, diggerData().level_armor_water, GameIds.Ico_Armor_Water);
	}

	public float getLawaArmorDamage(float damage) {
		return reduceByArmor(damage, diggerData().level_armor_lawa, GameIds.Ico_Armor_Lawa);
	}

	public float getGasArmorDamage(float damage) {
		return reduceByArmor(damage, diggerData().level_armor_gas, GameIds.Ico_Armor_Gas);
	}

	public float getExplosionArmorDamage(float damage) {
		return reduceByArmor(damage, diggerData().level_armor_explosions, GameIds.Ico_Armor_Explosion);
	}
	#endregion

	#region Auras
	/// <summary>
	/// Action ids come 0-based or as GameIds 200..; -1 for anything else.
	/// </summary>
	private static int actionIndex(GameIds id) {
		int index = id >= GameIds.ActionMine ? id - GameIds.ActionMine : (int)id;
		return index >= 0 && index < 50 ? index : -1;
	}

	public int getAura(GameIds auraId) {
		int i = actionIndex(auraId);
		if(activeWorld == null || i < 0) {
			return 0;
		}
		return activeWorld.auras[i];
	}

	public void setAura(GameIds auraId, int value) {
		int i = actionIndex(auraId);
		if(i < 0) {
			return;
		}
		activeWorld.auras[i] = value;
		needUpdateAura = true;
	}

	/// <summary>
	/// True once after the auras changed.
	/// </summary>
	public bool isNeedUpdateAuraAndSetAsFalse() {
		bool result = needUpdateAura;
		needUpdateAura = false;
		return result;
	}
	#endregion

	#region Backpack
	public int getMineralCountFor(int mineralId) {
		if(activeWorld == null || mineralId < 0 || mineralId >= activeWorld.minerals.Length) {
			return 0;
		}
		return activeWorld.minerals[mineralId];
	}

	/// <summary>
	/// One unit of a dug mineral or treasure.
	/// </summary>
	public void addMineralToBackpack(MineralType mineral) {
		if((byte)mineral < activeWorld.minerals.Length) {
			activeWorld.minerals[(byte)mineral]++;
		}
	}

	/// <summary>
	/// Throws away up to count units of a mineral.
	/// </summary>
	public void removeMineralFromBackpack(int mineralId, int count) {
		int held = getMineralCountFor(mineralId);
		if(held > 0) {
			activeWorld.minerals[mineralId] = Mathf.Max(0, held - count);
		}
	}

	/// <summary>
	/// Units held, all minerals together.
	/// </summary>
	public int getCurrentMineralCapacity() {
		int count = 0;
		for(int i = 0; i < activeWorld.minerals.Length; i++) {
			count += activeWorld.minerals[i];
		}
		return count;
	}

	public int getMaxMineralCapacity() {
		return GameData.getInt(diggerData().level_capacity_minerals, levelFor(GameIds.Ico_Capacity_Minerals));
	}

	/// <summary>
	/// How many different minerals are held.
	/// </summary>
	public int getAllNonZeroMineralsCount() {
		int count = 0;
		for(int i = 0; i < activeWorld.minerals.Length; i++) {
			if(activeWorld.minerals[i] > 0) {
				count++;
			}
		}
		return count;
	}

	public ulong getAllNonZeroMineralsValue() {
		ulong value = 0;
		for(int i = 0; i < activeWorld.minerals.Length; i++) {
			if(activeWorld.minerals[i] > 0) {
				value += (ulong)activeWorld.minerals[i] * GUtils.getMineralValueFor(i, activeWorld.world);
			}
		}
		return value;
	}

	/// <summary>
	/// The first held mineral id from fromId on, -1 when none is left.
	/// </summary>
	public int getNonZeroMineralStartingFrom(int fromId) {
		for(int i = Mathf.Max(fromId, 0); i < activeWorld.minerals.Length; i++) {
			if(activeWorld.minerals[i] > 0) {
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Empties the backpack and returns what it was worth in coins; updateMoney credits it.
	/// </summary>
	public ulong sellAllMineralsFromBackpack() {
		ulong value = getAllNonZeroMineralsValue();
		System.Array.Clear(activeWorld.minerals, 0, activeWorld.minerals.Length);
		return value;
	}

	public void updateMoney(long value) {
		GC.game().money += value;
	}
	#endregion

	#region Actions
	public int getActionNumberForId(GameIds actionId) {
		int i = actionIndex(actionId);
		if(activeWorld == null || i < 0) {
			return 0;
		}
		return activeWorld.actions[i];
	}

	public void addActionNumberForId(GameIds actionId, int count) {
		int i = actionIndex(actionId);
		if(i < 0) {
			return;
		}
		activeWorld.actions[i] = Mathf.Max(0, activeWorld.actions[i] + count);
	}

	public int getActionLevelFor(GameIds actionId) {
		return GC.game().getActionLevelForId((GameIds)actionIndex(actionId));
	}

	public int getCurrentActionCapacity() {
		int count = 0;
		for(int i = 0; i < activeWorld.actions.Length; i++) {
			count += activeWorld.actions[i];
		}
		return count;
	}

	public int getMaxActionsCapacity() {
		return GameData.getInt(diggerData().level_capacity_items, levelFor(GameIds.Ico_Capacity_Items));
	}

	/// <summary>
	/// The action in quick slot 0..3 (GameIds 200..), ActionNone when empty.
	/// </summary>
	public GameIds getActiveUserActionForPos(int slot) {
		if(activeWorld == null || slot < 0 || slot >= activeWorld.actionSlots.Length) {
			return GameIds.ActionNone;
		}
		return (GameIds)activeWorld.actionSlots[slot];
	}

	public int getNumberOfActionsForActiveUserActionForPos(int slot) {
		GameIds actionId = getActiveUserActionForPos(slot);
		if(actionId == GameIds.ActionNone) {
			return 0;
		}
		return getActionNumberForId(actionId);
	}

	public bool isActionAlreadySelected(GameIds actionId) {
		int i = actionIndex(actionId);
		for(int slot = 0; slot < activeWorld.actionSlots.Length; slot++) {
			if(i >= 0 && activeWorld.actionSlots[slot] == i + (int)GameIds.ActionMine) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Puts the action (either id form) in a quick slot, taking it out of any other slot;
	/// ActionNone empties the slot.
	/// </summary>
	public void setActiveUserActionForPos(int slot, GameIds actionId) {
		int i = actionIndex(actionId);
		for(int s = 0; s < activeWorld.actionSlots.Length; s++) {
			if(i >= 0 && activeWorld.actionSlots[s] == i + (int)GameIds.ActionMine) {
				activeWorld.actionSlots[s] = (int)GameIds.ActionNone;
			}
		}
		activeWorld.actionSlots[slot] = i < 0 ? (int)GameIds.ActionNone : i + (int)GameIds.ActionMine;
	}

	/// <summary>
	/// Uses one item: repair and fuel kits refill life and fuel, the parachute and the shields
	/// become auras, each by actions_statistics at the action's level. Items that act on the map
	/// are used by the caller. False when none is held.
	/// </summary>
	public bool useAction(GameIds actionId) {
		int i = actionIndex(actionId);
		if(getActionNumberForId(actionId) <= 0) {
			return false;
		}
		GameIds action = GameIds.ActionMine + i;
		activeWorld.actions[i]--;

		ActionData data = GameData.getActionFor(i);
		int value = data == null ? 0 : GameData.getInt(data.actions_statistics, getActionLevelFor(action));
		switch(action) {
		case GameIds.ActionRepairTools:
		case GameIds.ActionHugeRepairTools:
			activeWorld.activeLife = Mathf.Min(activeWorld.activeLife + value, getMaxLife());
			break;
		case GameIds.ActionFuel:
		case GameIds.ActionHugeFuel:
			activeWorld.activeFuel = Mathf.Min(activeWorld.activeFuel + value, getMaxFuel());
			break;
		case GameIds.ActionParachute:
		case GameIds.ActionArmorGas:
		case GameIds.ActionArmorIce:
		case GameIds.ActionArmorLawa:
		case GameIds.ActionArmorWater:
		case GameIds.ActionArmorExplosion:
		case GameIds.ActionArmorHit:
			setAura(action, getAura(action) + value);
			break;
		}
		return true;
	}
	#endregion

	#region Goals
	/// <summary>
	/// Goal Gold follows the coins held.
	/// </summary>
	public void callUpdateMoneyGoal() {
		GoalUtils.setGoalWorldValueIfBiggerThanBeforeFor(activeWorld, goalIndex(GameIds.Goal_Gold), GC.game().money);
	}

	/// <summary>
	/// Goal Build_Bases counts the bases built by the player (slots 1..4; the start base is given).
	/// </summary>
	public void callUpdateBuildBasesGoal() {
		int built = 0;
		for(int i = 1; i < SaveWorld.NUMBER_OF_BASES; i++) {
			if(activeWorld.baseBuildings[i].isBuild) {
				built++;
			}
		}
		GoalUtils.setNewGoalWorldValueFor(activeWorld, goalIndex(GameIds.Goal_Build_Bases), built);
	}

	/// <summary>
	/// Goal Digger_Level holds the active digger's 0-based level.
	/// </summary>
	public void callUpdateDiggerLevelGoal() {
		GoalUtils.setNewGoalWorldValueFor(activeWorld, goalIndex(GameIds.Goal_Digger_Level), digger().getCurrentLevel());
	}

	public bool canFinishWorld() {
		WorldData wd = GameData.getWorldPartFor(activeWorld.worldPart);
		if(wd == null || wd.availableGoals == null) {
			return false;
		}
		return alreadyFinishedGoalsNumber() == wd.availableGoals.Length;
	}

	public int alreadyFinishedGoalsNumber() {
		WorldData wd = GameData.getWorldPartFor(activeWorld.worldPart);
		if(wd == null || wd.availableGoals == null) {
			return 0;
		}
		int finished = 0;
		for(int i = 0; i < wd.availableGoals.Length; i++) {
			if(getGoalProgressFor(wd.availableGoals[i]) >= wd.availableGoals[i].needValue) {
				finished++;
			}
		}
		return finished;
	}

	/// <summary>
	/// The goal value as the mission shows it: depth counts from the world's top (part * 1000 on)
	/// and the digger level from 1.
	/// </summary>
	public long getGoalProgressFor(GoalData goal) {
		long value = activeWorld.getGoalValueFor(goal.getGoalValueAsID());
		if(goal.type == GameIds.Goal_Dig_Deep) {
			value += activeWorld.worldPart * 1000;
		} else if(goal.type == GameIds.Goal_Digger_Level) {
			value += 1;
		}
		return value;
	}

	private static int goalIndex(GameIds goal) {
		return (int)goal - (int)GameIds.Goal_Dig_Deep;
	}
	#endregion
}
