using UnityEngine;

/// <summary>
/// Icon of one active aura (btnID is its action id, 200 and up) with what is left of it.
/// </summary>
public class BtnAuraScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lValue;

    protected override void initButton()
    {
        icoSprite.sprite2D = GlobalSprites.factory().getActionItem(btnID);
        lValue.text = TORVOROUtils.emptyString + PlayerController.get().getAura((GameIds)btnID);
    }

    public override void onShowTooltip()
    {
        ActionTooltip.create((GameIds)btnID).onShow();
    }
}
