/*
 * Loads the bundled data and then checks the game model through its static entry points.
 * TestGame.start, restart and newRun load the data and create or reload a run. The assertions then
 * read shared state: the GameData tables, the current SaveWorld from PlayerController.world(), and
 * coins and diamonds from GC.game(). Order matters in the save round trip, because forceSaveGame
 * must write the changed run before restart reads it back.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game model as GC joins it: the bundled data, a new run and its save, selling, buying,
/// the digger's maxima, goals, item ids and the map's edges.
/// </summary>
public class GameModelTests
{
    [Fact]
    public void BundledDataLoadsIntoGameDataGlobalDataAndTexts()
    {
        TestGame.start();

        // Five diggers exist, ids 0 to 4, and each allows 105 upgrades in all.
        Assert.Equal(5, GameData.getAllDiggersCount());
        for (int id = 0; id < 5; id++)
        {
            Assert.Equal(105, GameData.getDiggerFor(id).getMaxNumberOfUpdates());
        }
        Assert.Equal(100L, GameData.getActionFor(0).actions_cost_in_game);
        // Looking up an action by its own type id returns an entry of that type, while id 2 has no
        // entry and yields null rather than throwing.
        Assert.Equal(GameIds.ActionStationTeleport, GameData.getActionFor((int)GameIds.ActionStationTeleport).type);
        Assert.Null(GameData.getActionFor(2));
        // Active rewards cover ids 0 to 17, so id 18 is past the end and returns null.
        Assert.Equal(1, GameData.getActiveRewardFor(0).day);
        Assert.NotNull(GameData.getActiveRewardFor(17));
        Assert.Null(GameData.getActiveRewardFor(18));
        Assert.Equal(9, GameData.randomGameData.Count);
        Assert.Equal(7, GameData.getDailyTaskCount());

        // Global-data arrays are fetched by key, one overload for int arrays and one for float
        // arrays.
        Assert.Equal(51, GC.Data.getIArray("userNeedExpPerLevel").Length);
        Assert.Equal(3, GC.Data.getFArray("moneyConverter").Length);
        // There are 11 world parts, and the last, index 10, carries a boss goal;
        // BossMissionGetsTheCageAndBossData starts that part.
        Assert.Equal(11, GUtils.getWorldDataSize());
        Assert.Contains(GameData.getWorldPartFor(10).availableGoals, g => g.type == GameIds.Goal_Beat_Boss);
        Assert.Equal("Warning", TORVOROLoc.Get("global_warning"));

        // A second load (a new launch in the same process) does not repeat the tables.
        TestGame.restart();
        // Still five after a second load, so reloading does not append duplicate diggers to the
        // table.
        Assert.Equal(5, GameData.getAllDiggersCount());

        // After reloading for world 1, part 0 reports ID 20 but fixed ID 0, so the fixed id gives
        // the position within the loaded world.
        GC.get().reloadDataForNewWorld(1);
        Assert.Equal(20, GameData.getWorldPartFor(0).ID);
        Assert.Equal(0, GameData.getWorldPartFor(0).getFixedID());

        // Floats are written with a dot, read the same on a device whose decimal separator is a comma.
        CultureInfo culture = CultureInfo.CurrentCulture;
        // The restart runs while de-DE is current, where ',' is the decimal separator, so a
        // culture-bound parse of "1.5" would go wrong.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            TestGame.restart();
        }
        finally
        {
            // Restoring in finally keeps a failed restart from leaving de-DE in place for later
            // tests.
            CultureInfo.CurrentCulture = culture;
        }
        // The value loaded while de-DE was current still reads back as 1.5.
        Assert.Equal(1.5f, GameData.getFloat(GameData.getDiggerFor(4).level_digging_speed, 0));

        // A DAILY section's rows end with it, so the section after it reads only its own rows.
        new CSVDataLoader().loadData("DAILY\ndaily_task\ti\t0\n\nDIGGER\nname\ttype\tdigger_9\ndigger_id\ti\t9\n\n");
        // Digger 9 comes only from the DIGGER section that follows the DAILY one, so its rows were
        // read under their own section.
        Assert.NotNull(GameData.getDiggerFor(9));
    }

    [Fact]
    public void NewGameBuildsTheMapWithBaseRoomsAndLoadsBackFromItsSave()
    {
        SaveWorld w = TestGame.newRun(0);

        Assert.Equal(100, w.xSize);
        Assert.Equal(1000, w.ySize);
        // The map is one flat array of xSize * ySize cells, here 100 * 1000 = 100,000.
        Assert.Equal(100 * 1000, w.worldArray.Length);
        for (int x = 0; x < 100; x++)
        {
            // Row 0, the surface, is empty across the whole width; getWorld takes depth as a
            // negative y.
            Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(x, 0));
        }
        // Each base: a 4 x 3 room on a bedrock floor (puzzle pieces, placed last below row 200,
        // may land in the deeper ones).
        for (int i = 0; i < SaveWorld.NUMBER_OF_BASES; i++)
        {
            BuildData b = w.baseBuildings[i];
            // The room spans teleportX-2 to teleportX+1 and rows teleportY-2 to teleportY+1. For a
            // teleport at (30, 50) that is columns 28 to 31 and rows 48 to 51; rows 48 to 50 are
            // empty base cells and row 51 is the bedrock floor.
            for (int x = b.baseTeleportX - 2; x <= b.baseTeleportX + 1; x++)
            {
                for (int row = b.baseTeleportY - 2; row <= b.baseTeleportY + 1; row++)
                {
                    MineralType expected = row <= b.baseTeleportY ? MineralType.MineralBaseEmpty : MineralType.MineralImmortal_Base;
                    MineralType cell = GameWorldHelper.getWorld(x, -row);
                    // Only base 0 is held to the exact layout; deeper bases may hold a treasure
                    // cell instead.
                    Assert.True(cell == expected || (i > 0 && cell == MineralType.Mineral_Special_Treasure_6), "base " + i);
                }
            }
        }
        Assert.True(w.baseBuildings[0].isBuild);
        Vector2 start = w.baseBuildings[0].getWorldPosition();
        // A new run puts the digger at base 0's world position.
        Assert.Equal((start.x, start.y), (w.diggerPosX, w.diggerPosY));
        Assert.Equal(100f, w.activeLife);
        Assert.Equal(60f, w.activeFuel);
        Assert.Null(w.getBossData());
        // newRun has already written the save file before any explicit save.
        Assert.True(TORVOROFilesUtils.ExistSave("gameSave", "saves/"));

        PlayerController.get().addMineralToBackpack((MineralType)3);
        w.activeFuel = 12.5f;
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 7, -20);
        // restart reloads from disk, so the backpack, fuel and carved cell only survive because
        // this save runs first.
        GC.get().forceSaveGame();

        TestGame.restart();
        SaveWorld loaded = PlayerController.world();
        // A distinct object shows the data was read back from the save, not kept in memory.
        Assert.NotSame(w, loaded);
        Assert.Equal(w.worldArray, loaded.worldArray);
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(7, -20));
        Assert.Equal(w.baseBuildings.Select(b => (b.baseTeleportX, b.baseTeleportY, b.isBuild, b.isTeleport)),
            loaded.baseBuildings.Select(b => (b.baseTeleportX, b.baseTeleportY, b.isBuild, b.isTeleport)));
        Assert.Equal(1, PlayerController.get().getMineralCountFor(3));
        Assert.Equal(12.5f, loaded.activeFuel);
        Assert.Equal((w.world, w.worldPart, w.diggerSettingsId), (loaded.world, loaded.worldPart, loaded.diggerSettingsId));
    }

    [Fact]
    public void BossMissionGetsTheCageAndBossData()
    {
        TestGame.newRun(10);

        // Part 10 sets up the boss data with its restart point at (4, 98).
        Assert.Equal((4, 98), (PlayerController.boss().diggerRestartX, PlayerController.boss().diggerRestartY));
        Assert.Equal(MineralType.MineralImmortal2, GameWorldHelper.getWorld(4, -99));
        // This ground-only cell beside the cage wall is emptied once the fight begins, as
        // enteringTheBossCageStartsTheBoss shows.
        Assert.Equal(MineralType.MineralGroundOnly, GameWorldHelper.getWorld(5, -99));
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(20, -103));
    }

    [Fact]
    public void SellingTheBackpackCreditsMineralPricesAndEmptiesIt()
    {
        TestGame.newRun(0);
        PlayerController pc = PlayerController.get();
        GC.game().money = 0;
        pc.addMineralToBackpack((MineralType)2);
        pc.addMineralToBackpack((MineralType)2);
        pc.addMineralToBackpack((MineralType)2);
        pc.addMineralToBackpack(MineralType.MineralChest);
        pc.addMineralToBackpack(MineralType.MineralChest);
        // Capacity counts items (3 + 2 = 5), while the non-zero count counts kinds (2).
        Assert.Equal(5, pc.getCurrentMineralCapacity());
        Assert.Equal(2, pc.getAllNonZeroMineralsCount());
        // The search returns the first kind with a non-zero count at or after the given index, or
        // -1 when there is none.
        Assert.Equal(MineralType.MineralChest, (MineralType)pc.getNonZeroMineralStartingFrom(3));
        Assert.Equal(-1, pc.getNonZeroMineralStartingFrom(32));

        GameShopUI shop = GameShopUI.create();
        shop.onShow();
        RepairFuelSellGUI sell = (RepairFuelSellGUI)shop.getTab(0);
        sell.onClickedSellAllMinerals();

        // Three of mineral 2 at 12 each plus two chests at 300 each come to 36 + 600 = 636 coins.
        Assert.Equal(3 * 12 + 2 * 300, GC.game().money);
        Assert.Equal(0, pc.getCurrentMineralCapacity());
        Assert.Equal(0, pc.getAllNonZeroMineralsCount());
        // Goals are indexed by their offset from Goal_Dig_Deep.
        Assert.Equal(3 * 12 + 2 * 300, PlayerController.world().getGoalValueFor(GameIds.Goal_Gold - GameIds.Goal_Dig_Deep));

        // The gold goal holds the coins, not the sum of every sale.
        pc.addMineralToBackpack((MineralType)2);
        sell.onClickedSellAllMinerals();
        // One more sale of mineral 2 brings the coins from 636 to 648, and the goal matches them.
        Assert.Equal(648, PlayerController.world().getGoalValueFor(GameIds.Goal_Gold - GameIds.Goal_Dig_Deep));

        // A better-mineral-price upgrade (+20% at level 2) raises the price.
        GC.digger(4).upgradeLevels[(int)GameIds.Ico_Better_Mineral_Price] = 2;
        // Digger 4 is the run's digger; its price upgrade at level 2 gives 12 * 1.2 = 14.4,
        // truncated to 14.
        Assert.Equal(14UL, GUtils.getMineralValueFor(2, 0));
    }

    [Fact]
    public void BuyingForCoinsWithTooFewCoinsSpendsNothing()
    {
        TestGame.newRun(0);
        GC.game().money = 50;
        GC.game().diamonds = 0;
        bool? reported = null;

        // Short of coins: nothing is taken, and the convert dialog offers the rest in diamonds.
        Assert.False(GUtils.tryToBuyForMoney(100, delegate (bool success) { reported = success; }));
        Assert.Equal(50, GC.game().money);
        Assert.Null(reported);
        ConvertDialogUI convert = Object.FindObjectOfType<ConvertDialogUI>();
        Assert.True(convert.gameObject.activeInHierarchy);
        convert.onClickedCancel();
        // Cancelling the dialog reports false and leaves the coins untouched.
        Assert.False(reported);
        Assert.Equal(50, GC.game().money);

        reported = null;
        // An affordable buy deducts the price at once (50 - 30 = 20) and returns true without
        // invoking the callback.
        Assert.True(GUtils.tryToBuyForMoney(30, delegate (bool success) { reported = success; }));
        Assert.Equal(20, GC.game().money);
        Assert.Null(reported);

        // With zero diamonds a diamond price fails and nothing is taken.
        Assert.False(GUtils.tryToBuyForDiamonds(5, null));
        Assert.Equal(0, GC.game().diamonds);
    }

    [Fact]
    public void LifeAndFuelMaximaFollowTheDiggersUpgradeLevel()
    {
        TestGame.newRun(0);
        PlayerController pc = PlayerController.get();
        PlayerDiggerSettings digger = GC.digger(4);
        Assert.Equal(100f, pc.getMaxLife());
        Assert.Equal(60f, pc.getMaxFuel());
        // At armor level 0 fall damage passes through unchanged.
        Assert.Equal(100f, pc.getFallArmorDamage(100f));

        Assert.True(digger.upgradeFor(GameIds.Ico_Life_Max));
        Assert.True(digger.upgradeFor(GameIds.Ico_Fuel_Max));
        Assert.True(digger.upgradeFor(GameIds.Ico_Armor_Hit));
        // One level of each upgrade adds 30 life (100 to 130), 15 fuel (60 to 75) and cuts fall
        // damage by 10% (100 to 90).
        Assert.Equal(130f, pc.getMaxLife());
        Assert.Equal(75f, pc.getMaxFuel());
        Assert.Equal(90f, pc.getFallArmorDamage(100f));
        // The fuel fraction is current over max: 60 / 75 = 0.8.
        Assert.Equal(0.8f, pc.getCurrentFuelValue(), 3);

        // At digger level 0 an upgrade goes one level up at most; the level up lifts that.
        Assert.False(digger.upgradeFor(GameIds.Ico_Life_Max));
        Assert.Equal(130f, pc.getMaxLife());
        Assert.False(digger.canLevelUp());
        // Upgrade ids are tried in turn from 0 until the upgrade count reaches the level's
        // maximum, which canLevelUp needs.
        for (int up = 0; digger.getCurrentUpgrades() < digger.getCurrentMaxUpgrades(); up++)
        {
            digger.upgradeFor((GameIds)up);
        }
        Assert.True(digger.levelUp());
        Assert.True(digger.upgradeFor(GameIds.Ico_Life_Max));
        // The next level allows another +30 life, 130 to 160.
        Assert.Equal(160f, pc.getMaxLife());
    }

    [Fact]
    public void DamageDeathAndReturnToBase()
    {
        SaveWorld w = TestGame.newRun(0);
        PlayerController pc = PlayerController.get();
        GC.game().money = 1000;
        pc.addMineralToBackpack((MineralType)1);
        pc.addActionNumberForId(GameIds.ActionDynamite, 2);
        pc.setAura(GameIds.ActionArmorHit, 40);

        // The call returns true only when life reaches zero; the first 60 leaves 40 of 100, a
        // fraction of 0.4, despite the armor aura.
        Assert.False(pc.playerLostLifes(60f));
        Assert.Equal(0.4f, pc.getCurrentLifeValue(), 3);
        Assert.True(pc.playerLostLifes(60f));
        // The second 60 takes life to 0, not -20.
        Assert.Equal(0f, w.activeLife);

        // Passing false refills life and keeps the backpack.
        pc.restartLifeAndFuelAfterDeath(false);
        Assert.Equal(100f, w.activeLife);
        Assert.Equal(1, pc.getCurrentMineralCapacity());

        // Passing true costs 100 coins (1000 to 900) and clears minerals, items and the armor
        // aura.
        pc.restartLifeAndFuelAfterDeath(true);
        Assert.Equal(900, GC.game().money);
        Assert.Equal(0, pc.getCurrentMineralCapacity());
        Assert.Equal(0, pc.getCurrentActionCapacity());
        Assert.Equal(0, pc.getAura(GameIds.ActionArmorHit));
        // The flag reads true once, then false, because reading it resets it.
        Assert.True(pc.isNeedUpdateAuraAndSetAsFalse());
        Assert.False(pc.isNeedUpdateAuraAndSetAsFalse());
    }

    [Fact]
    public void ItemsTakeBothIdFormsAndFillTheQuickSlots()
    {
        TestGame.newRun(0);
        PlayerController pc = PlayerController.get();

        // The shop adds with the 0-based id; the backpack reads the 200-based one.
        pc.addActionNumberForId((GameIds)9, 2);
        Assert.Equal(2, pc.getActionNumberForId(GameIds.ActionRepairTools));
        GUtils.changeValueFor(GameIds.ActionParachute, 1);
        // Capacity counts items: 2 repair kits plus 1 parachute.
        Assert.Equal(3, pc.getCurrentActionCapacity());

        pc.setActiveUserActionForPos(0, (GameIds)9);
        pc.setActiveUserActionForPos(1, GameIds.ActionParachute);
        pc.setActiveUserActionForPos(2, GameIds.ActionRepairTools);
        // A slot set with the 0-based id stays empty.
        Assert.Equal(GameIds.ActionNone, pc.getActiveUserActionForPos(0));
        Assert.Equal(GameIds.ActionRepairTools, pc.getActiveUserActionForPos(2));
        // The selection check still matches the 0-based form of the repair kit held in slot 2.
        Assert.True(pc.isActionAlreadySelected((GameIds)9));
        Assert.Equal(2, pc.getNumberOfActionsForActiveUserActionForPos(2));

        // A repair kit refills life by its statistics (30 at level 0), a parachute becomes an aura.
        PlayerController.world().activeLife = 50f;
        Assert.True(pc.useAction(GameIds.ActionRepairTools));
        // 50 + 30 = 80.
        Assert.Equal(80f, PlayerController.world().activeLife);
        // The 0-based id 14 reaches the parachute, and using it starts an aura rather than adding
        // life.
        Assert.True(pc.useAction((GameIds)14));
        Assert.Equal(1, pc.getAura(GameIds.ActionParachute));
        // A second parachute use returns false.
        Assert.False(pc.useAction(GameIds.ActionParachute));

        // Holders and teleports have no levels: unlocked counts as maxed (0-based ids, as callers pass).
        Assert.False(GC.game().isMaxActionForId((GameIds)5));
        GC.game().unlockActions((GameIds)5);
        Assert.True(GC.game().isMaxActionForId((GameIds)5));
        // A levelled item such as 9 does not count as maxed.
        Assert.False(GC.game().isMaxActionForId((GameIds)9));
    }

    [Fact]
    public void MissionFinishesWhenEveryGoalIsReached()
    {
        SaveWorld w = TestGame.newRun(0);
        PlayerController pc = PlayerController.get();
        // Mission 0: dig 100 deep, find 10 minerals.
        GoalUtils.updateDiggingDeepGoal(w, 0, -100);
        // Index 8 is the mineral goal; updates add to it, so 9 plus the next 1 reaches the 10
        // required.
        GoalUtils.updateGoalWorldValueFor(w, 8, 9);
        // Only the depth goal is done so far.
        Assert.Equal(1, pc.alreadyFinishedGoalsNumber());
        Assert.False(pc.canFinishWorld());

        GoalUtils.updateGoalWorldValueFor(w, 8, 1);
        Assert.True(pc.canFinishWorld());
    }

    [Fact]
    public void MapEdgesAndBlastsKeepImmortalCells()
    {
        SaveWorld w = TestGame.newRun(0);
        // Cells above the surface read as empty even beyond the left edge.
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(-3, 5));
        // Column -1 and column 100, one past the last column 99, read as immortal walls.
        Assert.Equal(MineralType.MineralImmortal, GameWorldHelper.getWorld(-1, -10));
        Assert.Equal(MineralType.MineralImmortal, GameWorldHelper.getWorld(100, -10));
        // Row 1000, one past the last row 999, reads as immortal bottom.
        Assert.Equal(MineralType.MineralImmortal, GameWorldHelper.getWorld(10, -1000));
        Assert.True(GameWorldHelper.isEmptyInWorld(10, 1));

        BuildData start = w.baseBuildings[0];
        // Depth teleportY + 1 is the base floor row, negated as getWorld expects.
        int floorY = -start.baseTeleportY - 1;
        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, start.baseTeleportX, floorY);
        // The blast writes nothing onto an immortal base floor.
        Assert.Equal(MineralType.MineralImmortal_Base, GameWorldHelper.getWorld(start.baseTeleportX, floorY));

        GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, 50, -500);
        Assert.Equal(MineralType.MineralExplosion, GameWorldHelper.getWorld(50, -500));
        // An explosion cell counts as empty for falling stones.
        Assert.True(GameWorldHelper.isEmptyForStones(50, -500));
        Assert.True(GameWorldHelper.isEmptyInWorld(start.baseTeleportX, -start.baseTeleportY));
        // A base room cell is empty for the digger but not for stones, so stones do not fall into
        // a base.
        Assert.False(GameWorldHelper.isEmptyForStones(start.baseTeleportX, -start.baseTeleportY));
    }
}
