/*
 * Holds the look and player detection of one base. buildBaseIn records the slot id and built flag,
 * swaps between the full and destroyed objects, and starts the idle loop or stops the animations.
 * While the player stays in its trigger, the base reports whether the player is inside a built
 * base, sets the base buttons and plays the inside animation; on exit it clears both and goes back
 * to idle.
 */
using UnityEngine;

public class BaseScript : MonoBehaviour {

    public GameObject fullBase;
    public GameObject destroyedBase;

    private bool isBuild = false;
    private int baseId;
    
    private RGSStartStopAnimationScript baseAnimations;
    
    public GameObject[] objectWhenBaseIsActive;
    public GameObject[] objectWhenBaseIsInactive;
    
    public RapidStartStopParticleScript buildBaseParticle;

    /// <summary>
    /// Computed once; each trigger event compares the collider's tag hash against it.
    /// </summary>
    private int playerTag = "Player".GetHashCode();

    public int getBaseId() {
        return baseId;
    }
    
    public void buildBaseIn(int id, bool isBuilded) {
        
        if (buildBaseParticle != null) {
            buildBaseParticle.stopParticles();
        }
        
        // Set before the look methods run, because setStateForObjects reads isBuild.
        isBuild = isBuilded;
        baseId = id;

        if (isBuilded) {
            setBaseAsFinish();
        } else {
            setBaseAsUnfinish();
        }

        if (isBuilded) {
            playIdleAnimation();
        } else {
            stopAllAnimations();
        }
    }

    public void firstTimeBuild(OnEndParticleSystemDelegate delegateEnd) {
        if (buildBaseParticle != null) {
            buildBaseParticle.playParticles(delegateEnd);
        }
    }
    
    /// <summary>
    /// For a built base, true turns on the "active" objects and turns off the "inactive" ones, and
    /// false does the reverse. An unbuilt base leaves both lists as they are.
    /// </summary>
    private void setStateForObjects(bool isBaseActive) {
        if (!isBuild) {
            return;
        }
        if (objectWhenBaseIsActive != null) {
            for (int i = 0; i < objectWhenBaseIsActive.Length; i++) {
                objectWhenBaseIsActive[i].SetActive(isBaseActive);    
            }
        }
        if (objectWhenBaseIsInactive != null) {
            for (int i = 0; i < objectWhenBaseIsInactive.Length; i++) {
                objectWhenBaseIsInactive[i].SetActive(!isBaseActive);
            }
        }
    }
    
    private void playIdleAnimation() {
        setStateForObjects(false);
        // The animation component is looked up on first use and cached. Without one, only the
        // object states change.
        if (baseAnimations == null) {
            baseAnimations = GetComponent<RGSStartStopAnimationScript>();
        }
        if (baseAnimations == null) {
            return;
        }
        baseAnimations.playAnimations("IdleBlink", WrapMode.Loop);
    }
    
    private void playInsideAnimation() {
        setStateForObjects(true);
        if (baseAnimations == null) {
            baseAnimations = GetComponent<RGSStartStopAnimationScript>();
        }
        if (baseAnimations == null) {
            return;
        }
        baseAnimations.playAnimations("LightBlink", WrapMode.Loop);
    }

    private void stopAllAnimations() {
        setStateForObjects(false);
        if (baseAnimations == null) {
            baseAnimations = GetComponent<RGSStartStopAnimationScript>();
        }
        if (baseAnimations == null) {
            return;
        }
        baseAnimations.stopAnimations();
    }

    private void setBaseAsFinish() {
        if (fullBase != null) {
            fullBase.SetActive(true);
        }
        if (destroyedBase != null) {
            destroyedBase.SetActive(false);
        }
        playIdleAnimation();
    }

    private void setBaseAsUnfinish() {
        if (fullBase != null) {
            fullBase.SetActive(false);
        }
        if (destroyedBase != null) {
            destroyedBase.SetActive(true);
        }
    }

    /// <summary>
    /// Runs on each physics step while the player overlaps the trigger. The first button flag is
    /// true only for an unbuilt base, the second only for a built one.
    /// </summary>
    private void OnTriggerStay2D(Collider2D coll) {
        var hash = coll.gameObject.tag.GetHashCode();
        if (hash == playerTag) {
            InGameController.getPlayer().updateIfIsInsideBase(isBuild);
            UIController.updateVisibilityForBaseButtons(!isBuild, isBuild);
            playInsideAnimation();
        }
    }

    private void OnTriggerExit2D(Collider2D coll) {
        var hash = coll.gameObject.tag.GetHashCode();
        if (hash == playerTag) {
            // Leaving clears the inside flag and both buttons, whether or not the base is built.
            InGameController.getPlayer().updateIfIsInsideBase(false);
            UIController.updateVisibilityForBaseButtons(false,false);
            playIdleAnimation();
        }
    }
}
