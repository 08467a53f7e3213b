using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The backpack: the four quick slots, the unlocked actions that can be put in them, and the
/// carried minerals, which can be thrown away one at a time.
/// </summary>
public class GameBackpackUI : TORVOROGuiPanelInterface
{
    public BtnBackpackActions[] slots;

    public UIGrid actionsGrid;
    public BtnBackpackActionsChoose oneActionObj;
    public UIGrid mineralsGrid;
    public BtnBackpackMineral oneMineralObj;
    public GameObject lNoMinerals;

    private List<GameObject> actionButtons = new List<GameObject>();
    private List<GameObject> mineralButtons = new List<GameObject>();

    public static GameBackpackUI create()
    {
        return TORVOROGuiPanelInterface.create<GameBackpackUI>("Panels/Game/GameBackpackUI", "GameBackpackUI");
    }

    public override void onShowUpdate()
    {
        refreshSlots();
        refreshActions();
        refreshMinerals();
        updateCounters();
    }

    private void refreshSlots()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            slots[i].initAs(i, this);
        }
    }

    private void refreshActions()
    {
        TORVOROGridGuiPanelInterface.createGridWith(actionsGrid, oneActionObj.gameObject, ref actionButtons, GameData.NumberOfActions);
        // A locked action's button hides itself in refreshAs.
        TORVOROGridGuiPanelInterface.updateGrid(actionsGrid, ref actionButtons, delegate (GameObject button, int position)
        {
            button.SetActive(true);
            BtnBackpackActionsChoose choose = button.GetComponent<BtnBackpackActionsChoose>();
            choose.initAs(position, this);
        });
    }

    /// <summary>
    /// One row per carried mineral, in id order, as in the shop's sell list.
    /// </summary>
    private void refreshMinerals()
    {
        int count = PlayerController.get().getAllNonZeroMineralsCount();
        TORVOROGridGuiPanelInterface.createGridWith(mineralsGrid, oneMineralObj.gameObject, ref mineralButtons, count);
        int mineralId = -1;
        for (int i = 0; i < mineralButtons.Count; i++)
        {
            mineralId = PlayerController.get().getNonZeroMineralStartingFrom(mineralId + 1);
            mineralButtons[i].SetActive(true);
            mineralButtons[i].GetComponent<BtnBackpackMineral>().initAs(mineralId, this);
        }
        mineralsGrid.repositionNow = true;
        lNoMinerals.SetActive(count == 0);
    }

    /// <summary>
    /// 10 from a slot empties it, -1 from an action puts it in the first empty slot, 1 from a
    /// mineral throws one away.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        if (actionID == 10)
        {
            PlayerController.get().setActiveUserActionForPos(btnID, GameIds.ActionNone);
        }
        else if (actionID == -1)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                if (PlayerController.get().getActiveUserActionForPos(i) == GameIds.ActionNone)
                {
                    PlayerController.get().setActiveUserActionForPos(i, GameIds.ActionMine + btnID);
                    break;
                }
            }
        }
        else if (actionID == 1)
        {
            PlayerController.get().removeMineralFromBackpack(btnID, 1);
        }
        onShowUpdate();
    }
}
