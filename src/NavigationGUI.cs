/*
 * Offers navigation choices in a six-button grid that is built once in onAwake and only updated on
 * later shows. Any button press reports DialogOK with id 0 to the delegate, if one is set, and
 * hides the panel. Only action 10 goes on to play the navigation sound and searching effect and
 * then set the compass.
 */
using UnityEngine;

public class NavigationGUI : TORVOROGridGuiPanelInterface
{
    public override void onAwake(TORVOROData data)
    {
        createGridWith(6, true);
    }

    public static NavigationGUI create()
    {
        return TORVOROGuiPanelInterface.create<NavigationGUI>("Prefab/Dialogs/NavigationGUI", "NavigationGUI");
    }

    public override void onShowUpdate()
    {
        updateGrid();
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnNavigationScript naviScript = newButton.GetComponent<BtnNavigationScript>();
        naviScript.initAs(position, this);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        BtnNavigationScript naviScript = updateButton.GetComponent<BtnNavigationScript>();
        naviScript.refresh();
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        if (delegateDialog != null)
        {
            delegateDialog(0, TORVORODialogButtonType.DialogOK);
        }
        onHide();

        if (actionID == 10)
        { //OnClicked active naviagation
            FactorySound.factory().playTurnOnNavigation();
            ConsoleUtils.onPlayNavigationSearching();
            TORVOROThread.onPostStart(GC.get(), 100, () =>
            {
                // After a delay of 100, the compass type becomes the button id plus one, so button
                // 0 selects CompasType value 1.
                PlayerController.world().compasType = (CompasType)(btnID + 1);
            });
        }
    }
}
