using UnityEngine;

/// <summary>
/// Shown when every goal of the world part being played is reached: finishing passes the world
/// part, which unlocks the next one, and pays the goals' experience the first time; then the
/// player goes back to the city to pick the next one.
/// </summary>
public class FinishWorldGUI : TORVOROGuiPanelInterface
{
    public UILabel lMissionTitle;
    public IcoValueScript icoValueExp;
    public GameObject btnFinish;
    public GameObject btnGoToCity;

    private WorldData worldData;
    private long expToAdd;

    public static FinishWorldGUI create()
    {
        return TORVOROGuiPanelInterface.create<FinishWorldGUI>("Panels/Game/FinishWorldUI", "FinishWorldUI");
    }

    public override void onShowUpdate()
    {
        worldData = GUtils.getWorldDataFor(PlayerController.world().worldPart);
        expToAdd = 0;
        for (int i = 0; i < worldData.availableGoals.Length; i++)
        {
            expToAdd += worldData.availableGoals[i].experience;
        }
        lMissionTitle.text = TORVOROLoc.Get("chooseworldpartui_mission_title") + " " + (worldData.getFixedID() + 1);
        icoValueExp.initAs(GameIds.Ico_Exp, expToAdd);
        btnFinish.SetActive(!GC.game().isLevelPassed(worldData.ID));
        btnGoToCity.SetActive(GC.game().isLevelPassed(worldData.ID));
    }

    public void onClickedFinish()
    {
        FactorySound.factory().playWinGame();
        GC.game().setLevelAsPassed(worldData.ID);
        // A level-up raised by the experience shows its own panel over this one.
        GUtils.changeValueFor(GameIds.Ico_Exp, expToAdd);
        GC.get().saveConfig();
        btnFinish.SetActive(false);
        btnGoToCity.SetActive(true);
    }

    public void onClickedGoToCity()
    {
        GC.get().onLoadScene(1, true);
    }

    /// <summary>
    /// Nothing else resumes the game behind this panel, so closing it does.
    /// </summary>
    public override void onClickClose()
    {
        base.onClickClose();
        UIController.getUI().resumeGame();
    }
}
