/*
 * Lists the ids of the unlocked diggers in diggersData order, rebuilt on every show, and shows the
 * one at shownPosition in diggerPanel. The arrows wrap through the list and are hidden when it
 * holds one digger or none. Choosing is offered only after setAsWithReturn, and hiding turns that
 * mode off again.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's own diggers, browsed with the arrows. Opened with setAsWithReturn, it starts on the
/// given digger and choosing reports Yes with the chosen digger id to the return delegate.
/// </summary>
public class OurDiggerListUI : TORVOROGuiPanelInterface
{
    public GameObject leftPos;
    public GameObject rightPos;
    public LevelPanelScript diggerPanel;
    public GameObject btnChoose;

    protected List<int> ourDiggers = new List<int>();
    protected int shownPosition = 0;
    private bool withReturn = false;

    public static OurDiggerListUI create()
    {
        return TORVOROGuiPanelInterface.create<OurDiggerListUI>("Panels/City/OurDiggersUI", "OurDiggersUI");
    }

    /// <summary>
    /// Choosing mode on the shown list, starting on currentDiggerId.
    /// </summary>
    public void setAsWithReturn(int currentDiggerId)
    {
        withReturn = true;
        // IndexOf gives -1 for a digger not in the list, which Max turns into the first position.
        shownPosition = Mathf.Max(0, ourDiggers.IndexOf(currentDiggerId));
        refreshDigger();
    }

    public override void onShowUpdate()
    {
        ourDiggers.Clear();
        for (int i = 0; i < GameData.getAllDiggersCount(); i++)
        {
            if (GC.game().diggersData[i].isUnlocked())
            {
                ourDiggers.Add(GC.game().diggersData[i].diggerID);
            }
        }
        // The list can shrink between shows; a position past its end goes back to 0.
        if (shownPosition >= ourDiggers.Count)
        {
            shownPosition = 0;
        }
        refreshDigger();
        updateCounters();
    }

    protected virtual bool canChoose()
    {
        return withReturn;
    }

    private void refreshDigger()
    {
        btnChoose.SetActive(canChoose() && ourDiggers.Count > 0);
        leftPos.SetActive(ourDiggers.Count > 1);
        rightPos.SetActive(ourDiggers.Count > 1);
        // With no unlocked digger the panel is not refreshed.
        if (ourDiggers.Count > 0)
        {
            diggerPanel.showLevel(ourDiggers[shownPosition]);
        }
    }

    public void onClickedLeft()
    {
        // Adding Count - 1 steps back without going negative: from position 0 of 3 diggers to 2.
        shownPosition = (shownPosition + ourDiggers.Count - 1) % ourDiggers.Count;
        refreshDigger();
    }

    public void onClickedRight()
    {
        shownPosition = (shownPosition + 1) % ourDiggers.Count;
        refreshDigger();
    }

    public void onClickedShowTooltip()
    {
        PlayerTooltip.showPlayerTooltip(ourDiggers[shownPosition], false);
    }

    public void onClickedChoose()
    {
        // The delegate and the id are read before onHide, so the call after hiding still uses
        // them; -1 is passed as the first argument.
        DelegateOnDialogClickedWithReturn del = delegateReturnDialog;
        int diggerID = ourDiggers[shownPosition];
        onHide();
        if (del != null)
        {
            del(-1, TORVORODialogButtonType.Yes, diggerID);
        }
    }

    public override void onHide()
    {
        // Resets choosing mode, so a later plain opening shows no choose button.
        withReturn = false;
        base.onHide();
    }
}
