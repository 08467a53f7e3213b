/*
 * Shows a reward icon next to a formatted value label. Each initAs variant can set the reward
 * type, then calls create to pick the sprite, then writes the label, while refreshAs variants
 * change only the text. onShowTooltip opens a localized text tooltip, but only when
 * allowShowTooltip is set.
 */
using I2.Loc;
using UnityEngine;

public class IcoRewardScript : MonoBehaviour {
    public bool allowShowTooltip = false;
    public GameIds icoValueType = GameIds.ActionBomb;
    public string tooltipTextID = TORVOROUtils.emptyString;
    UI2DSprite icoSprite;
    public UILabel lValue;

    public void initAs(long value) {
        create();
        lValue.text = GUtils.formatMoney(value);
    }

    public void initAs(GameIds newType, long value) {
        icoValueType = newType;
        create();
        lValue.text = GUtils.formatMoney(value);
    }

    public void initAs(GameIds newType, ulong value) {
        icoValueType = newType;
        create();
        lValue.text = GUtils.formatMoney((long)value);
    }

    public void initAsText(string value) {
        create();
        lValue.text = value;
    }

    public void initAsText(GameIds newType, string value) {
        icoValueType = newType;
        create();
        lValue.text = value;
    }    

    /// <summary>
    /// Refresh methods skip create, so the icon stays as the last init call left it.
    /// </summary>
    public void refreshAs(long value) {
        lValue.text = GUtils.formatMoney(value);
    }

    public void refreshAs(ulong value) {
        lValue.text = GUtils.formatMoney((long)value);
    }

    public void refreshAsText(string value) {
        lValue.text = value;
    }

    private void create() {
        // The sprite component is looked up on the first call and cached after that.
        if (icoSprite == null) {
            icoSprite = GetComponent<UI2DSprite>();
        }
        // With no sprite factory, or a negative type value, the current sprite is left unchanged.
        if (FactorySprite.factory() == null || (int)icoValueType < 0) {
            return;
        }

        icoSprite.sprite2D = GlobalSprites.factory()
            .rewardTypesToGlobalSprites((int)icoValueType);
    }

    public void onShowTooltip() {
        if (!allowShowTooltip) {
            return;
        }
        // The tooltip text is the localized string for tooltipTextID.
        TORVOROToolTipInterface tooltip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
        tooltip.onShowAsTooltipStatic(TORVOROLoc.Get(tooltipTextID));        
    }
}
