using UnityEngine;

/// <summary>
/// The in-game player menu. Tab 0 is PlayerStatsGUI (goals and digger), tab 1 AchievementsGUI (the
/// world's minerals), tab 2 MissionsGUI (daily missions), tab 3 PuzzleAnimalGUI (bones found).
/// </summary>
public class GameUserUI : TORVOROGuiPanelInterface
{
    public static GameUserUI create()
    {
        return TORVOROGuiPanelInterface.create<GameUserUI>("Panels/Game/GameUserUI", "GameUserUI");
    }

    /// <summary>
    /// The tab left open last time is shown again with fresh values.
    /// </summary>
    public override void onShowUpdate()
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            if (tabs[i].gameObject.activeSelf)
            {
                tabs[i].onShow();
            }
        }
        updateCounters();
    }

    /// <summary>
    /// Closing the player menu goes back to the game, also when it was reopened after a cancelled
    /// change of digger.
    /// </summary>
    public override void onClickClose()
    {
        base.onClickClose();
        UIController.getUI().resumeGame();
    }
}
