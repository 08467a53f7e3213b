/*
 * Plays a decorative Spine digger. createPlayer stores the animation and starts idle, with
 * blinking on track 1. Each click plays one random animation on track 0 for one second, then
 * returns to idle. isDigging ignores further clicks until the delayed reset runs.
 */
using UnityEngine;

using System;
using Spine;
using Spine.Unity;
using Spine.Unity.AttachmentTools;

public class PlayerForUI :MonoBehaviour
{
    private bool isDigging;
    SkeletonAnimation diggerAnimation;

    public void createPlayer(SkeletonAnimation animator)
    {
        diggerAnimation = animator;
        setIdle();
    }
    private void setIdle()
    {
        diggerAnimation.state.SetAnimation(0, "idle awake", true);
        diggerAnimation.state.SetAnimation(1, "blink", true);
    }
    private void setDiggingHorizontal()
    {
        diggerAnimation.state.SetAnimation(0, "dig horizontally", true);
    }
    private void setDiggingDown()
    {
        diggerAnimation.state.SetAnimation(0, "dig down", true);
    }
    private void setDeadExplosion()
    {
        // Clears the blink track so it does not play over the death animation; setIdle restores it
        // afterwards.
        diggerAnimation.state.SetEmptyAnimation(1, 0);
        diggerAnimation.state.SetAnimation(0, "dead explosion", false);
    }
    private void setFly()
    {
        diggerAnimation.state.SetAnimation(0, "fly", true);
    }
    private void setDrive()
    {
        diggerAnimation.state.SetAnimation(0, "drive", true);
    }

    public void onClicked() 
    {
        if (isDigging)
        {
            return;
        }
        isDigging = true;
        // Random.Range with ints excludes the upper bound, so the values 0 to 4 map onto the five
        // cases.
        switch (UnityEngine.Random.Range(0, 5))
        {
            case 0:
                setDiggingHorizontal();
                break;
            case 1:
                setDiggingDown();
                break;
            case 2:
                setDeadExplosion();
                break;
            case 3:
                setFly();
                break;
            case 4:
                setDrive();
                break;
        }
        TORVOROThread.onPostStart(GC.get(), 1000, () => 
        {
            // Unity's overloaded null check: the callback stops if this component was destroyed
            // during the one-second delay.
            if (this == null)
            {
                return;
            }
            setIdle();
            isDigging = false;
        });
    }
}
