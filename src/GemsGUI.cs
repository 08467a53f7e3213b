using UnityEngine;

/// <summary>
/// The store. Tab 0 sells diamond packs and the mega pack, tab 1 the multi packs (coins, diamonds,
/// pills and wood). Every purchase goes through the store, which credits it.
/// </summary>
public class GemsGUI : TORVOROGuiPanelInterface
{
    public BtnDiamondsScript[] diamondPacks;
    public BtnCustomDiamondScript megaPack;
    public BtnMultiPackScript[] multiPacks;

    public static GemsGUI create()
    {
        return TORVOROGuiPanelInterface.create<GemsGUI>("Panels/GemsUI", "GemsUI");
    }

    public override void onShowUpdate()
    {
        for (int i = 0; i < diamondPacks.Length; i++)
        {
            diamondPacks[i].initAs(i, this);
        }
        megaPack.initAs(0, this);
        for (int i = 0; i < multiPacks.Length; i++)
        {
            multiPacks[i].initAs(i, this);
        }
        updateCounters();
    }

    /// <summary>
    /// A pack button sends -1 once the store has answered, paid or not.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        GC.get().refreshCounters();
        updateCounters();
    }
}
