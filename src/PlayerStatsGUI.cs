/*
 * Shows progress in the current world part. It has one goal button per available goal, a
 * finished/all goals label, the digger level, and a finish-world button that is enabled only when
 * the player can finish. The goal count is read once in onAwake and sets the grid size through
 * getCountOfGrid. Changing the digger opens the owned-digger list; on OK it stores the new id,
 * restarts the player, recounts the digger settings, saves, and returns to the game GUI.
 */
using UnityEngine;

public class PlayerStatsGUI : TORVOROVerticalGridGuiPanelInterface
{
    public LevelPanelScript lvlPanelScript;
    public DiggerButton btnFinishWorld;

    public UILabel lFinishedGoalsAllGoals;

    private WorldData activeWorldData;
    private int availableGoals;

    public override void onAwake(TORVOROData data)
    {
        activeWorldData = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        // The count is cached here, so later changes to the world's goals are not picked up while
        // this panel exists.
        availableGoals = activeWorldData.availableGoals.Length;
        createGrid();
        updateGrid();
    }

    public override void onShowLateUpdate()
    {
        updateGrid();
        refreshGrid();
    }

    public override int getCountOfGrid()
    {
        return availableGoals;
    }

    public override void onShowUpdate()
    {
        if (PlayerController.get().canFinishWorld())
        {
            btnFinishWorld.enableBtn();
        }
        else
        {
            btnFinishWorld.disableBtn();
        }

        int finishedGoals = PlayerController.get().alreadyFinishedGoalsNumber();
        int allGoals = activeWorldData.availableGoals.Length;
        // For example, 3 finished out of 5 goals shows "3 / 5". The leading emptyString makes the
        // integers join as text.
        lFinishedGoalsAllGoals.text = TORVOROUtils.emptyString + finishedGoals + " / " + allGoals;

        refreshDiggerCostAndLevels();
        refreshGrid();
    }

    private void refreshDiggerCostAndLevels()
    {
        //Current Digger
        if (PlayerController.world() == null)
        {
            return;
        }
        lvlPanelScript.showLevel(PlayerController.world().diggerSettingsId);

        updateCounters();
    }

    public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        //return if we create more buttons than is number of new goals
        if (position >= availableGoals)
        {
            newButton.gameObject.SetActive(false);
            return;
        }
        newButton.gameObject.SetActive(true);

        // The cast expects every goal button to be a BtnWorldGoalCurrentValueScript; any other
        // type throws InvalidCastException.
        BtnWorldGoalCurrentValueScript worldGoal = (BtnWorldGoalCurrentValueScript)newButton;
        worldGoal.initAs(position, this);
    }

    public void onClickedChangeDigger()
    {
        OurDiggerListUI ourDiggers = UIController.getUI().openOurDiggers();
        ourDiggers.destroyOnHide = true;
        ourDiggers.setAsWithReturn(PlayerController.world().diggerSettingsId);
        ourDiggers.setDelegateWithReturn((dialogId, dialog, returnObj) =>
        {
            if (dialog == TORVORODialogButtonType.DialogOK)
            {
                //Set digger
                int newDiggerId = (int)returnObj;
                // The byte cast keeps only the low 8 bits of the id.
                PlayerController.world().diggerSettingsId = (byte)newDiggerId;

                TORVOROAnalytics.onEvent("changed digger in game");
                // The order matters: the player restarts with the new id, then the delegates and
                // digger settings are recounted, and both config and game are saved before the
                // game GUI returns and play resumes.
                InGameController.get().restartPlayerAfterDeath(PlayerController.world(), false);
                InGameController.get().initDelegatesAndRecountDiggerSettings();
                GC.get().saveConfig();
                GC.get().forceSaveGame();

                GameGUI.create().onShow();
                GameSC.get().resumeGame();
            }
            else
            {
                // Any result other than OK reopens the user UI on its first tab.
                GameUserUI.create().onShow().openTab(0);
            }
        });
    }

    public void onClickedNewWorlds()
    {
        UIController.getUI().openFinish();
    }

    public void onClickedOpenDiggerDetails()
    {
        // Scene 1 is loaded with the active player card queued to open in the city, but only from
        // checkIfItIsBossMode's callback.
        GC.get().checkIfItIsBossMode(()=>
        {
            GC.get().needToOpenInCity = ToOpenInCityIds.ACTIVE_PLAYER_CARD;
            GC.get().onLoadScene(1, true);
        });
    }

    public void onShowDiggerTooltip()
    {
        PlayerTooltip.showPlayerTooltip(PlayerController.world().diggerSettingsId, false);
    }
}
