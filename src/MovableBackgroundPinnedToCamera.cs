/*
 * Scrolls a background texture by offsetting the material's main texture by the followed position
 * times xScale and yScale. The mesh is hidden whenever that position is at or above
 * replacementStartY.
 */
using UnityEngine;

public class MovableBackgroundPinnedToCamera : MonoBehaviour {
    public SpriteRenderer skyObj;
    public Transform movableObject;
    public float xScale = 0;
    public float yScale = 0;
    public Color textureColor = Color.white;
    public float replacementStartY = 6.4f;
    MeshRenderer spriteRend;
    void Awake() {
        spriteRend = GetComponent<MeshRenderer>();
    }

    void Start() {
        // Runs one update immediately, so the first frame already has the right offset and
        // visibility.
        LateUpdate();
    }
    void LateUpdate() {
        if (movableObject.position.y >= replacementStartY) {
            if (spriteRend.enabled) {
                spriteRend.enabled = false;
            }
            return;
        }
        if (!spriteRend.enabled) {
            spriteRend.enabled = true;
        }
        float offsetX = movableObject.transform.position.x * xScale;
        float offsetY = movableObject.transform.position.y * yScale;
        spriteRend.material.SetTextureOffset("_MainTex", new Vector2(offsetX, offsetY));
        spriteRend.material.color = textureColor;
    }
}
