/*
 * A mine run through the BaseTimerComponent stages, but armed by the player's nearness instead of
 * by an empty cell below. When the player is within two cells on both axes, it plays the armed
 * sound and starts shaking with a 2000 to 3999 ms delay. createFalling does nothing, so
 * finishAction then blasts the cells around the mine. callSpecialAction skips the wait and
 * explodes at once.
 */
using UnityEngine;
using System;


public class MineComponent : BaseTimerComponent {
    private Vector2 playerPos;
    /// <summary>
    /// Checked per axis, so the trigger area is a square: dx 2 with dy 2 arms the mine, while dx 3
    /// does not.
    /// </summary>
    private int distanceToKabum = 2;

    protected override void createFirst() {
        // An idle mine is static; only createShaking turns the animator on.
        mAnim.enabled = false;
        mainParent.mineSprite.gameObject.SetActive(true);
        mainParent.mineSprite.color = Color.white;
        if (activeMinType == MineralType.MineralMine_0) {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
        } else if (activeMinType == MineralType.MineralMine_1) {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
        }
    }

    protected override void createShaking() {
        mainParent.mineSprite.gameObject.SetActive(true);
        mainParent.mineSprite.color = Color.white;
        if (activeMinType == MineralType.MineralMine_0) {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
        } else {
            mainParent.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
        }
        mAnim.enabled = true;
        // Each arming draws a playback speed from 0.8 to 1.2, so mines armed together pulse out of
        // step.
        mAnim.speed = UnityEngine.Random.Range(0.8f, 1.2f);
        mAnim.Play("MineActivatedAnim", 0, 0);
    }

    protected override int createFalling() {
        // A mine has no fall; the returned 0 reaches finishAction but is not read there.
        return 0;
    }


    protected override void finishAction(int value) {
        InGameController.get().shakeCameraFor(0.1f, gameObject.transform.position);

        int fieldX = getFieldX();
        int fieldY = getFieldY();

        // MineralMine_0 blasts a plus of five cells, its own and its four orthogonal neighbours;
        // every other mine type blasts the full 3x3 block.
        if (activeMinType == MineralType.MineralMine_0) {
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 1);
        } else {
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX - 1, fieldY - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX, fieldY - 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY + 1);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY);
            GameWorldHelper.updateWorldIfNotImmortal(MineralType.MineralExplosion, fieldX + 1, fieldY - 1);
        }

        FactorySound.factory().playBombDynamiteExplosion();
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY) {
        // Once armed, the mine no longer checks distance, so walking away does not disarm it.
        if (isActivated || isFalling) {
            return;
        }
        Player player = InGameController.getPlayer();
        if (player == null) {
            return;
        }

        int distanceX = player.getPlayerFieldX();
        distanceX = Mathf.Abs(distanceX - fieldX);
        if (distanceX <= distanceToKabum) {
            int distanceY = player.getPlayerFieldY();
            distanceY = Mathf.Abs(distanceY - fieldY);
            if (distanceY <= distanceToKabum) {
                if (activeMinType == MineralType.MineralUnknown) {
                    activeMinType = GameWorldHelper.getWorld(fieldX, fieldY);
                }
                FactorySound.factory().playMineActivated();
                startShakingStone(2000, 4000);
            }
        }
    }

    /// <summary>
    /// Destroys both pending callbacks first, so the scheduled explosion cannot run again after
    /// this immediate one.
    /// </summary>
    public override void callSpecialAction() {
        if (shakeThread != null) {
            shakeThread.destroy();
            shakeThread = null;
        }
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
        finishAction(100);
    }
}
