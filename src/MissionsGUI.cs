/*
 * Lists missions in a grid of seven buttons that is rebuilt on each show, followed by a counter
 * refresh. Each new button is initialised with its position and this panel, and an update only
 * calls the button's refresh.
 */
using System.Collections;
using UnityEngine;

public class MissionsGUI : TORVOROGridGuiPanelInterface
{
    ArrayList missionArray;

    public override void onShowUpdate()
    {
        createGridWith(7, false);
        updateCounters();
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnMissionsScript missionButton = newButton.GetComponent<BtnMissionsScript>();
        missionButton.initAs(position, this);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position)
    {
        BtnMissionsScript missionButton = updateButton.GetComponent<BtnMissionsScript>();
        missionButton.refresh();
    }
}
