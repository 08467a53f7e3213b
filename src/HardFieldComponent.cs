/*
 * Picks the ground sprite of an intact hard field from its own field type, 4 for
 * MineralHardToDestroy_1 and 6 for _2, leaving other types unchanged.
 */
using UnityEngine;
using System.Collections;

public class HardFieldComponent : BaseFieldComponent {
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        if (parentField.fieldType == MineralType.MineralHardToDestroy_1) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(4);
        } else if (parentField.fieldType == MineralType.MineralHardToDestroy_2) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(6);
        }
    }
}
