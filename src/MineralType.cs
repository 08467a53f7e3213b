/// <summary>
/// Type of one map cell, stored as a byte in SaveWorld.worldArray. The numbering is fixed: 0..30
/// minerals, 31..45 treasures, 46..51 special treasures (diamond, pills, wood, -, -, puzzle piece),
/// then the tiles with actions. Several names share one value: older names of the same cell.
/// </summary>
public enum MineralType : byte
{
    // Minerals (0..30); the sprite is getMineral(value).
    MineralGoldLittle = 0, MineralHard = 0, Mineral_Empty = 0,
    Mineral_Rock_27 = 27,
    MineralDiamond5 = 30, MineralSilver = 30,

    // Treasures (31..45); the sprite is getTreasure(value - 31).
    MineralChest = 31, MineralCoin = 31,
    MineralBagOfGold2 = 45, MineralPots2 = 45,

    // Special treasures (46..51); the sprite is getSpecialTreasure(value - 46). No achievement
    // slot from MineralChestEnd on.
    Mineral_Special_Treasure_1 = 46, MineralChestEnd = 46,
    Mineral_Special_Treasure_2 = 47, Mineral_Special_Treasure_3 = 48,
    Mineral_Special_Treasure_4 = 49, Mineral_Special_Treasure_5 = 50, Mineral_Special_Treasure_6 = 51,

    // Special tiles with the ground hidden (97..99).
    WootMutation1 = 97, WootMutation2 = 98, WootMutation3 = 99,

    // Special tiles with the ground kept (100..104).
    MineralLawa_0 = 100, MineralLava = 100,
    MineralLawa_1 = 101, MineralLavaBg = 101,
    MineralGas_0 = 102, MineralPoisonGas = 102,
    MineralGas_1 = 103, MineralPoisonGasBg = 103,
    MineralStone_0 = 104,

    // Boss cage wall.
    MineralImmortal2 = 110,

    // Hard ground (111..114).
    MineralHardToDestroy_1 = 111, MineralHardToDestroy_2 = 112,
    MineralHardToDestroy_AlmostDestroyed_1 = 113, MineralHardToDestroy_AlmostDestroyed_2 = 114,

    // Short-lived blast cells; a tile re-initialised on one of ItemChest1..ItemChest31 is emptied.
    MineralExplosion = 120, ItemChest1 = 120,
    MineralExplosion2 = 121, MineralGasExplosion = 122, MineralLawaExplosion = 123,
    MineralWaterExplosion = 124, ItemChest31 = 124,

    // Wreck left where the player died; also the "nothing left" answer of the achievement scan.
    MineralDeath = 130,

    MineralMine_0 = 140, MineralMine_1 = 141,
    MineralExplosionStone_0 = 142, MineralExplosionStone_1 = 143,
    MineralThunder = 144, MineralWater_0 = 145,
    MineralImmortal = 146, MineralImmortal_Base = 147,

    // Placed by actions (201..203).
    MineralTeleport = 201, MineralWoodenHolder = 202, MineralMetalHolder = 203,

    MineralEmpty = 249, MineralBaseEmpty = 250, MineralGroundOnly = 251, MineralDigging = 252,

    /// <summary>
    /// No type read yet; never stored in a map.
    /// </summary>
    MineralUnknown = 255
};
