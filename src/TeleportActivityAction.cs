/*
 * Plays the teleport animation while an object tagged playerChecker is inside the trigger. The
 * sprite is hidden when any collider leaves, or when this object is enabled or disabled.
 */
using UnityEngine;

public class TeleportActivityAction : MonoBehaviour {
    private Animator mainAnimator;
    public SpriteRenderer teleportSprite;
    private bool isAnimationPlaying = false;
    /// <summary>
    /// Tags are compared by string hash, and the target hash is computed once here.
    /// </summary>
    private int playerTag = "playerChecker".GetHashCode();
    private void Awake() {
        mainAnimator = GetComponent<Animator>();
        stopAnimation();
    }

    private void OnEnable() {
        stopAnimation();
    }

    private void OnDisable() {
        stopAnimation();
    }

    private void stopAnimation() {
        isAnimationPlaying = false;
        teleportSprite.gameObject.SetActive(false);
    }

    private void startAnimation() {
        // This guard keeps the stay callback from restarting the clip on every physics step.
        if (isAnimationPlaying) {
            return;
        }
        teleportSprite.gameObject.SetActive(true);
        isAnimationPlaying = true;
        mainAnimator.Play("TeleportAnim", 0, 0);
    }

    void OnTriggerEnter2D(Collider2D coll) {
        int tagHash = coll.gameObject.tag.GetHashCode();
        if (tagHash == playerTag) {
            startAnimation();
        }
    }

    private void OnTriggerStay2D(Collider2D coll) {
        int tagHash = coll.gameObject.tag.GetHashCode();
        if (tagHash == playerTag) {
            startAnimation();
        }
    }

    private void OnTriggerExit2D(Collider2D coll) {
        // Runs for any collider leaving, not only the player.
        stopAnimation();
    }
}
