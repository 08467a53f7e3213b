using UnityEngine;

public class IcoValueScript : ValueScript {

    /// <summary>
    /// An empty or null tooltipTextID falls back to a text built from icoValueType.
    /// </summary>
    public override void onShowTooltip() {
        if (!allowShowTooltip) {
            return;
        }
        RGSToolTipInterface tooltip = RGSDialog.CreateViewAsTooltip<RGSToolTipInterface>("Prefab/tooltipWithText");
        string text = RGSUtils.emptyString;
        if (tooltipTextID == null || tooltipTextID.Length == 0) {
            text = TextsUtils.showIcoValueScriptText(icoValueType);
        }
        else {
            text = RGSLocalization.Get(tooltipTextID);
        }

        tooltip.onShowAsTooltipStatic(text);
    }
}
