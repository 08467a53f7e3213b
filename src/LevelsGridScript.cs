/*
 * Shows a row of level markers and a label for the current level. createGridWith builds
 * levelNumbers items and starts each one with its position, then updateGridToCount refreshes the
 * markers. lvlList keeps the created items between calls and is passed by reference to both
 * helpers.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelsGridScript : MonoBehaviour {
    public UIGrid gridLvl;
    public GameObject oneItem;
    public UILabel lLevel;
    List<GameObject> lvlList = new List<GameObject>();

    public void showLevel(int currentLvlId, int levelNumbers = 10) {
        if (gridLvl == null) {
            return;
        }

        // The zero-based level id is shown plus one.
        lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (currentLvlId + 1);

        TORVOROGridGuiPanelInterface.createGridWith(gridLvl, oneItem, ref lvlList, levelNumbers,
            false, delegate (GameObject newButton, int position) {
            IcoOneLvlScript ionelvl = newButton.GetComponent<IcoOneLvlScript>();
            ionelvl.initAs(position, null);          
            newButton.SetActive(true);            
        });

        TORVOROGridGuiPanelInterface.updateGridToCount(gridLvl, ref lvlList,
                                                   currentLvlId, delegate (GameObject updateButton, int position) {
            IcoOneLvlScript ionelvl = updateButton.GetComponent<IcoOneLvlScript>();
            // Positions below currentLvlId are selected and the others are not; with currentLvlId
            // 3, positions 0 to 2 are selected.
            if (position < currentLvlId) {
                ionelvl.refreshAndSelect(true);
            }
            else {
                ionelvl.refreshAndSelect(false);
            }
        });        
    }

}
