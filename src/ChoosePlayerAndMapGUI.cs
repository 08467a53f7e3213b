using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChoosePlayerAndMapGUI : TORVOROGridGuiPanelInterface
{
    private int worldPart = -1;
    private MapWorldType mapType;
    private int playerID = -1;

    private List<GameObject> listOfGoals = new List<GameObject>();
    private List<GameObject> listOfMinerals = new List<GameObject>();

    public UIScrollView mainScroll;
    public LevelPanelScript selectedDiggerPanel;

    public BtnWorldGoalsScript oneGoalObj;
    public UIGrid goalGridPanel;

    public BtnMineralScript oneMineralObj;
    public UIGrid mineralGridPanel;

    public UIScrollView mineralScroll;
    public UIScrollView goalScroll;

    //Buttons
    public GameObject btnPlay;
    public GameObject btnContinue;
    public GameObject btnChangePlayer;
    public GameObject btnRestart;

    //Available digger
    public GameObject availableDigger;
    public GameObject noDigger;


    //Sprites to change
    public UI2DSprite spriteWorld;

    private int activePlayingPart = -1;
    private ArrayList availableMinerals;

    public UILabel tvTitle;

    public ChoosePlayerAndMapGUI() : base()
    {

    }

    public static ChoosePlayerAndMapGUI create()
    {
        ChoosePlayerAndMapGUI gui = TORVOROGuiPanelInterface.create<ChoosePlayerAndMapGUI>("Panels/City/ChooseWorldPartUI", "ChooseWorldPartUI");
        gui.removeDelegatesOnHide = false;
        return gui;
    }

    public int getSelectedWorldPart()
    {
        return worldPart;
    }

    public override void onShowUpdate()
    {
        removeDelegatesOnHide = false;
        this.createGridWith(GUtils.getWorldDataSize(), true);

        if(playerID == -1)
        {
            playerID = 4;
        }

        if (PlayerController.get() != null && PlayerController.world() != null)
        {
            activePlayingPart = PlayerController.world().worldPart;
        }

        updateGoalsFor(worldPart);
        updatePlayerData();

        goalGridPanel.repositionNow = true;
    }

    public void showCurrentMapAsActive()
    {
        if (PlayerController.get() != null && PlayerController.world() != null)
        {
            GC.get().worldID = PlayerController.world().world;
            updateActiveWorld();
            updateGoalsFor(PlayerController.world().worldPart);

            this.onShowUpdate();
        }

        this.updateGrid();
    }

    public void showNextMapAsActive()
    {
        if (PlayerController.get() == null || PlayerController.world() == null)
        {
            return;
        }

        activePlayingPart = PlayerController.world().worldPart;
        updateGoalsFor(activePlayingPart + 1);
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        if (!GUtils.isAvailableWorldDataFor(position))
        {
            newButton.SetActive(false);
            return;
        }

        newButton.SetActive(true);
        BtnPartWorldScript button = newButton.GetComponent<BtnPartWorldScript>();
        button.initAs(position, this);
        button.setAsSelected(worldPart == position ? true : false);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        if (!GUtils.isAvailableWorldDataFor(position))
        {
            updateButton.SetActive(false);
            return;
        }

        updateButton.SetActive(true);

        BtnPartWorldScript button = updateButton.GetComponent<BtnPartWorldScript>();
        button.refresh();
        button.setAsSelected(worldPart == position ? true : false);
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        updateGoalsFor(btnID);
    }

    private void updateGoalsFor(int setGoalsFor)
    {
        spriteWorld.nextSprite = FactorySprite.factory().cityWorldsSprites[GC.get().worldID];
        worldPart = setGoalsFor;

        if (worldPart < 0)
        {
            worldPart = 0;
        }

        bool isUnlocked = false;

        bool isPlayingWorld = true;

        if (PlayerController.get() != null && PlayerController.world() != null)
        {
            if (GC.get().worldID != PlayerController.world().world)
            {
                isPlayingWorld = false;
            }
        }

        if (activePlayingPart >= 0 && setGoalsFor == activePlayingPart && isPlayingWorld)
        {
            btnPlay.SetActive(false);
            btnContinue.SetActive(true);
            btnChangePlayer.SetActive(false);

            btnRestart.SetActive(true);

            if (PlayerController.world() != null)
            {
                selectedDiggerPanel.showLevel(PlayerController.world().diggerSettingsId);
                isUnlocked = GC.digger(PlayerController.world().diggerSettingsId).isUnlocked();
            }
            else
            {
                isUnlocked = GC.digger(playerID).isUnlocked();

                if (!isUnlocked)
                {
                    isUnlocked = GC.digger(4).isUnlocked();
                    playerID = 4;
                }
            }
        }
        else
        {
            btnPlay.SetActive(true);
            btnContinue.SetActive(false);
            btnRestart.SetActive(false);

            btnChangePlayer.SetActive(true);

            isUnlocked = GC.digger(playerID).isUnlocked();

            if (!isUnlocked)
            {
                isUnlocked = GC.digger(4).isUnlocked();
                playerID = 4;
            }

            updatePlayerData();
        }

        if (isUnlocked)
        {
            availableDigger.SetActive(true);
            noDigger.SetActive(false);
        }
        else
        {
            availableDigger.SetActive(false);
            noDigger.SetActive(true);

            btnPlay.SetActive(false);
            btnContinue.SetActive(false);
        }

        mineralScroll.ResetPosition();
        goalScroll.ResetPosition();

        updateAllGrids();
    }

    private void updateAllGrids()
    {
        this.updateGrid();

        WorldData currentWorld = GUtils.getWorldDataFor(worldPart);

        if (currentWorld == null)
        {
            return;
        }

        availableMinerals = currentWorld.getNonRepeatedAvailableMinerals();

        TORVOROGridGuiPanelInterface.createGridWith(this.goalGridPanel, this.oneGoalObj.gameObject, ref this.listOfGoals, currentWorld.availableGoals.Length);
        TORVOROGridGuiPanelInterface.createGridWith(this.mineralGridPanel, this.oneMineralObj.gameObject, ref this.listOfMinerals, availableMinerals.Count);

        TORVOROGridGuiPanelInterface.updateGridToCount(goalGridPanel, ref listOfGoals, currentWorld.availableGoals.Length,
         delegate (GameObject updateButton, int position)
         {
             if (currentWorld.availableGoals.Length <= position)
             {
                 updateButton.SetActive(false);
                 return;
             }

             updateButton.SetActive(true);

             BtnWorldGoalsScript button = updateButton.GetComponent<BtnWorldGoalsScript>();
             button.initAs(position, this);

             string value = null;

             if (worldPart == activePlayingPart)
             {
                 GoalData goal = currentWorld.getGoalFor(position);

                 if (goal.type == GameIds.Goal_Digger_Level)
                 {
                    value = "" + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + 1);
                 }
                 else
                 {
                     value = "" + PlayerController.world().getGoalValueFor(goal.getGoalValueAsID());
                 }

                 if (goal.type == GameIds.Goal_Dig_Deep)
                 {
                     int difference = worldPart * 1000;

                     value = "" + (PlayerController.world().getGoalValueFor(goal.getGoalValueAsID()) + difference);
                 }

             }

             //Special for editor when we have empty space
             SaveWorld savedW = PlayerController.world();
             if (savedW != null && savedW.worldPart == currentWorld.getFixedID() && savedW.world == currentWorld.currentWorldID)
             {
                button.updateActiveValue(value);
             }
             else
             {
                 button.updateActiveValue(string.Empty);
             }

         });

        TORVOROGridGuiPanelInterface.updateGridToCount(mineralGridPanel, ref listOfMinerals, availableMinerals.Count,
       delegate (GameObject updateButton, int position)
       {
           if (availableMinerals.Count <= position)
           {
               updateButton.SetActive(false);
               return;
           }

           updateButton.SetActive(true);

           BtnMineralScript button = updateButton.GetComponent<BtnMineralScript>();
           button.initAs(position, this);
       });

        mineralGridPanel.enabled = true;
        goalGridPanel.enabled = true;
    }


    private void updatePlayerData()
    {
        selectedDiggerPanel.showLevel(playerID);
        tvTitle.text = TORVOROLoc.Get("worldsui_world_" + GC.get().worldID);
    }

    public void onClickedLetsPlay()
    {
#if UNITY_IPHONE
        HeightData.useNewHeightData = true;
#endif

        if (!TORVOROFilesUtils.ExistSave("gameSave", "saves/"))
        {
            GC.get().startNewGame((World)(byte)GC.get().worldID, worldPart, mapType, playerID);
            return;
        }

        DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_start_new_game_when_we_have_old"), TORVOROLoc.Get("global_warning"), (dialogId, dialog) =>
        {
            if (dialog == TORVORODialogButtonType.Yes)
            {
                GC.get().startNewGame((World)(byte)GC.get().worldID, worldPart, mapType, playerID);
            }
        });
    }

    public void onClickedRestartGame()
    {
        DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_start_new_game_when_we_have_old"), TORVOROLoc.Get("global_warning"), (dialogId, dialog) =>
        {
            if (dialog == TORVORODialogButtonType.Yes)
            {
                #if UNITY_IPHONE
                HeightData.useNewHeightData = true;
                #endif
                
                TORVOROFilesUtils.DeleteSave("gameSave", "saves/");
                PlayerController.get().clearWorld();
                activePlayingPart = -1;

                updateGoalsFor(worldPart);

                btnPlay.SetActive(true);
                btnContinue.SetActive(false);
                btnRestart.SetActive(false);
                btnChangePlayer.SetActive(true);

                this.updateGrid();
            }
        });
    }

    public void onClickedContinue()
    {
        GC.get().loadOurGame();
    }

    public void onClickedChangePlayer()
    {
        OurDiggerListUI panel = CitySC.get().openOurDiggers();
        panel.setAsWithReturn(playerID);
        panel.setDelegateWithReturn((dialogId, dialog, returnObj) =>
        {
            if(dialog == TORVORODialogButtonType.Yes)
            {
                playerID = (int)returnObj;
            }
            this.onShow(); 
        });
    }

    public void onClickedChangeWorld()
    {
        this.mainScroll.ResetPosition();
        this.onHide();
        WorldGUI.create().onShow().setDelegateWithReturn(
            delegate (int dialogId, TORVORODialogButtonType dialogReturnType, object returnObj) { if (dialogReturnType == TORVORODialogButtonType.Yes) { int worldID = (int)returnObj; if (worldID != GC.get().worldID) { GC.get().worldID = worldID; updateActiveWorld(); TORVOROSyncThread.onPostStart(100, delegate { this.mineralScroll.ResetPosition(); }); } } this.onShow(); this.mainScroll.ResetPosition(); });
    }

    private void updateActiveWorld()
    {
        tvTitle.text = TORVOROLoc.Get("worldsui_world_" + GC.get().worldID);

        GC.get().reloadDataForNewWorld(GC.get().worldID);
        this.updateGridToCount(GUtils.getWorldDataSize());
        this.updateGrid();

        worldPart = 0;

        updateGoalsFor(worldPart);
        updatePlayerData();
        updateAllGrids();

        this.mainScroll.ResetPosition();
        this.mineralScroll.ResetPosition();
    }
}
