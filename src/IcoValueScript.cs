/*
 * A ValueScript whose tooltip shows the localized tooltipTextID, or, when that is null or empty, a
 * text built from icoValueType.
 */
using UnityEngine;

public class IcoValueScript : ValueScript {

    public override void onShowTooltip() {
        // The base create also adds this handler only when allowShowTooltip is set.
        if (!allowShowTooltip) {
            return;
        }
        TORVOROToolTipInterface tooltip = TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText");
        string text = TORVOROUtils.emptyString;
        if (tooltipTextID == null || tooltipTextID.Length == 0) {
            text = TextsUtils.showIcoValueScriptText(icoValueType);
        }
        else {
            text = TORVOROLoc.Get(tooltipTextID);
        }

        tooltip.onShowAsTooltipStatic(text);
    }
}
