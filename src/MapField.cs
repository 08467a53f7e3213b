/*
 * Draws one cell of the map view. refreshField picks one of three states. Sky cells (fieldY >= 0)
 * hide everything, cells at least MAP_MAX_DISTANCE + 1 from the player start are covered by an
 * opaque black shade, and the rest read their type from GameWorldHelper.getMapWorldField. Those
 * are rebuilt only when the type differs from the cached prevFieldType. A rebuild lowers the type
 * according to the user's map level, then picks a ground sprite or hands off to MapFieldSpecial,
 * which may change this cell's ground.
 */
using UnityEngine;

public class MapField : FieldInterface
{
    public MineralType fieldType;
    public int fieldX;
    public int fieldY;
  
    public GameObject groundObj;
    public GameObject specialObj;
    public GameObject backObj;
    public SpriteRenderer shadeSprite;

    public MapFieldSpecial specialMapField;
    /// <summary>
    /// Cache of the last drawn world type; the sky and shaded states reset it so the next visible
    /// refresh rebuilds, unless the world returns MineralUnknown itself.
    /// </summary>
    private MineralType prevFieldType = MineralType.MineralUnknown;
    public SpriteRenderer fieldSprite;

    public override void initAsField(int x, int y, bool canFinish)
    {
        // The back-reference must be set before refreshField, because MapFieldSpecial calls
        // parentField.setGround and updateGroundSprite while building.
        this.specialMapField.parentField = this;
        fieldX = x;
        fieldY = y;
        refreshField();
    }

    public override void refreshField()
    {
        if (this.fieldY >= 0)
        {
            // this is feild top sky, never update this
            this.prevFieldType = MineralType.MineralUnknown;
            this.setBack(false);
            this.shadeSprite.gameObject.SetActive(false);
            this.setGround(false);
            this.setSpecial(false);
            return;
        }

        // Distance in world units between the player start and this cell, with z ignored. With a
        // MAP_MAX_DISTANCE of 10, a cell 11 or more away is blacked out.
        float distMapLengh = Vector3.Distance(MapSC.get().getMapUI().getPlayerStartPos(), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0));
        if ((Mathf.Abs(distMapLengh)) >= (MapSC.get().MAP_MAX_DISTANCE + 1))
        {
            this.shadeSprite.color = new Vector4(0, 0, 0, 1);
            this.shadeSprite.gameObject.SetActive(true);
            this.prevFieldType = MineralType.MineralUnknown;
            this.setBack(false);
            this.setGround(false);
            this.setSpecial(false);
            return;
        }

        this.shadeSprite.gameObject.SetActive(false);
        this.fieldType = GameWorldHelper.getMapWorldField(this.fieldX, this.fieldY);
        // An unchanged type keeps the current visuals, so repeated refreshes are cheap.
        if (this.fieldType == this.prevFieldType) { return; }

        // The raw world type is cached here, before updateMapLevel rewrites fieldType, so the next
        // comparison uses the undowngraded value.
        this.prevFieldType = this.fieldType;
        this.specialMapField.resetFieldSpecial();
        this.updateFieldForNewType();
    }

    /// <summary>
    /// Rewrites fieldType in place so features stay hidden until the user's level unlocks them.
    /// Special treasures need level 6, the immortal base 4 and the teleport 5. Example: at level 3
    /// a MineralImmortal_Base cell is drawn as ground only, while at level 4 it is left as is.
    /// </summary>
    private void updateMapLevel()
    {
        int lvl = MapWorld.getUserMapLevel();
        if (lvl < 6 && fieldType >= MineralType.Mineral_Special_Treasure_1 && fieldType <= MineralType.Mineral_Special_Treasure_6)
        {
            fieldType = MineralType.MineralGroundOnly;
            return;
        }

        if (lvl < 4 && fieldType == MineralType.MineralImmortal_Base)
        {
            fieldType = MineralType.MineralGroundOnly;
            return;
        }

        if (lvl < 5 && fieldType == MineralType.MineralTeleport)
        {
            fieldType = MineralType.MineralEmpty;
            return;
        }
    }

    private void updateFieldForNewType()
    {
        // The back object is shown for every visible cell, whatever its type.
        this.setBack(true);
        updateMapLevel();

        if (this.fieldType == MineralType.MineralEmpty ||
            this.fieldType == MineralType.MineralDigging ||
            this.fieldType == MineralType.MineralBaseEmpty)
        {
            this.setGround(false);
            this.setSpecial(false);
            return;
        }

        if (this.fieldType == MineralType.MineralImmortal)
        {
            this.setGround(true);
            this.setSpecial(false); 
            this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(1);
            return;
        }

        if (this.fieldType == MineralType.MineralGroundOnly)
        {
            this.setGround(true);
            this.setSpecial(false);
            return;
        }

        if (this.fieldType == MineralType.MineralTeleport)
        {
            this.setGround(false);
            this.setSpecial(true);
            this.specialMapField.teleport.SetActive(true);
            return;
        }

        if (this.fieldType == MineralType.MineralHardToDestroy_1)
        {
            this.setGround(true);
            this.setSpecial(false);
            // Below level 1, each hard-to-destroy variant shows the same index 2 ground sprite
            // instead of its own.
            if (setAsUnknownObstacle()) { return; }
            this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(4);
            return;
        }

        if (this.fieldType == MineralType.MineralHardToDestroy_2)
        {
            this.setGround(true);
            this.setSpecial(false);
            if (setAsUnknownObstacle()) { return; }
            this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(6);
            return;
        }

        if (this.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1)
        {
            this.setGround(true);
            this.setSpecial(false);
            if (setAsUnknownObstacle()) { return; }
            this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(5);
            return;
        }

        if (this.fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2)
        {
            this.setGround(true);
            this.setSpecial(false);
            if (setAsUnknownObstacle()) { return; }
            this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(7);
            return;
        }

        // Ground is turned on before the special handling, because some special types hide it or
        // replace its sprite through parentField.
        this.setGround(true);
        if (this.specialMapField.updateSpecialFieldForNewType(this.fieldType))
        {
            this.setSpecial(true);
            return;
        }

        // Types MapFieldSpecial does not draw leave plain ground with no special overlay.
        this.setSpecial(false);
    }

    private bool setAsUnknownObstacle()
    {
        int lvl = MapWorld.getUserMapLevel();
        if (lvl >= 1) { return false; }

        this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
        return true;
    }

    public void setGround(bool isEnabled)
    {
        this.groundObj.SetActive(isEnabled);
        // Enabling or disabling always resets the sprite to index 2, so specific sprites are set
        // after this call.
        this.fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
    }

    public void updateGroundSprite(Sprite newSprite)
    {
        // A null sprite hides the ground instead of showing an empty renderer.
        if (newSprite == null)
        {
            this.setGround(false);
            return;
        }

        this.groundObj.SetActive(true);
        this.fieldSprite.sprite = newSprite;
    }

    private void setSpecial(bool isEnabled)
    {
        this.specialObj.SetActive(isEnabled);
    }
    
    private void setBack(bool isEnabled)
    {
        this.backObj.SetActive(isEnabled);
    }
    public Vector2 getFieldPos()
    {
        return new Vector2(fieldX, fieldY);
    }

    public int getFieldX() { return fieldX; }
    public int getFieldY() { return fieldY; }

}
