/*
 * Drives the game's own panels in the city and the mine through their click handlers, then checks
 * the player's state in PlayerController and GC.game. Shop, store, base and marketplace tests show
 * that a value is credited, built or unlocked only once its price or store payment is met, and is
 * left unchanged otherwise. Panels' button lists are read back with TestGame.activeIn. A frame is
 * run after opens and closes so the changes take effect before they are checked.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's panels as the game joins them: the HUD and the base shop, the store, the digger
/// lists, the backpack and the reward calendar.
/// </summary>
public class GameGuiTests
{
    /// <summary>
    /// The world scene's GameWorld with its bases, as InGameController finds it.
    /// </summary>
    private static BaseControllerScript addBases()
    {
        // The object is inactive while its components are added, so Unity holds back their Awake
        // until the object is activated.
        GameObject world = new GameObject("World");
        world.SetActive(false);
        GameWorld gameWorld = world.AddComponent<GameWorld>();
        gameWorld.baseContrl = world.AddComponent<BaseControllerScript>();
        // InGameController is given the world directly so the HUD and the shop can find its bases.
        InGameController.setGameWorld(gameWorld);
        return gameWorld.baseContrl;
    }

    [Fact]
    public void ShopButtonOfTheHudOpensRepairFuelSellWithTheBackpacksMinerals()
    {
        PhoneSC phone = TestGame.startGameScene();
        addBases();
        // Two of mineral 3 and one of mineral 7 give two sell rows, with "x 2" on the first.
        PlayerController.get().addMineralToBackpack((MineralType)3);
        PlayerController.get().addMineralToBackpack((MineralType)3);
        PlayerController.get().addMineralToBackpack((MineralType)7);

        // Standing in a built base shows the enter button only.
        UIController.updateVisibilityForBaseButtons(false, true);
        GameGUI hud = GameGUI.create();
        Assert.True(hud.shopButtonsScript.btnEnterBase.activeInHierarchy);
        Assert.False(hud.shopButtonsScript.btnBuildBase.activeInHierarchy);

        // Entering the base stops time, hides the game UI and opens the shop on its first tab.
        hud.onClickedEnterBase();
        Engine.RunFrames(1);

        Assert.False(phone.isGameUIOpened());
        Assert.Equal(0f, Time.timeScale);
        TORVOROGuiPanelInterface tab = GameShopUI.create().getTab(0);
        Assert.IsType<RepairFuelSellGUI>(tab);
        Assert.True(tab.gameObject.activeInHierarchy);
        List<BtnMineralSellScript> rows = TestGame.activeIn<BtnMineralSellScript>(tab);
        Assert.Equal(2, rows.Count);
        Assert.Equal((MineralType)3, rows[0].mineralID);
        Assert.Equal("x 2", rows[0].lCount.text);
        Assert.Equal((MineralType)7, rows[1].mineralID);

        // Closing the shop goes back to the game.
        GameShopUI.create().onClickClose();
        Engine.RunFrames(1);
        Assert.True(phone.isGameUIOpened());
    }

    [Fact]
    public void BuyingAPackInGemsIsAnsweredUnpaidAndCreditsNothingUnlessTheStorePaid()
    {
        TestGame.start();
        // openTab returns the container, so the cast gives the GemsGUI itself.
        GemsGUI gems = (GemsGUI)GemsGUI.create().onShow().openTab(0);
        long diamonds = GC.game().diamonds;

        // An unpaid pack and an unpaid multipack credit nothing, and the reward panel stays
        // hidden.
        gems.diamondPacks[1].onClickedBuy();
        gems.multiPacks[0].onClickedBuy();
        Assert.Equal(diamonds, GC.game().diamonds);
        Assert.False(GlobalRewardAchieveGUI.create().gameObject.activeSelf);

        Store.setPaidForTest(GameData.skiDiamondsPacks[1]);
        gems.diamondPacks[1].onClickedBuy();
        // Once the sku is paid, diamonds rise by diamondsPacks[1], with 0 as the default, and the
        // reward panel shows.
        Assert.Equal(diamonds + GC.Data.getIArrayValue("diamondsPacks", 1, 0), GC.game().diamonds);
        Assert.True(GlobalRewardAchieveGUI.create().gameObject.activeSelf);
    }

    [Fact]
    public void ChoosingAnotherDiggerInOurDiggersReportsItsIdToThePanelThatOpenedIt()
    {
        TestGame.start();
        // Two diggers are unlocked so there is a choice. CitySC must exist for
        // CitySC.get().openChooseMap to work.
        GC.digger(1).unlock();
        GC.digger(4).unlock();
        new GameObject("CitySC").AddComponent<CitySC>();
        ChoosePlayerAndMapGUI choose = CitySC.get().openChooseMap();

        choose.onClickedChangePlayer();
        OurDiggerListUI list = OurDiggerListUI.create();
        Assert.False(choose.gameObject.activeSelf);
        // It starts on the digger the panel had (4, the default) and offers the choice.
        Assert.Equal(TextsUtils.getDiggerName(4), list.diggerPanel.lDiggerName.text);
        Assert.True(list.btnChoose.activeSelf);

        // In this setup one step right moves from digger 4 to digger 1. Choosing closes the list
        // and returns to the panel that opened it, which now shows digger 1.
        list.onClickedRight();
        list.onClickedChoose();
        Assert.False(list.gameObject.activeSelf);
        Assert.True(choose.gameObject.activeSelf);
        Assert.Equal(TextsUtils.getDiggerName(1), choose.selectedDiggerPanel.lDiggerName.text);

        // The new game is played with the chosen digger.
        choose.onClickedLetsPlay();
        Assert.Equal(1, PlayerController.world().diggerSettingsId);
    }

    [Fact]
    public void BuildingABaseIsAnsweredLeftOnlyOnceEveryCostCanBePaid()
    {
        PhoneSC phone = TestGame.startGameScene();
        TORVORODialogButtonType? answer = null;
        BuildBaseGUI build = phone.openBuildBase();
        build.setDelegate((dialogId, dialog) => { answer = dialog; });

        // Without the resources, Build leaves the answer null and the panel open.
        build.onClickedBuild();
        Assert.Null(answer);
        Assert.True(build.gameObject.activeSelf);

        // Each cost of world part 0 is paid in. onShowUpdate runs before the second click, which
        // then answers Left and closes the panel.
        foreach (TypeValueData cost in GameData.getWorldPartFor(0).baseBuildCost)
        {
            GUtils.changeValueFor(cost.type, cost.needValue);
        }
        build.onShowUpdate();
        build.onClickedBuild();
        Assert.Equal(TORVORODialogButtonType.Left, answer);
        Assert.False(build.gameObject.activeSelf);
    }

    [Fact]
    public void BackpackFillsQuickSlotsThatTheHudUsesAndThrowsMineralsAway()
    {
        PhoneSC phone = TestGame.startGameScene();
        GameIds kit = GameIds.ActionRepairTools;
        // The kit's unlock id and its button id are its GameIds value less 200.
        GC.game().unlockActions((GameIds)((int)kit - 200));
        PlayerController.get().addActionNumberForId(kit, 2);
        PlayerController.get().addMineralToBackpack((MineralType)3);
        PlayerController.get().addMineralToBackpack((MineralType)3);
        GameBackpackUI bag = (GameBackpackUI)phone.openBackpack();

        // Choosing the kit puts it in the first empty quick slot.
        BtnBackpackActionsChoose choose = TestGame.activeIn<BtnBackpackActionsChoose>(bag).Find(b => b.getBtnId() == (int)kit - 200);
        // The kit goes into quick slot 0 because every slot starts empty.
        choose.onClickedButton();
        Assert.Equal(kit, PlayerController.get().getActiveUserActionForPos(0));

        // The HUD's slot uses one kit, which repairs.
        PlayerController.world().activeLife = 1;
        GameGUI.create().quickSlots[0].onClickedRemoveButton();
        Assert.True(PlayerController.world().activeLife > 1);
        Assert.Equal(1, PlayerController.get().getActionNumberForId(kit));

        // The backpack's slot button empties the slot; a mineral row throws one away.
        bag.slots[0].onClickedRemoveButton();
        Assert.Equal(GameIds.ActionNone, PlayerController.get().getActiveUserActionForPos(0));
        TestGame.activeIn<BtnBackpackMineral>(bag)[0].onRemoveItemIn();
        Assert.Equal(1, PlayerController.get().getMineralCountFor(3));
    }

    [Fact]
    public void RewardCalendarCreditsTheAvailableDayOnce()
    {
        TestGame.start();
        RewardGUI rewards = (RewardGUI)RewardGUI.create().onShow();
        RewardData day0 = GameData.getActiveRewardFor(0);
        long coins = GC.game().money;
        Assert.Equal((int)GameIds.Ico_Coins, day0.rewards_type);

        BtnRewardScript slot = TestGame.activeIn<BtnRewardScript>(rewards)[0];
        // The second claim credits nothing: money rises once by the day's value, and day 1 stays
        // locked.
        slot.onClickedClaim();
        slot.onClickedClaim();
        Assert.Equal(coins + day0.rewards_value, GC.game().money);
        Assert.Equal(RewardTypes.RewardClaimed, GC.game().getRewardsState(0));
        Assert.Equal(RewardTypes.RewardLocked, GC.game().getRewardsState(1));
    }

    [Fact]
    public void MarketplaceUnlocksADiggerOnlyWhenItIsPaid()
    {
        TestGame.start();
        PlayerListGUI market = (PlayerListGUI)PlayerListGUI.create().onShow();
        // One step right selects digger 1, whose diamond price is read next.
        market.onClickedRight();
        int price = (int)GC.diggerData(1).diggers_unlock_cost_diamonds;

        // Short of diamonds: the diamonds shop opens instead.
        market.onClickedBuy();
        Assert.False(GC.digger(1).isUnlocked());
        Assert.True(GemsGUI.create().gameObject.activeSelf);

        // Exactly the price is given, so the purchase leaves 0 diamonds and reveals the card
        // button.
        GC.game().diamonds = price;
        market.onClickedBuy();
        Assert.True(GC.digger(1).isUnlocked());
        Assert.Equal(0, GC.game().diamonds);
        Assert.True(market.btnShowCard.activeSelf);
    }
}
