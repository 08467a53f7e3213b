/*
 * Caps a UISprite's width at maxSize once at Start, marking it changed and updating its anchors
 * only when it was wider.
 */
using UnityEngine;

public class SpriteMaxSizeScript : MonoBehaviour {

    UISprite sprite;
    public int maxSize = 1000;
    int width;

    /// <summary>
    /// Awake caches the sprite so Start can read it.
    /// </summary>
    void Awake() {
        sprite = GetComponent<UISprite>();
        width = Screen.width;
    }

    void Start() {
        refreshAnchors();
    }

    void refreshAnchors() {
        int realSize = sprite.width;
        TORVORO.d("TEXT SIZE " + name + " :" + realSize);
        if (realSize > maxSize) {
            sprite.width = maxSize;
            sprite.MarkAsChanged();
            sprite.UpdateAnchors();
        }
    }
}
