using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A panel with a grid of buttons, each a TORVOROButtonBaseScript cloned from gridButton. The
/// subclass gives the number of entries and binds each button to its position; the grid may hold
/// more buttons than entries, and the subclass hides those.
/// </summary>
public abstract class TORVOROVerticalGridGuiPanelInterface : TORVOROGuiPanelInterface
{
    public UIGrid grid;
    public GameObject gridButton;

    private List<TORVOROButtonBaseScript> gridButtons = new List<TORVOROButtonBaseScript>();

    #region Grid
    /// <summary>
    /// Builds the grid anew with one button per entry.
    /// </summary>
    protected void createGrid()
    {
        for (int i = 0; i < gridButtons.Count; i++)
        {
            gridButtons[i].gameObject.SetActive(false);
            Destroy(gridButtons[i].gameObject);
        }
        gridButtons.Clear();
        updateGrid();
    }

    /// <summary>
    /// Adds buttons until there is one per entry; the new ones go through OnCreateButton.
    /// </summary>
    protected void updateGrid()
    {
        while (gridButtons.Count < getCountOfGrid())
        {
            GameObject item = TORVOROGridGuiPanelInterface.createGridItem(grid, gridButton, gridButtons.Count);
            TORVOROButtonBaseScript button = item.GetComponent<TORVOROButtonBaseScript>();
            gridButtons.Add(button);
            OnCreateButton(button, gridButtons.Count - 1);
        }
        grid.repositionNow = true;
    }

    /// <summary>
    /// Binds every button to its position again.
    /// </summary>
    protected void refreshGrid()
    {
        for (int i = 0; i < gridButtons.Count; i++)
        {
            OnCreateButton(gridButtons[i], i);
        }
        grid.repositionNow = true;
    }

    public abstract int getCountOfGrid();

    public abstract void OnCreateButton(TORVOROButtonBaseScript newButton, int position);
    #endregion
}
