/*
 * Gives an immortal field ground sprite 0 when the requested type is MineralImmortal_Base, and
 * ground sprite 8 for every other type.
 */
using UnityEngine;
using System.Collections;

public class ImmortalBaseComponent : BaseFieldComponent {
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        if (minType == MineralType.MineralImmortal_Base) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(0);
        } else {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(8);
        }
    }
}
