/*
 * Shows one backpack action slot. initButton asks the player controller for the action assigned to
 * slot btnID and how many it holds, then sets the icon and count label and swaps between the
 * active and disabled sprite groups. The remove handler only reports id 10 to the parent.
 */
using UnityEngine;
#pragma warning disable CS0414 // Remove unread private members
public class BtnBackpackActions : TORVOROButtonBaseScript 
{
    public UI2DSprite icoSprite;
    public UILabel tvCount;

    public GameObject activeSprites;
    public GameObject disableSprites;

    protected override void initButton()
    {
        if (PlayerController.get() == null)
        {
            return;
        }
        int actionCount = PlayerController.get().getNumberOfActionsForActiveUserActionForPos(this.btnID);
        GameIds actionId = PlayerController.get().getActiveUserActionForPos(this.btnID);
        tvCount.text = TORVOROUtils.emptyString + actionCount;
        
        // A negative id or ActionNone clears the icon. The active/disabled swap below checks only
        // ActionNone, so a negative id still shows the active group with an empty icon.
        if(actionId < 0 || actionId == GameIds.ActionNone)
        {
            icoSprite.sprite2D = null;
        }
        else
        {
            icoSprite.sprite2D = GlobalSprites.factory().getActionItem((int)actionId);
        }

        if (actionId != GameIds.ActionNone)
        {
            activeSprites.SetActive(true);
            disableSprites.SetActive(false);
        }
        else
        {
            disableSprites.SetActive(true);
            activeSprites.SetActive(false);
        }
    }

    public void onClickedRemoveButton()
    {
        this.notifyParentWithId(10);
    }
}
