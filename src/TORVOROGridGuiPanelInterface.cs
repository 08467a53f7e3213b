using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel that owns one NGUI grid of buttons cloned from gridButton (a button view). The static
/// helpers do the same for any grid, list and template.
/// </summary>
public abstract class TORVOROGridGuiPanelInterface : TORVOROGuiPanelInterface
{
    public UIGrid grid;
    public GameObject gridButton;

    private List<GameObject> gridItems = new List<GameObject>();

    #region Grid of this panel
    /// <summary>
    /// Makes the grid hold count buttons. New buttons go through OnCreateButton; with
    /// createAgainForAll the kept ones do too.
    /// </summary>
    protected void createGridWith(int count, bool createAgainForAll)
    {
        createGridWith(grid, gridButton, ref gridItems, count, createAgainForAll, OnCreateButton);
    }

    /// <summary>
    /// Makes the grid hold count buttons and runs OnUpdateButton on each of them.
    /// </summary>
    protected void updateGridToCount(int count)
    {
        createGridWith(count, false);
        updateGrid();
    }

    /// <summary>
    /// Runs OnUpdateButton on every button in order, passing the button updated before it.
    /// </summary>
    protected void updateGrid()
    {
        GameObject prev = null;
        for (int i = 0; i < gridItems.Count; i++)
        {
            OnUpdateButton(gridItems[i], prev, i);
            prev = gridItems[i];
        }
        grid.repositionNow = true;
    }

    protected abstract void OnCreateButton(GameObject newButton, int position);

    protected virtual void OnUpdateButton(GameObject updateButton, int position)
    {
    }

    protected virtual void OnUpdateButton(GameObject updateButton, GameObject prevUpdatedButton, int position)
    {
        OnUpdateButton(updateButton, position);
    }
    #endregion

    #region Static helpers
    /// <summary>
    /// Makes items hold count clones of template under grid: surplus items are destroyed, missing
    /// ones cloned and passed to onCreate (every item when createAgainForAll).
    /// </summary>
    public static void createGridWith(UIGrid grid, GameObject template, ref List<GameObject> items, int count, bool createAgainForAll = false, DelegateOnGridButton onCreate = null)
    {
        if (items == null)
        {
            items = new List<GameObject>();
        }

        while (items.Count > count)
        {
            GameObject surplus = items[items.Count - 1];
            items.RemoveAt(items.Count - 1);
            surplus.SetActive(false);
            Destroy(surplus);
        }

        int kept = items.Count;
        while (items.Count < count)
        {
            items.Add(createGridItem(grid, template, items.Count));
        }

        if (onCreate != null)
        {
            for (int i = createAgainForAll ? 0 : kept; i < items.Count; i++)
            {
                onCreate(items[i], i);
            }
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// Calls onUpdate for every item of the list; count is the callers' own bound, which their
    /// callbacks compare positions with.
    /// </summary>
    public static void updateGridToCount(UIGrid grid, ref List<GameObject> items, int count, DelegateOnGridButton onUpdate)
    {
        updateGrid(grid, ref items, onUpdate);
    }

    public static void updateGrid(UIGrid grid, ref List<GameObject> items, DelegateOnGridButton onUpdate)
    {
        for (int i = 0; i < items.Count; i++)
        {
            onUpdate(items[i], i);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// One clone of template placed under grid, named after the template and its position.
    /// </summary>
    internal static GameObject createGridItem(UIGrid grid, GameObject template, int position)
    {
        GameObject item = Instantiate(template);
        item.name = template.name + position;
        item.transform.SetParent(grid.transform);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        return item;
    }
    #endregion
}
