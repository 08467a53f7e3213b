using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 6-10 played in the mine as the game joins it (the host's scenes, taps sent as the host sends
/// them): digging, driving and flying; hazards; death and respawn; a base's shop; building a base.
/// </summary>
public class JobsMineTests
{
    private static readonly float box = GC.worldBoxSize.x;

    /// <summary>
    /// A new run of mission 0 with digger 4, played in the game scene after its tutorials were seen,
    /// the digger starting in cell (x, y) with ground around it.
    /// </summary>
    private static SaveWorld play(int x, int y)
    {
        SaveWorld w = TestGame.newRun(0);
        for (int dx = -1; dx <= 1; dx++)
        {
            for (int dy = -3; dy <= 3; dy++)
            {
                GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x + dx, y + dy);
            }
        }
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
        w.diggerPosX = (x + 0.5f) * box;
        w.diggerPosY = (y - 0.5f) * box;
        Engine.RunSeconds(2f);
        return w;
    }

    /// <summary>Holds an arrow of the HUD for that many seconds.</summary>
    private static void hold(string arrow, float seconds)
    {
        TestGame.tap(arrow + " OnPress true");
        Engine.RunSeconds(seconds);
        TestGame.tap(arrow + " OnPress false");
    }

    /// <summary>Holds the arrow until the cell at depth y is dug, then lets the digger land.</summary>
    private static void dig(string arrow, int y)
    {
        hold(arrow, PlayerController.get().getCountedDigTime(y, false) + 0.15f);
        Engine.RunSeconds(1f);
    }

    [Fact]
    public void drivingIntoATreasureDigsItOutFlyingLiftsTheDiggerAndPauseSavesWhereItIs()
    {
        SaveWorld w = play(50, -10);
        GameWorldHelper.updateWorld(MineralType.MineralChest, 51, -10);
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 51, -9);
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 51, -8);
        GameWorldHelper.updateWorld(MineralType.MineralImmortal, 52, -10);
        long treasures = GC.game().foundTreasures;
        Player player = InGameController.getPlayer();
        // Away from the bases the HUD offers no shop.
        Assert.False(GameGUI.create().shopButtonsScript.btnEnterBase.activeInHierarchy);

        hold("Right", PlayerController.get().getCountedDigTime(-10, false) + 0.6f);
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(51, -10));
        Assert.Equal(1, PlayerController.get().getMineralCountFor((int)MineralType.MineralChest));
        Assert.Equal(treasures + 1, GC.game().foundTreasures);
        Assert.Equal(51, player.getPlayerFieldX());

        float y = player.getPlayerPosY();
        float fuel = w.activeFuel;
        hold("Top", 0.5f);
        Assert.True(player.getPlayerPosY() > y + 0.5f);
        Assert.True(w.activeFuel < fuel);
        Engine.RunSeconds(1.5f);

        // Pause saves the run: the dug cell, the backpack and where the digger is.
        TestGame.tap("GameUI onClickedPause");
        Vector3 at = player.transform.position;
        PlayerController.get().load();
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(51, -10));
        Assert.Equal(1, PlayerController.get().getMineralCountFor((int)MineralType.MineralChest));
        Assert.Equal(at.x, PlayerController.world().diggerPosX, 2);
        Assert.Equal(at.y, PlayerController.world().diggerPosY, 2);
    }

    [Fact]
    public void gasReleasedByADigBesideItHitsOnceTheShieldFirstThenLifeLessTheArmour()
    {
        SaveWorld w = play(50, -10);
        GC.Data.addIArray("damageFromGasMinMax", new[] { 30, 30 });
        GameWorldHelper.updateWorld(MineralType.MineralGas_0, 51, -11);
        PlayerController.get().setAura(GameIds.ActionArmorGas, 50);

        dig("Bottom", -11);
        Assert.Equal(-11, InGameController.getPlayer().getPlayerFieldY());
        Assert.Equal(100f, w.activeLife);
        Assert.Equal(20, PlayerController.get().getAura(GameIds.ActionArmorGas));

        // No shield left and gas armour at level 1 (10 %).
        PlayerController.get().setAura(GameIds.ActionArmorGas, 0);
        GC.digger().upgradeLevels[(int)GameIds.Ico_Armor_Gas] = 1;
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 50, -12);
        GameWorldHelper.updateWorld(MineralType.MineralImmortal, 50, -13);
        GameWorldHelper.updateWorld(MineralType.MineralGas_0, 49, -12);
        dig("Bottom", -12);
        Assert.Equal(-12, InGameController.getPlayer().getPlayerFieldY());
        Assert.Equal(73f, w.activeLife, 3);

        // A shield smaller than the hit takes its part, and the rest gets through.
        PlayerController.get().setAura(GameIds.ActionArmorGas, 20);
        InGameController.getPlayer().hitToGas();
        Assert.Equal(66f, w.activeLife, 3);
        Assert.Equal(0, PlayerController.get().getAura(GameIds.ActionArmorGas));
    }

    [Fact]
    public void aStoneFallingIntoTheDiggersCellKillsIt()
    {
        SaveWorld w = play(50, -10);
        GameWorldHelper.updateWorld(MineralType.MineralStone_0, 50, -9);
        Engine.RunSeconds(3.5f);
        Assert.Equal(MineralType.MineralStone_0, GameWorldHelper.getWorld(50, -10));
        Assert.Equal(0f, w.activeLife);
        Assert.True(InGameController.getPlayer().isPlayerDead());
    }

    [Fact]
    public void afterDeathDiamondsRespawnInPlaceAndClosingTheOfferSendsTheDiggerToTheBaseWithLosses()
    {
        SaveWorld w = play(50, -10);
        GC.game().diamonds = 100;
        GC.game().money = 1000;
        PlayerController.get().addMineralToBackpack((MineralType)3);
        int deaths = PlayerPrefs.GetInt("userDeathToday", 1);
        Player player = InGameController.getPlayer();

        w.activeLife = 0;
        Engine.RunSeconds(2f);
        Assert.True(RespawnGUI.create().gameObject.activeSelf);
        TestGame.tap("RespawnUI onClickedRespawn");
        Engine.RunSeconds(1f);
        Assert.Equal(100 - GC.Data.getInt("diamondRespawnCost"), GC.game().diamonds);
        Assert.Equal(deaths + 1, PlayerPrefs.GetInt("userDeathToday"));
        Assert.Equal(100f, w.activeLife);
        Assert.Equal(1, PlayerController.get().getCurrentMineralCapacity());
        Assert.True(player.isReadyToPlay());
        Assert.Equal(50, player.getPlayerFieldX());
        Assert.Equal(-10, player.getPlayerFieldY());

        w.activeLife = 0;
        Engine.RunSeconds(2f);
        TestGame.tap("RespawnUI onClickClose");
        Engine.RunSeconds(1f);
        Assert.Equal(900, GC.game().money);
        Assert.Equal(0, PlayerController.get().getCurrentMineralCapacity());
        Assert.Equal(100f, w.activeLife);
        Assert.True(player.isReadyToPlay());
        // Back at the start base's position: the middle of the base room, on the edge between two
        // columns, so the position is compared and not the column (float rounding picks either).
        BuildData start = w.baseBuildings[0];
        Assert.Equal(start.getWorldPosition().x, player.getPlayerPosX(), 2);
        Assert.Equal(-start.baseTeleportY, player.getPlayerFieldY());
    }

    [Fact]
    public void inTheStartBaseTheShopSellsRefuelsForCoinsAndRepairsForDiamondsWhenCoinsRunShort()
    {
        SaveWorld w = TestGame.play(0);
        Assert.True(GameGUI.create().shopButtonsScript.btnEnterBase.activeInHierarchy);
        PlayerController pc = PlayerController.get();
        for (int i = 0; i < 10; i++)
        {
            pc.addMineralToBackpack((MineralType)3);
        }
        long value = (long)pc.getAllNonZeroMineralsValue();
        GC.game().money = 0;
        GC.game().diamonds = 100;
        w.activeFuel = 30;
        w.activeLife = 50;
        long fuelPrice = GUtils.recountFuelPrice(30);

        TestGame.tap("BtnEnterBase OnClick");
        TestGame.tap("RepairFuelSell onClickedSellAllMinerals");
        Assert.Equal(value, GC.game().money);
        Assert.Equal(0, pc.getCurrentMineralCapacity());
        TestGame.tap("RepairFuelSell onClickedRefill");
        Assert.Equal(60f, w.activeFuel);
        Assert.Equal(value - fuelPrice, GC.game().money);

        // Too few coins for the repair: the diamonds dialog pays half the full cost for half the life.
        Assert.True(GC.game().money < GUtils.recountLifePrice(50));
        TestGame.tap("RepairFuelSell onClickedRepair");
        TestGame.tap("DialogBuyFuelAndLife onClickedBuyLife");
        Assert.Equal(100f, w.activeLife);
        Assert.Equal(100 - GC.Data.getIArrayValue("fastRepairRefillCost", 0) / 2, GC.game().diamonds);

        pc.load();
        Assert.Equal(100f, PlayerController.world().activeLife);
        Assert.Equal(60f, PlayerController.world().activeFuel);
    }

    [Fact]
    public void buildingTheBaseTheDiggerReachedPaysItsCostsAndSavesItBuilt()
    {
        SaveWorld w = TestGame.play(0);
        BuildData slot = w.baseBuildings[1];
        InGameController.get().teleportPlayerTo(slot.baseTeleportX, slot.baseTeleportY);
        Engine.RunSeconds(2f);
        GameGUI hud = GameGUI.create();
        Assert.True(hud.shopButtonsScript.btnBuildBase.activeInHierarchy);
        TypeValueData[] costs = GameData.getWorldPartFor(0).baseBuildCost;
        foreach (TypeValueData cost in costs)
        {
            GUtils.changeValueFor(cost.type, cost.needValue);
        }

        GC.get().saveConfig();

        TestGame.tap("BtnBuildBase OnClick");
        TestGame.tap("DialogBuildBaseUI onClickedBuild");
        Assert.True(slot.isBuild);
        Assert.Equal(0, GC.game().money);
        Assert.Equal(0, PlayerController.get().getCurrentMineralCapacity());
        Assert.Equal(1, w.goals[GameIds.Goal_Build_Bases - GameIds.Goal_Dig_Deep]);
        Engine.RunSeconds(0.5f);
        Assert.True(hud.shopButtonsScript.btnEnterBase.activeInHierarchy);

        PlayerController.get().load();
        Assert.True(PlayerController.world().baseBuildings[1].isBuild);
        TestGame.restart();
        Assert.Equal(0, GC.game().money);
    }
}
