/*
 * Shows a wooden holder and, the first time the cell below is found empty, replaces its cell with
 * MineralExplosion2. isAvailable blocks any repeat until onCreateAs runs again.
 */
using UnityEngine;
using System.Collections;

public class WoodenHolderComponent : BaseFieldComponent {
    private bool isAvailable = true;
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        mainParent.holder.SetActive(true);
        isAvailable = true;
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY) {
        if (!isAvailable) {
            return;
        }
        if (GameWorldHelper.isEmptyInWorld(fieldX, fieldY - 1)) {
            isAvailable = false;
            GameWorldHelper.updateWorld(MineralType.MineralExplosion2, fieldX, fieldY);
        }
    }
}
