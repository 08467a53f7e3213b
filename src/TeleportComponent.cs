/*
 * Shows the teleport object on creation and turns its cell into MineralExplosion2 on any check
 * that finds the cell below empty in the world.
 */
using UnityEngine;
using System.Collections;

public class TeleportComponent : BaseFieldComponent {
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        mainParent.teleport.SetActive(true);
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY) {
        if (GameWorldHelper.isEmptyInWorld(fieldX, fieldY - 1)) {
            GameWorldHelper.updateWorld(MineralType.MineralExplosion2, fieldX, fieldY);
        }
    }
}
