/*
 * Sets the ground sprite of a damaged hard field from the field's own type: 5 for
 * MineralHardToDestroy_AlmostDestroyed_1, 7 for _2, and any other type keeps its current sprite.
 */
using UnityEngine;
using System.Collections;

public class HardFieldBrokenComponent : BaseFieldComponent {
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        if (parentField.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(5);
        } else if (parentField.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(7);
        }
    }
}
