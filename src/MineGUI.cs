/*
 * Shows a timed bomb dialog and reports how it ends. The countdown length comes from the data key
 * mineUI_time_for_fix, default 5, and onShowUpdate resets the touchable area's timer to it on each
 * show. A win sends DialogOK with id -1 to the delegate before hiding, while the end and
 * user-cancel callbacks both go through onClickClose instead.
 */
using UnityEngine;

public class MineGUI : RapidPanel
{
    public TouchableAreaScript touchableScript;

    private int timeForFix = 5;

    public static MineGUI create(DelegateOnDialogClicked del)
    {
        MineGUI gui = TORVOROGuiPanelInterface.create<MineGUI>("Prefab/Dialogs/DialogBomb", "MineGUI");
        gui.setDelegate(del);
        return gui;
    }

    public override void onAwake(TORVOROData data)
    {
        touchableScript.setParentUI(this);
        timeForFix = data.getInt("mineUI_time_for_fix", 5);
    }

    public override void onShowUpdate()
    {
        touchableScript.timeInSeconds = timeForFix;
        touchableScript.maxTimeInSeconds = timeForFix;
        touchableScript.setParentUI(this);
        touchableScript.restart();
    }

    public void onShowWin()
    {
        delegateDialog(-1, TORVORODialogButtonType.DialogOK);
        onHide();
    }

    public void onShowEnd()
    {
        onClickClose();
    }

    public void onShowUserCancel()
    {
        onClickClose();
    }
}
