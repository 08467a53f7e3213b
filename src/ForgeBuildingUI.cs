using UnityEngine;

/// <summary>
/// The forge in the city: its tab 0 lists the player's diggers, and choosing one reports Yes with
/// the digger id, so the caller opens that digger's card.
/// </summary>
public class ForgeBuildingUI : OurDiggerListUI
{
    public static new ForgeBuildingUI create()
    {
        return TORVOROGuiPanelInterface.create<ForgeBuildingUI>("Panels/City/ForgeUI", "ForgeUI");
    }

    protected override bool canChoose()
    {
        return true;
    }
}
