/*
 * A bomb-carrying stone run through the BaseTimerComponent stages. Every stage shows the stone and
 * bomb, using special sprite 2 for MineralExplosionStone_0 and 3 otherwise, and only the falling
 * stage enables the stone collider. On finish it either blasts a 3x3 block when something lies two
 * cells below, or resets its cell to MineralStone_0 and writes its type one row down.
 */
using UnityEngine;

public class DynamiteStoneComponent : BaseTimerComponent {
    /// <summary>
    /// Idle look, with the collider off until the stone actually falls.
    /// </summary>
    protected override void createFirst() {
        mainParent.stone.SetActive(true);
        mainParent.bombSprite.gameObject.SetActive(true);
        mainParent.getStoneCollider().enabled = false;
        if (activeMinType == MineralType.MineralExplosionStone_0) {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
        } else {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
        }
        parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
    }

    protected override void createShaking() {
        mainParent.stone.SetActive(true);
        mainParent.bombSprite.gameObject.SetActive(true);
        mainParent.getStoneCollider().enabled = false;
        if (activeMinType == MineralType.MineralExplosionStone_0) {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
        } else {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
        }
        parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
        // Both clips start from normalized time 0, so a re-shake always restarts the animation.
        mAnim.enabled = true;
        mAnim.Play("Shake", 0, 0);
    }

    protected override int createFalling() {
        mainParent.stone.SetActive(true);
        mainParent.bombSprite.gameObject.SetActive(true);
        mainParent.getStoneCollider().enabled = true;
        if (activeMinType == MineralType.MineralExplosionStone_0) {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
        } else {
            mainParent.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
        }
        parentField.getMainField().sprite = FactoryWorldEarthSprite.factory().getGround(1);
        mAnim.enabled = true;
        mAnim.Play("FallDown", 0, 0);

        FactorySound.factory().playStoneFalling();

        // finishAction in this class does not read this value.
        return 100;
    }

    protected override void finishAction(int value) {
        int fieldX = getFieldX();
        int fieldY = getFieldY();

        // The cell below was empty when the fall began, so the cell two below is what the stone
        // meets. Example: at (5,10) with (5,8) filled, the blast covers columns 4 to 6 and rows 8
        // to 10.
        bool isEmptyTwoBelow = GameWorldHelper.isEmptyForStones(fieldX, fieldY - 2);
        if (!isEmptyTwoBelow) {
            InGameController.get().shakeCameraFor(0.05f, gameObject.transform.position);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 2);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 2);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 2);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 1);
        } else {
            // Still a gap below: the stone's type moves one row down, where its own checks can
            // make it fall again.
            GameWorldHelper.updateWorld(MineralType.MineralStone_0, fieldX, fieldY);
            GameWorldHelper.updateWorld(activeMinType, fieldX, fieldY - 1);
        }
        // The explosion sound plays only when the stone has landed and blasts.
        if (!isEmptyTwoBelow) { FactorySound.factory().playBombDynamiteExplosion(); }
    }
}
