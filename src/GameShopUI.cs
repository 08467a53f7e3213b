using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop inside a built base. Tab 0 is RepairFuelSellGUI (sell minerals, refuel, repair), tab 1
/// the actions for sale, one BtnBuyActionScript per action (btnID is the 0-based action index).
/// </summary>
public class GameShopUI : TORVOROGuiPanelInterface
{
    public UIGrid actionsGrid;
    public BtnBuyActionScript oneActionObj;

    private List<GameObject> actionButtons = new List<GameObject>();

    public static GameShopUI create()
    {
        return TORVOROGuiPanelInterface.create<GameShopUI>("Panels/Game/GameShopUI", "GameShopUI");
    }

    /// <summary>
    /// Every visit opens on the first tab, so the tab shows the backpack as it is now.
    /// </summary>
    public override void onShowUpdate()
    {
        refreshActions();
        openTab(0);
        updateCounters();
    }

    private void refreshActions()
    {
        // A button without data hides itself.
        TORVOROGridGuiPanelInterface.createGridWith(actionsGrid, oneActionObj.gameObject, ref actionButtons, GameData.NumberOfActions);
        TORVOROGridGuiPanelInterface.updateGrid(actionsGrid, ref actionButtons, delegate (GameObject button, int position)
        {
            button.SetActive(true);
            button.GetComponent<BtnBuyActionScript>().initAs(position, this);
        });
    }

    /// <summary>
    /// An action button sends -1 once its action was bought.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        GC.get().refreshCounters();
        updateCounters();
    }
}
