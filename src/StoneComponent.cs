using UnityEngine;
using System;

public class StoneComponent : BaseTimerComponent {
    
    protected override void createFirst() {
        mainParent.getStoneCollider().enabled = false;
        mainParent.stone.SetActive(false);
        parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
    }

    protected override void createShaking() {
        parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
        mainParent.stone.SetActive(true);
        mainParent.getStoneCollider().enabled = false;
        mAnim.enabled = true;
        mAnim.Play("Shake", 0, 0);
    }

    protected override int createFalling() {
        mainParent.stone.SetActive(true);
        mainParent.getStoneCollider().enabled = true;
        // Range(0, 101) gives 0..100. Values 81..100 (about 20%) leave a stone behind in this
        // field. The value is passed on to finishAction, which uses the same threshold of 80.
        int value = UnityEngine.Random.Range(0, 101);
        if (value > 80) {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
        }else {
            parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(2);
        }
        
        mAnim.enabled = true;
        mAnim.Play("FallDown", 0, 0);

        FactorySound.factory().playStoneFalling();

        return value;
    }

    protected override void finishAction(int value) {
        bool isEmptyTwoBelow = GameWorldHelper.isEmptyForStones(getFieldX(), getFieldY() - 2);
        if (!isEmptyTwoBelow) {
            InGameController.get().shakeCameraFor(0.05f, gameObject.transform.position);
        }

        // Above 80 the field is rebuilt as the same stone type. Otherwise it becomes plain ground.
        // Either way the stone is copied into the field below.
        if (value > 80) {
            GameWorldHelper.updateWorld(activeMinType, getFieldX(), getFieldY());
            onCreateAs(activeMinType, null);
        } else {
            GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, getFieldX(), getFieldY());
        }
        GameWorldHelper.updateWorld(activeMinType, getFieldX(), getFieldY() - 1);
    }

}
