/*
 * Turns numeric ids into localized text by building keys such as "digger_name_" plus an id and
 * looking them up with TORVOROLoc.Get. For upgrades, it reads the digger's data for a level and
 * formats that value with a unit. Some lookups shift the id first: action ids drop 200 and goal
 * ids drop 100. Tooltip text is built by putting values from GC.Data into numbered placeholders.
 */
using System;
using UnityEngine;

public class TextsUtils
{
    /// <summary>
    /// Извлекает из TORVORO.Loc имя для actionName.
    /// </summary>
    /// <param name="ID">ID действия.</param>
    /// <returns>Строка с именеем.</returns>
    public static String getActionName(int ID)
    {
        // Ids from 200 up are treated as action ids and moved back to 0, so ActionDynamite (200)
        // gives the key "game_action_item_0". Ids below 200 are used as they are.
        if (ID >= (int)GameIds.ActionMine)
        {
            ID -= (int)GameIds.ActionMine;
        }

        return TORVOROLoc.Get("game_action_item_" + ID);
    }

    /// <summary>
    /// Извлекает из TORVORO.Loc имя для actionDesc.
    /// </summary>
    /// <param name="ID">ID действия.</param>
    /// <returns>Строка с именеем.</returns>
    public static String getActionDesc(int ID)
    {
        // Uses the same 200 shift as getActionName, so a name and its description share one index.
        if (ID >= (int)GameIds.ActionMine)
        {
            ID -= (int)GameIds.ActionMine;
        }

        return TORVOROLoc.Get("game_action_item_desc_" + ID);
    }

    /// <summary>
    /// Извлекает из TORVORO.Loc имя для минерала.
    /// </summary>
    /// <param name="ID">ID минерала.</param>
    /// <returns>Строка с именеем минерала.</returns>
    public static String getMineralName(int ID, int worldID)
    {
        // The key holds both the world and the mineral id, e.g. world 2 and mineral 5 give
        // "world_2_mineral_5".
        return TORVOROLoc.Get("world_" + worldID + "_mineral_" + ID);
    }

    /// <summary>
    /// Извлекает из TORVORO.Loc имя для дигера.
    /// </summary>
    /// <param name="ID">ID дигера.</param>
    /// <returns>Строка с именеем дигера.</returns>
    public static String getDiggerName(int ID)
    {
        return TORVOROLoc.Get("digger_name_" + ID);
    }

    /// <summary>
    /// Возвращает заголовок целей.
    /// </summary>
    public static String getGoalTitle(int ID)
    {
        return TORVOROLoc.Get("goal_name_" + ID);
    }

    public static String getUpgradeName(int ID)
    {
        return TORVOROLoc.Get("upgrade_name_" + ID);
    }

    public static String getUpgradeDesc(int ID)
    {
        return TORVOROLoc.Get("upgrade_description_" + ID);
    }

    /// <summary>
    /// Возвращает значение атрибута в апгрейде, в зависимости от его уровня.
    /// </summary>
    /// <param name="update">Изменение</param>
    /// <param name="level">Уровень.</param>
    /// <param name="diggerID">ID дигера, с изменением которого мы работваем.</param>
    public static String showUpdateDependsOn(GameIds update, int level, int diggerID)
    {
        // Stays empty when update matches none of the branches below, so unknown icons give "".
        String resText = TORVOROUtils.emptyString;

        // A negative level means no value to show, so it returns "" before the digger is looked
        // up.
        if (level < 0)
        {
            return resText;
        }

        // Read once for every branch. The consumption branches pass the digger itself to
        // PlayerController instead.
        DiggerData dData = GC.digger(diggerID).getData();

        if (update == GameIds.Ico_Armor_Explosion)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_armor_explosions, level) + "%";
        }
        else if (update == GameIds.Ico_Armor_Gas)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_armor_gas, level) + "%";
        }
        else if (update == GameIds.Ico_Armor_Hit)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_armor_hit, level) + "%";
        }
        else if (update == GameIds.Ico_Armor_Lawa)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_armor_lawa, level) + "%";
        }
        else if (update == GameIds.Ico_Armor_Water)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_armor_water, level) + "%";
        }
        else if (update == GameIds.Ico_Capacity_Items)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_capacity_items, level);
        }
        else if (update == GameIds.Ico_Capacity_Minerals)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_capacity_minerals, level);
        }
        else if (update == GameIds.Ico_Digging_Consumption)
        {
            resText = TORVOROUtils.emptyString + PlayerController.getDrillFieldConsumptionFor(GC.digger(diggerID), level) + " FLDS";
        }
        else if (update == GameIds.Ico_Digging_Power)
        {
            // Integer division by 10 drops the remainder: a stored 255 shows as "25 HP".
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_digging_power, level) / 10 + " HP";
        }
        else if (update == GameIds.Ico_Digging_Speed)
        {
            // The stored value is turned into seconds by taking its inverse. A stored 4.0 shows as
            // "0.25 S".
            float secValue = 1.0f / GameData.getFloat(dData.level_digging_speed, level);
            resText = TORVOROUtils.emptyString + secValue.ToString("0.00") + " S";
        }
        else if (update == GameIds.Ico_Engine_Consumption)
        {
            resText = TORVOROUtils.emptyString + PlayerController.getEngineConsumptionPerMinuteFor(GC.digger(diggerID), level).ToString("0.0") + " MIN";
        }
        else if (update == GameIds.Ico_Engine_Drive_Speed)
        {
            // Scaled by 10 and cut to an int, so 3.57 shows as "35 KM/H". The fly speed branch
            // below works the same way.
            float rSpeed = GameData.getFloat(dData.level_engine_drive_speed, level) * 10f;
            resText = TORVOROUtils.emptyString + ((int)rSpeed) + " KM/H";
        }
        else if (update == GameIds.Ico_Engine_Fly_Speed)
        {
            float flySpeed = GameData.getFloat(dData.level_engine_fly_speed, level) * 10f;
            resText = TORVOROUtils.emptyString + ((int)flySpeed) + " KM/H";
        }
        else if (update == GameIds.Ico_Fuel_Max)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_fuel, level);
        }
        else if (update == GameIds.Ico_Life_Max)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_life, level);
        }
        else if (update == GameIds.Ico_Other_Refresh_Time)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_other_refresh_time, level) + "%";
        }
        else if (update == GameIds.Ico_Better_Prices)
        {
            // Uses a "-" prefix instead of the empty-string start, because it is a discount. The
            // mineral price branch uses "+".
            resText = "-" + GameData.getInt(dData.level_lower_items_price, level) + "%";
        }
        else if (update == GameIds.Ico_Better_Mineral_Price)
        {
            resText = "+" + GameData.getInt(dData.level_better_mieral_price, level) + "%";
        }
        else if (update == GameIds.Ico_Regeneration)
        {
            resText = TORVOROUtils.emptyString + GameData.getFloat(dData.level_regeneration, level).ToString("0.0");
        }
        else if (update == GameIds.Ico_Map_Range)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_map_range, level) + " FLDS";
        }
        else if (update == GameIds.Ico_GPS_Range)
        {
            resText = TORVOROUtils.emptyString + GameData.getInt(dData.level_gps_range, level) + " FLDS";
        }

        return resText;
    }

    /// <summary>
    /// Отображает текст в зависимости от иконки.
    /// </summary>
    /// <param name="update">ID иконки.</param>
    public static String showIcoValueScriptText(GameIds update)
    {
        String resText = TORVOROUtils.emptyString;

        if (update == GameIds.Ico_Digger)
        {
            resText = TORVOROLoc.Get("tooltip_max_digger_level");
            // Fills placeholders |1| to |3| from entries 0 to 2 of "diggerMaxLevelsPerStar". A
            // placeholder missing from the localized text is simply left alone.
            resText = resText.Replace("|1|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerMaxLevelsPerStar", 0, 0));
            resText = resText.Replace("|2|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerMaxLevelsPerStar", 1, 0));
            resText = resText.Replace("|3|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerMaxLevelsPerStar", 2, 0));
        }
        else if (update == GameIds.Ico_Upgrades)
        {
            resText = TORVOROLoc.Get("tooltip_max_upgrades");
            // Same pattern with seven entries, 0 to 6, of "diggerNeedUpgradeAfterUpdates" for |1|
            // to |7|.
            resText = resText.Replace("|1|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 0, 0));
            resText = resText.Replace("|2|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 1, 0));
            resText = resText.Replace("|3|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 2, 0));
            resText = resText.Replace("|4|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 3, 0));
            resText = resText.Replace("|5|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 4, 0));
            resText = resText.Replace("|6|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 5, 0));
            resText = resText.Replace("|7|", TORVOROUtils.emptyString + GC.Data.getIArrayValue("diggerNeedUpgradeAfterUpdates", 6, 0));
        }
        else if (update == GameIds.Ico_Capacity_Items)
        {
            resText = TORVOROLoc.Get("tooltip_capacity_items");
        }
        else if (update == GameIds.Ico_Capacity_Minerals)
        {
            resText = TORVOROLoc.Get("tooltip_capacity_minerals");
        }

        // Any icon other than the four handled above gives "".
        return resText;
    }

    /// <summary>
    /// Возвращает описание для цели.
    /// </summary>
    public static String showGoalText(GoalData goalData)
    {
        // Goal types start at 100, so Goal_Dig_Deep gives "goal_desc_0" and Goal_Gold (102) gives
        // "goal_desc_2".
        return TORVOROLoc.Get("goal_desc_" + ((int)goalData.type - (int)GameIds.Goal_Dig_Deep));
    }

    /// <summary>
    /// Возвращает описание для улучшения в зависимости от его ID.
    /// </summary>
    public static String showUpdateDescriptionDependsOn(GameIds update, int level, int diggerID)
    {
        String resText = TORVOROUtils.emptyString;

        // Checked here too, so a negative level returns "" rather than a description followed by
        // an empty value line.
        if (level < 0)
        {
            return resText;
        }

        // The enum's int value is the key suffix, e.g. Ico_Fuel_Max (6) gives
        // "upgrade_description_6".
        resText = getUpgradeDesc((int)update);
        // Adds two line breaks, then the current value line inside [b]...[/b] tags, using the same
        // level and digger.
        resText += "\n\n[b]" + TORVOROLoc.Get("global_text_current_value") + ": " + showUpdateDependsOn(update, level, diggerID) + "[/b]";

        return resText;
    }

    public static String showActionTooltipText(GameIds update)
    {
        // The enum value goes through getActionDesc, so action ids such as ActionLaser (204)
        // become "game_action_item_desc_4".
        return getActionDesc((int)update);
    }

    /// <summary>
    /// Returns daily task description.
    /// </summary>
    /// <param name="taskID">ID of the task.</param>
    /// <returns>Daily task description.</returns>
    public static String showDailyTaskText(int taskID)
    {
        return TORVOROLoc.Get("daily_task_long_description_" + taskID);
    }
}
