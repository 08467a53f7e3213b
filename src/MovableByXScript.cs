/*
 * Makes this object follow a transform's x each late update, holding y at no less than minY, or
 * fixed at minY when onlyX is set.
 */
using UnityEngine;

public class MovableByXScript : MonoBehaviour {
    public Transform movableObjectPos;

    public bool autoAddPlayer = false;
    public float minY = 0;

    public bool onlyX;

    void Awake() {
        autoAddPlayerScript();
    }


    /// <summary>
    /// With autoAddPlayer set, an empty target is filled with the player's transform. It runs again
    /// in Start, which covers an InGameController that was still null during Awake.
    /// </summary>
    void autoAddPlayerScript() {
        if (InGameController.get() == null) {
            return;
        }
        if (autoAddPlayer) {
            if (movableObjectPos != null) {
                return;
            }
            movableObjectPos = InGameController.getPlayer().transform;
        }
    }


    void Start() {
        autoAddPlayerScript();
        LateUpdate();
    }


    void LateUpdate() {
        if (movableObjectPos == null) {
            return;
        }
        // Example: with minY 0, a target at y -3 gives y 0, and a target at y 4 gives 4.
        float y = minY;
        if (movableObjectPos.position.y > minY) {
            y = movableObjectPos.position.y;
        }
        if (onlyX) {
            y = minY;
        }
        base.gameObject.transform.position = new Vector3(movableObjectPos.position.x, y, base.gameObject.transform.position.z);
    }
}
