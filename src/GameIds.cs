/*
 * Puts icons, goals, actions, rewards and Ice-world minerals into one integer id space, with
 * ranges set by explicit starting values. Upgrade icons use 0–21, tutorial icons start at 35,
 * resource icons at 50, goals at 100, actions and rewards at 200, and minerals at 1000. Several
 * names share a value: ActionMine, ActionDynamite and RewardsDynamite are all 200, ActionGrind
 * equals ActionStationTeleport, and DAILY_FUEL_BURNED equals Ico_Fuel_Max (6). A switch cannot
 * list two such names, and ToString on a shared value may return either name.
 */
using UnityEngine;

/// <summary>
/// System ids and names.
/// </summary>
public enum GameIds
{
    /// <summary>
    /// Set far above every range used here, so it never collides with an icon, goal, action or
    /// mineral id.
    /// </summary>
    None = 9999,

    // Icons
    // Upgrades
    Ico_Digging_Power = 0, Ico_Digging_Consumption, Ico_Digging_Speed, Ico_Engine_Consumption,
    /// <summary>
    /// The upgrade icons run from 0 to 21 with no gaps. TextsUtils uses their int values as key
    /// suffixes, e.g. Ico_Engine_Fly_Speed is 4.
    /// </summary>
    Ico_Engine_Fly_Speed, Ico_Engine_Drive_Speed,
    Ico_Fuel_Max, Ico_Life_Max, Ico_Capacity_Items,
    Ico_Capacity_Minerals, Ico_Other_Refresh_Time, Ico_Armor_Gas, Ico_Armor_Ice, Ico_Armor_Water,
    Ico_Armor_Lawa, Ico_Armor_Explosion, Ico_Armor_Hit,
    Ico_Better_Prices, Ico_Better_Mineral_Price,
    /// <summary>
    /// Ico_GPS_Range is 21. The next group restarts at 35, so values 22 to 34 are unused.
    /// </summary>
    Ico_Regeneration, Ico_Map_Range, Ico_GPS_Range,
    // tutorial board
    Ico_Gas = 35, Ico_Ice, Ico_Lawa, Ico_Water, Ico_Explosion, Ico_Digger, Ico_Upgrades, Ico_Stars, Ico_Daily_Tasks,
    //player multipliers
    Ico_Coins = 50, Ico_Diamonds, Ico_Wood, Ico_Fuel, Ico_Pills, Ico_Unknown, Ico_Life, Ico_Exp, Ico_Puzzle,

    // GOALS
    Goal_Dig_Deep = 100, Goal_Dig_Fields, Goal_Gold, Goal_Diamonds, Goal_Pills, Goal_Wood, Goal_Find_Treasures, Goal_Find_Puzzle, Goal_Find_Minerals, Goal_Build_Bases, Goal_Beat_Boss, Goal_Digger_Level,

    // ACTIONS - name of actions ids
    ActionDynamite = 200, ActionBomb, ActionMegaBomb = 203, ActionLaser, ActionWoodenHoler, ActionMetalHolder, ActionTeleport, ActionStationTeleport, ActionRepairTools, ActionHugeRepairTools, ActionFuel, ActionHugeFuel, ActionGoldenDrill, ActionParachute, ActionArmorGas, ActionArmorIce, ActionArmorLawa, ActionArmorWater, ActionArmorExplosion, ActionArmorHit, ActionNone = 255,

    // The offset of the action ids, the item priced as the station teleport, the daily task kept x10000
    ActionMine = 200, ActionGrind = ActionStationTeleport, DAILY_FUEL_BURNED = 6,

    // Rewards ids
    RewardsDynamite = 200, RewardsBomb, RewardsMegaBomb = 203, RewardsLaser, RewardsWoodenHoler, RewardsMetalHolder, RewardsTeleport, RewardsStationTeleport, RewardsRepairTools, RewardsHugeRepairTools, RewardsFuel, RewardsHugeFuel, RewardsGoldenDrill, RewardsParachute, RewardsArmorGas, RewardsArmorIce, RewardsArmorLawa, RewardsArmorWater, RewardsArmorExplosion, RewardsArmorHit,
    /// <summary>
    /// The reward resources reuse the resource icon values: coins 50, diamonds 51, wood 52, fuel
    /// 53, pills 54, life 56, exp 57. Their declared order differs from their values, so each value
    /// comes from its explicit number or the one just before it.
    /// </summary>
    RewardsCoins = 50, RewardsDiamonds, RewardsPills = 54, RewardsWood = 52, RewardsFuelAdd, RewardsLifeAdd = 56, RewardsExpAdd = 57,
    //mineral ids (Ice world)
    Id_IceWorld_Mineral_0 = 1000, Id_IceWorld_Mineral_1, Id_IceWorld_Mineral_2, Id_IceWorld_Mineral_3, Id_IceWorld_Mineral_4, Id_IceWorld_Mineral_5, Id_IceWorld_Mineral_6, Id_IceWorld_Mineral_7, Id_IceWorld_Mineral_8, Id_IceWorld_Mineral_9, Id_IceWorld_Mineral_10, Id_IceWorld_Mineral_11, Id_IceWorld_Mineral_12, Id_IceWorld_Mineral_13, Id_IceWorld_Mineral_14, Id_IceWorld_Mineral_15, Id_IceWorld_Mineral_16, Id_IceWorld_Mineral_17, Id_IceWorld_Mineral_18, Id_IceWorld_Mineral_19, Id_IceWorld_Mineral_20, Id_IceWorld_Mineral_21, Id_IceWorld_Mineral_22, Id_IceWorld_Mineral_23, Id_IceWorld_Mineral_24, Id_IceWorld_Mineral_25, Id_IceWorld_Mineral_26, Id_IceWorld_Mineral_27, Id_IceWorld_Mineral_28, Id_IceWorld_Mineral_29, Id_IceWorld_Mineral_30,
    /// <summary>
    /// The treasures go on from the last mineral (1030), so Treasure_0 is 1031 and Treasure_14 is
    /// 1045.
    /// </summary>
    Id_IceWorld_Mineral_Treasure_0, Id_IceWorld_Mineral_Treasure_1, Id_IceWorld_Mineral_Treasure_2, Id_IceWorld_Mineral_Treasure_3, Id_IceWorld_Mineral_Treasure_4, Id_IceWorld_Mineral_Treasure_5, Id_IceWorld_Mineral_Treasure_6, Id_IceWorld_Mineral_Treasure_7, Id_IceWorld_Mineral_Treasure_8, Id_IceWorld_Mineral_Treasure_9, Id_IceWorld_Mineral_Treasure_10, Id_IceWorld_Mineral_Treasure_11, Id_IceWorld_Mineral_Treasure_12, Id_IceWorld_Mineral_Treasure_13, Id_IceWorld_Mineral_Treasure_14,
    /// <summary>
    /// The special treasures continue from 1046.
    /// </summary>
    Id_IceWorld_Mineral_Special_Treasure_1,
    Id_IceWorld_Mineral_Special_Treasure_2,
    Id_IceWorld_Mineral_Special_Treasure_3,
    Id_IceWorld_Mineral_Special_Treasure_4,
    Id_IceWorld_Mineral_Special_Treasure_5,
    Id_IceWorld_Mineral_Special_Treasure_6,
    /// <summary>
    /// Last value in the enum, 1052.
    /// </summary>
    Id_IceWorld_Mineral_Special_Coins
};
