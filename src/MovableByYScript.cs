/*
 * Keeps this object at its starting x while copying a transform's y each late update, with z
 * unchanged.
 */
using UnityEngine;

public class MovableByYScript : MonoBehaviour {
    public Transform movableObjectPos;
    float startX;
    void Start() {
        startX = base.transform.position.x;
        LateUpdate();
    }

    void LateUpdate() {
        if (movableObjectPos == null) {
            return;
        }
        base.gameObject.transform.position = new Vector3(startX, movableObjectPos.position.y, base.gameObject.transform.position.z);
    }
}
