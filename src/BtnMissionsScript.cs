/*
 * Fills one mission row: initButton sets the task's icon and title once, then refresh rewrites the
 * progress text and done mark from the task data, and hides the row when no task has this id.
 */
using UnityEngine;

/// <summary>
/// One daily mission of MissionsGUI; btnID is the daily task id, shown with its progress.
/// </summary>
public class BtnMissionsScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lTitle;
    public UILabel lCurrentValue;
    public GameObject objDone;

    protected override void initButton()
    {
        icoSprite.sprite2D = FactorySprite.factory().getDailyTask(btnID);
        // Id 3 reads the key dailytaskui_daily_task_title_3.
        lTitle.text = TORVOROLoc.Get("dailytaskui_daily_task_title_" + btnID);
        refresh();
    }

    public override void refresh()
    {
        DailyTask task = GameData.getDailyTaskForID(btnID);
        if (task == null)
        {
            // Nothing in refresh activates the row again.
            gameObject.SetActive(false);
            return;
        }
        lCurrentValue.text = task.getCurrentValue() + " / " + task.getNeededValue();
        objDone.SetActive(task.isFinished());
    }

    public override void onShowTooltip()
    {
        DialogUtils.showTooltip(TextsUtils.showDailyTaskText(btnID));
    }
}
