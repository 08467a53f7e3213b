/*
 * Shifts two top grass pieces, and the ground pieces under them, sideways by objectSize.x whenever
 * the followed transform passes beyond either piece, so they keep covering it.
 */
using UnityEngine;

public class MovableGrass : MonoBehaviour {
    public Vector2 objectSize;
    public Transform movableObjectPos;

    public GameObject leftTop;
    public GameObject rightTop;

    public GameObject groundLeftTop;
    public GameObject groundRightTop;

    Vector3 ltVec;
    Vector3 rtVec;
    
    /// <summary>
    /// Example: objectSize.x 10, pieces at 0 and 10, and a target at 12 moves both pieces to 10 and
    /// 20. Only one step is taken per frame, so a larger jump catches up over several frames.
    /// </summary>
    private void moveLeftRight() {
        if (movableObjectPos.position.x > rightTop.transform.position.x) {
            ltVec.x = leftTop.transform.position.x + objectSize.x;
            rtVec.x = rightTop.transform.position.x + objectSize.x;
        } else if (movableObjectPos.position.x < leftTop.transform.position.x) {
            ltVec.x = leftTop.transform.position.x - objectSize.x;
            rtVec.x = rightTop.transform.position.x - objectSize.x;
        }
    }

    private void LateUpdate() {

        ltVec = leftTop.transform.position;
        rtVec = rightTop.transform.position;

        moveLeftRight();
        

        leftTop.transform.position = ltVec;
        rightTop.transform.position = rtVec;
        // Ground pieces take only the new x and keep their own y and z.
        groundLeftTop.transform.position = new Vector3(ltVec.x, groundLeftTop.transform.position.y, groundLeftTop.transform.position.z);
        groundRightTop.transform.position = new Vector3(rtVec.x, groundRightTop.transform.position.y, groundRightTop.transform.position.z);
    }
}
