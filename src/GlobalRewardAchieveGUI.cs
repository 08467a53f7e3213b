using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// "You received" popup: one row (icon and amount) per reward. It only shows them: the callers
/// credit the rewards themselves, and its delegate runs when the player closes it.
/// </summary>
public class GlobalRewardAchieveGUI : TORVOROGuiPanelInterface
{
    public UIGrid itemsGrid;
    public IcoValueScript oneItemObj;

    private List<GameObject> itemRows = new List<GameObject>();

    public static GlobalRewardAchieveGUI create()
    {
        return TORVOROGuiPanelInterface.create<GlobalRewardAchieveGUI>("Panels/GlobalRewardAchieveUI", "GlobalRewardAchieveUI");
    }

    /// <summary>
    /// items holds GlobalRewardItems (an ArrayList or a List of them).
    /// </summary>
    public GlobalRewardAchieveGUI onShowWithItems(IList items)
    {
        TORVOROGridGuiPanelInterface.createGridWith(itemsGrid, oneItemObj.gameObject, ref itemRows, items.Count);
        TORVOROGridGuiPanelInterface.updateGrid(itemsGrid, ref itemRows, delegate (GameObject row, int position)
        {
            GlobalRewardItems item = (GlobalRewardItems)items[position];
            IcoValueScript value = row.GetComponent<IcoValueScript>();
            row.SetActive(true);
            value.initAs(item.toAdd);
            value.icoSprite.sprite2D = item.icoToShow;
        });
        onShow();
        return this;
    }

    public GlobalRewardAchieveGUI onShowWithItem(GlobalRewardItems item)
    {
        ArrayList items = new ArrayList();
        items.Add(item);
        return onShowWithItems(items);
    }
}
