using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 11-16 played as the host plays them (Program.run: the player's taps): buying items in a
/// base, using them from a quick slot in the mine, teleports, navigation and the boss.
/// </summary>
public class JobsActionsTests
{
    /// <summary>
    /// Carves an empty cell (x, y) on two rows of ground, with empty cells above, and takes the
    /// digger there.
    /// </summary>
    private static void moveDiggerTo(int x, int y)
    {
        for (int up = 0; up < 4; up++)
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y + up);
        }
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y - 1);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y - 2);
        InGameController.get().teleportPlayerTo(x, -y);
        Engine.RunSeconds(1f);
    }

    /// <summary>Puts count items in quick slot 0.</summary>
    private static void putInSlot(GameIds item, int count)
    {
        PlayerController.get().addActionNumberForId(item, count);
        PlayerController.get().setActiveUserActionForPos(0, item);
    }

    private static Player digger()
    {
        return InGameController.getPlayer();
    }

    [Fact]
    public void ItemsBoughtInTheBaseShopCostLessPerLevelAreConvertedFromDiamondsWhenShortAndStopWhenFull()
    {
        TestGame.play(0);
        PlayerController pc = PlayerController.get();
        GC.game().unlockActions((GameIds)0);
        GC.game().money = 250;
        GC.game().diamonds = 10;
        TestGame.tap("BtnEnterBase OnClick");
        TestGame.tap("GameShopUI openTab 1");

        // Dynamite costs 100 coins at level 0, 10% less at level 1.
        TestGame.tap("BtnBuyAction0/Buy OnClick");
        Assert.Equal(150, GC.game().money);
        Assert.Equal(1, pc.getActionNumberForId(GameIds.ActionDynamite));
        GC.game().updateActionWithId((GameIds)0);
        TestGame.tap("BtnBuyAction0/Buy OnClick");
        Assert.Equal(60, GC.game().money);

        // Short of coins: the convert dialog takes every coin and the rest in diamonds.
        TestGame.tap("BtnBuyAction0/Buy OnClick");
        Assert.Equal(2, pc.getActionNumberForId(GameIds.ActionDynamite));
        TestGame.tap("DialogConvertUI onClickedBuy");
        Assert.Equal(0, GC.game().money);
        Assert.True(GC.game().diamonds < 10);
        Assert.Equal(3, pc.getActionNumberForId(GameIds.ActionDynamite));

        // Four items fill the starting digger: a fifth is refused with a message, and nothing is paid.
        pc.addActionNumberForId(GameIds.ActionRepairTools, 1);
        GC.game().money = 1000;
        TestGame.tap("BtnBuyAction0/Buy OnClick");
        Assert.Equal(1000, GC.game().money);
        Assert.Equal(3, pc.getActionNumberForId(GameIds.ActionDynamite));
        Assert.NotNull(GameObject.Find("DialogOK"));
    }

    [Fact]
    public void DynamiteFromAQuickSlotIsLaidUnderTheDiggerAndBlastsTheFloorAfterItsFuse()
    {
        SaveWorld w = TestGame.play(0);
        putInSlot(GameIds.ActionDynamite, 1);

        // In base 0 the floor is the base's: nothing is laid and the item stays.
        TestGame.tap("Slot0 onClickedRemoveButton");
        Assert.Equal(1, PlayerController.get().getActionNumberForId(GameIds.ActionDynamite));

        moveDiggerTo(50, -10);
        TestGame.tap("Slot0 onClickedRemoveButton");
        Assert.Equal(0, PlayerController.get().getActionNumberForId(GameIds.ActionDynamite));
        Assert.Equal(MineralType.MineralMine_0, GameWorldHelper.getWorld(50, -11));
        Engine.RunSeconds(0.5f);
        Assert.Equal(-10, digger().getPlayerFieldY());

        // The digger flies up out of reach; the blast takes the floor in a plus shape.
        float life = w.activeLife;
        TestGame.tap("Top OnPress true");
        Engine.RunSeconds(4.5f);
        TestGame.tap("Top OnPress false");
        Assert.True(GameWorldHelper.isEmptyInWorld(50, -11));
        Assert.True(GameWorldHelper.isEmptyInWorld(49, -11));
        Assert.True(GameWorldHelper.isEmptyInWorld(50, -12));
        Assert.Equal(life, w.activeLife);
    }

    [Fact]
    public void ABuiltTeleportOffersTheTeleportButtonAndLinksItWithTheBases()
    {
        SaveWorld w = TestGame.play(0);
        GameObject teleportButton = GameGUI.create().shopButtonsScript.btnTeleport;
        moveDiggerTo(50, -10);
        Assert.False(teleportButton.activeSelf);

        putInSlot(GameIds.ActionStationTeleport, 1);
        TestGame.tap("Slot0 onClickedRemoveButton");
        Assert.Equal(MineralType.MineralTeleport, GameWorldHelper.getWorld(50, -11));
        Assert.True(w.baseBuildings[5].isBuild);
        Engine.RunSeconds(0.5f);
        Assert.True(teleportButton.activeSelf);

        // To base 0, then back onto the teleport.
        // To base 0, where the teleport button doesn't show; from a second teleport back to the first.
        TestGame.tap("BtnTeleport OnClick");
        TestGame.tap("Base0 onClickedButton");
        Engine.RunSeconds(1f);
        Assert.Equal(w.baseBuildings[0].baseTeleportX, digger().getPlayerFieldX());
        Assert.Equal(-w.baseBuildings[0].baseTeleportY, digger().getPlayerFieldY());
        Assert.False(teleportButton.activeSelf);

        moveDiggerTo(60, -10);
        putInSlot(GameIds.ActionStationTeleport, 1);
        TestGame.tap("Slot0 onClickedRemoveButton");
        Engine.RunSeconds(0.5f);
        TestGame.tap("BtnTeleport OnClick");
        TestGame.tap("Teleport0 onClickedButton");
        Engine.RunSeconds(1f);
        Assert.Equal(50, digger().getPlayerFieldX());
        Assert.Equal(-10, digger().getPlayerFieldY());
        Assert.True(teleportButton.activeSelf);

        // An unbuilt base is listed but goes nowhere.
        TestGame.tap("BtnTeleport OnClick");
        TestGame.tap("Base1 onClickedButton");
        Engine.RunSeconds(1f);
        Assert.Equal(50, digger().getPlayerFieldX());
    }

    [Fact]
    public void NavigationIsPaidPointsToTheBaseUntilArrivalAndCanBeStopped()
    {
        SaveWorld w = TestGame.play(0);
        BuildData start = w.baseBuildings[0];
        moveDiggerTo(start.baseTeleportX + (start.baseTeleportX > 50 ? -8 : 8), -10);
        GC.game().money = 500;
        TestGame.tap("GameUI onClickedNavigation");
        NavigationGUI navigation = NavigationGUI.create();

        // The puzzle finder needs a higher player level: nothing is paid.
        navigation.grid.transform.GetChild(5).GetComponent<BtnNavigationScript>().onClickedNavItem();
        Assert.Equal(500, GC.game().money);

        TestGame.tap("Btn1 onClickedNavItem");
        Assert.Equal(400, GC.game().money);
        Engine.RunSeconds(1f);
        Assert.Equal(CompasType.compasFindNearBase, w.compasType);
        PlayerNavigationScript arrow = GameGUI.create().GetComponentInChildren<PlayerNavigationScript>();
        Assert.True(int.Parse(arrow.tvDistance.text) > 2);

        // Stopped from the working button: a yes/no question.
        TestGame.tap("GameUI onClickedNavigation");
        navigation.grid.transform.GetChild(1).GetComponent<BtnNavigationScript>().onClickedStopNavWorking();
        TestGame.tap("DialogYesNo onClickedYes");
        Assert.Equal(CompasType.compasNone, w.compasType);

        // Turned on again, it switches off once the digger is at the base.
        TestGame.tap("Btn1 onClickedNavItem");
        Engine.RunSeconds(1f);
        InGameController.get().teleportPlayerTo(start.baseTeleportX, start.baseTeleportY);
        Engine.RunSeconds(2f);
        Assert.Equal(CompasType.compasNone, w.compasType);
    }

    [Fact]
    public void BombsUsedInTheCageKillTheBossAndTheWayOutIsSealedForGood()
    {
        SaveWorld w = TestGame.play(10);
        putInSlot(GameIds.ActionBomb, 4);
        InGameController.get().teleportPlayerTo(30, 105);
        Engine.RunSeconds(1.5f);
        BossController boss = BossCageController.getBossController();
        Assert.True(boss.isFighting());

        for (int i = 0; i < 3; i++)
        {
            TestGame.tap("Slot0 onClickedRemoveButton");
        }
        Assert.False(boss.isFighting());
        Assert.True(w.getBossData().wasBossKilled);
        Assert.Equal(1, w.getGoalValueFor(GameIds.Goal_Beat_Boss - GameIds.Goal_Dig_Deep));

        // Dead, its body doesn't hurt the digger that stands against it.
        float life = w.activeLife;
        boss.transform.position = new Vector3(digger().getPlayerPosX() + 1.2f, digger().getPlayerPosY(), 0);
        Engine.RunSeconds(5f);
        Assert.Equal(life, w.activeLife);

        // With the boss dead a bomb has nothing to hit and the cage floor takes none.
        TestGame.tap("Slot0 onClickedRemoveButton");
        Assert.Equal(1, PlayerController.get().getActionNumberForId(GameIds.ActionBomb));

        InGameController.get().teleportPlayerTo(30, 10);
        Engine.RunSeconds(2f);
        Assert.Equal(MineralType.MineralImmortal_Base, GameWorldHelper.getWorld(5, -99));
    }
}
