/*
 * Offers one action to pick for the backpack. The button hides itself when the action is locked
 * and is disabled while the action is already selected. refreshAs rebinds it to another position
 * and re-runs initButton with the new btnID.
 */
using UnityEngine;

public class BtnBackpackActionsChoose : TORVOROButtonBaseScript 
{
    public UI2DSprite icoSprite;
    public UILabel tvCount;
    private DiggerButton btnInside;

    /// <summary>
    /// Caches the DiggerButton on the same GameObject; initButton relies on it, so this must run
    /// first.
    /// </summary>
    public override void onAwake()
    {
        btnInside = this.GetComponent<DiggerButton>();
    }

    protected override void initButton()
    {
        // The lock and selection checks cast btnID itself to an id, while the count and icon below
        // add ActionMine to btnID.
        if (!GC.game().isUnlockedAction((GameIds)btnID))
        {
            this.gameObject.SetActive(false);
            return;
        }
        int actionCount = PlayerController.get().getActionNumberForId(GameIds.ActionMine + this.btnID);
        tvCount.text = TORVOROUtils.emptyString + actionCount;
        icoSprite.sprite2D = GlobalSprites.factory().getActionItem(this.btnID + (int)GameIds.ActionMine);

        if (PlayerController.get().isActionAlreadySelected((GameIds)btnID))
        {
            btnInside.disableBtn();
        }
        else
        {
            btnInside.enableBtn();
        }
    }

    public override void refreshAs(int position)
    {
        this.btnID = position;
        this.initButton();
    }

    public override void onClickedButton()
    {
        this.notifyParentWithId(-1);
    }
}
