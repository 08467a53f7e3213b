using UnityEngine;

/// <summary>
/// The in-game HUD: the life and fuel bars, the console, the four quick slots and the buttons that
/// pause the game and open the game panels. While it is hidden the game is frozen (PhoneSC).
/// </summary>
public class GameGUI : TORVOROGuiPanelInterface
{
    public ShopButtonsScript shopButtonsScript;
    public InGameAnimControllerScript inGameAnimations;
    /// <summary>
    /// The backpack button, which opens the player menu; the game tutorial points at it.
    /// </summary>
    public GameObject tutorialBackpack;
    /// <summary>
    /// The four quick slots; btnID is the slot.
    /// </summary>
    public BtnBackpackActions[] quickSlots;
    /// <summary>
    /// The boss's life bar, which the boss keeps up to date.
    /// </summary>
    public BossLifeScript bossLife;

    public static GameGUI create()
    {
        return TORVOROGuiPanelInterface.create<GameGUI>("Panels/Game/GameUI", "GameUI");
    }

    public override void onShowUpdate()
    {
        refreshQuickSlots();
    }

    private void refreshQuickSlots()
    {
        for (int i = 0; i < quickSlots.Length; i++)
        {
            quickSlots[i].initAs(i, this);
        }
    }

    #region Buttons

    public void onClickedPause()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openPause());
    }

    /// <summary>
    /// The player menu resumes the game itself when it closes.
    /// </summary>
    public void onClickedUserPanel()
    {
        UIController.getUI().pauseGame();
        UIController.getUI().openUserPanel();
    }

    public void onClickedBackpack()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openBackpack());
    }

    public void onClickedNavigation()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openNavigation());
    }

    public void onClickedCoins()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openCoins());
    }

    public void onClickedDiamonds()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openDiamonds());
    }

    public void onClickedPills()
    {
        UIController.getUI().pauseGame();
        resumeOnClose(UIController.getUI().openPills());
    }

    /// <summary>
    /// The base's own controller pauses, opens the shop and resumes when it closes.
    /// </summary>
    public void onClickedEnterBase()
    {
        DailyTaskUtils.updateTaskOpenBase();
        FactorySound.factory().playEnterShop();
        InGameController.getGameWorld().baseContrl.goInsideBase();
    }

    public void onClickedBuildBase()
    {
        InGameController.getGameWorld().baseContrl.goBuildBase();
    }

    public void onClickedTeleport()
    {
        UIController.getUI().pauseGame();
        UIController.getUI().hideAllUI();
        TeleportGUI.create((dialogId, dialog) =>
        {
            UIController.getUI().resumeGame();
        }).onShow();
    }

    private void resumeOnClose(TORVOROGuiPanelInterface panel)
    {
        panel.setDelegate((dialogId, dialog) =>
        {
            UIController.getUI().resumeGame();
        });
    }

    #endregion

    /// <summary>
    /// A quick slot's button sends 10: the action in that slot is used.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        if (actionID != 10)
        {
            return;
        }
        GameIds action = PlayerController.get().getActiveUserActionForPos(btnID);
        if (PlayerController.get().getNumberOfActionsForActiveUserActionForPos(btnID) <= 0)
        {
            return;
        }
        if (!useOnMap(action))
        {
            return;
        }
        PlayerController.get().useAction(action);
        GC.updateUsedActionsStatsFor(action);
        Player.lastUsedAction = action;
        refreshQuickSlots();
    }

    /// <summary>
    /// The items that act on the map are placed in the cell below the digger (its own cell holds
    /// the digger, and a solid tile there would push it out): a teleport, a holder when that cell
    /// is empty, and explosives as a mine that goes off after its fuse (dynamite in a plus shape,
    /// the bombs 3x3), or at the boss in its cage. A base floor or a cage wall below takes
    /// nothing. Kits, the parachute and the shields need nothing here. False when the item cannot
    /// be used now.
    /// </summary>
    private bool useOnMap(GameIds action)
    {
        Player player = InGameController.getPlayer();
        int x = player.getPlayerFieldX();
        int y = player.getPlayerFieldY() - 1;
        bool immortal = GameWorldHelper.isImmortal(GameWorldHelper.getWorld(x, y));
        switch (action)
        {
            case GameIds.ActionTeleport:
            case GameIds.ActionStationTeleport:
                if (immortal || !PlayerController.world().buildTeleportAt(x, -y))
                {
                    return false;
                }
                GameWorldHelper.updateWorld(MineralType.MineralTeleport, x, y);
                FactorySound.factory().playBuildTeleport();
                return true;
            case GameIds.ActionWoodenHoler:
            case GameIds.ActionMetalHolder:
                if (!GameWorldHelper.isEmptyInWorld(x, y))
                {
                    return false;
                }
                GameWorldHelper.updateWorld(action == GameIds.ActionWoodenHoler ? MineralType.MineralWoodenHolder : MineralType.MineralMetalHolder, x, y);
                return true;
            case GameIds.ActionDynamite:
            case GameIds.ActionBomb:
            case GameIds.ActionMegaBomb:
                if (BossCageController.isBossMode() && BossCageController.getBossController().isFighting())
                {
                    // In the cage they are the digger's boss bombs: they hit the boss by the item's
                    // actions_boss_hit at its level.
                    player.playBossBombs();
                    BossCageController.getBossController().hitBoss(GameData.getInt(GameData.getActionFor((int)action).actions_boss_hit, PlayerController.get().getActionLevelFor(action)));
                    return true;
                }
                if (immortal)
                {
                    return false;
                }
                GameWorldHelper.updateWorld(action == GameIds.ActionDynamite ? MineralType.MineralMine_0 : MineralType.MineralMine_1, x, y);
                return true;
            case GameIds.ActionLaser:
            case GameIds.ActionGoldenDrill:
                return false;
        }
        return true;
    }
}
