/*
 * Forwards press and release of a movable object to its touchable area; with no area assigned,
 * both calls do nothing.
 */
using UnityEngine;

public class MineMovableObject : MonoBehaviour {
    public TouchableAreaScript touchableArea;

    public void onStartPress() {
        if (touchableArea == null) {
            return;
        }
        touchableArea.onStartMiniGame();
    }

    public void onEndRelease() {
        if (touchableArea == null) {
            return;
        }
        touchableArea.onUserReleaseMovableObject();
    }
}
