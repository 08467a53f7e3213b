using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Confirms building a base: one row per build cost of the world part, each showing what the
/// player has against what it needs. It answers Left (build) only when every cost can be paid;
/// the caller then takes the costs.
/// </summary>
public class BuildBaseGUI : TORVOROGuiPanelInterface
{
    public UIGrid costGrid;
    public BtnNeedItemScript oneCostObj;
    public RapidButton btnBuild;

    private List<GameObject> costRows = new List<GameObject>();

    public static BuildBaseGUI create()
    {
        return TORVOROGuiPanelInterface.create<BuildBaseGUI>("Prefab/Dialogs/DialogBuildBaseUI", "DialogBuildBaseUI");
    }

    public override void onShowUpdate()
    {
        WorldData world = GameData.getWorldPartFor(PlayerController.world().worldPart);
        TORVOROGridGuiPanelInterface.createGridWith(costGrid, oneCostObj.gameObject, ref costRows, world.baseBuildCost.Length);
        // Each row shows or hides itself: a zero cost is not listed.
        TORVOROGridGuiPanelInterface.updateGrid(costGrid, ref costRows, delegate (GameObject row, int position)
        {
            row.GetComponent<BtnNeedItemScript>().initAs(position, this);
        });

        if (canPay())
        {
            btnBuild.enableBtn();
        }
        else
        {
            btnBuild.disableBtn();
        }
        updateCounters();
    }

    private bool canPay()
    {
        for (int i = 0; i < costRows.Count; i++)
        {
            if (!costRows[i].GetComponent<BtnNeedItemScript>().isEnoughItems())
            {
                return false;
            }
        }
        return true;
    }

    public void onClickedBuild()
    {
        if (!canPay())
        {
            return;
        }
        DelegateOnDialogClicked del = delegateDialog;
        FactorySound.factory().playBuildBase();
        onHide();
        if (del != null)
        {
            del(0, TORVORODialogButtonType.Left);
        }
    }
}
