/*
 * Maps a field's MineralType onto three child objects (ground, mineral, special) plus a dig
 * animator. updateFieldMineral first binds the parent and disables the actions script. It then
 * tries byte values 0–30 as minerals, 31–45 as treasures and 46–51 as special treasures. Next come
 * the fixed empty, immortal and ground-only cases, and finally the special types that hand off to
 * FieldActionsScript.setAs. The dig methods restart named animator states. checkActions forwards
 * to the actions script only while vertical player speed is within ±5.
 */
using UnityEngine;

public class FieldInsideScript : MonoBehaviour
{
    public GameObject		groundObj;
    public GameObject		mineralObj;
    public GameObject		specialObj;

    public SpriteRenderer	mineralSprite;
    public SpriteRenderer	fieldSprite;
    public Animator			fieldDigAnim;
    public FieldActionsScript fieldScript;

    public void updateFieldMineral(MineralType fieldType, Field parentMain)
    {
        // The parent is bound only once; later calls with a different parentMain keep the first
        // one.
        if (fieldScript.parent == null) { fieldScript.parent = parentMain; }
        // Clears any previous effects and component before a branch decides what the field now
        // shows.
        fieldScript.disable();

        // Returns before disableDigFieldAnim, so a dig animation already running on this field
        // keeps playing.
        if (fieldType == MineralType.MineralDigging)
        {
            setGround(true);
            setSpecial(false);
            setMineral(false);
            return;
        }

        this.disableDigFieldAnim();
        // A lookup whose factory sprite is null returns false and falls through, so such a code
        // ends up in the later type checks instead of showing an empty mineral.
        if (updateFieldAsMineral((byte)fieldType)) { return; }
        if (updateFieldAsTreasure((byte)fieldType)) { return; }
        if (updateFieldAsSpecialTreasure((byte)fieldType)) { return; }

        // Every path below this line shows no mineral sprite.
        setMineral(false);

        if (fieldType == MineralType.MineralEmpty ||
            fieldType == MineralType.MineralBaseEmpty)
        {
            setGround(false);
            setSpecial(false);
            return;
        }

        if (fieldType == MineralType.MineralImmortal)
        {
            setGround(true);
            setSpecial(false);
            // The specific sprite is assigned after setGround, because setGround always resets the
            // sprite to index 2.
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(3);
            return;
        }

        if (fieldType == MineralType.MineralGroundOnly)
        {
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
            return;
        }
            
        // Ground is enabled before the special checks; the explosion, death and mutation branches
        // switch it back off.
        setGround(true);
        if (updateFieldAsSpecial(fieldType)) { return; }

        setSpecial(false);
        // Types that match no branch fall back to plain ground with the special object hidden.
        fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
    }


    protected bool updateFieldAsTreasure(int fieldType)
    {
        // The index is shifted by 31, so 31 maps to treasure 0 and 45 to treasure 14.
        if (fieldType < 31 || fieldType > 45) { return false; }
        Sprite sprite = FactoryWorldEarthSprite.factory().getTreasure(fieldType - 31);
        if (sprite == null) { return false; }

        setGround(true);
        setSpecial(false);
        setMineral(true);
        mineralSprite.sprite = sprite;
        return true;
    }

    protected bool updateFieldAsSpecialTreasure(int fieldType)
    {
        // Shifted by 46: 46 maps to special treasure 0 and 51 to 5.
        if (fieldType < 46 || fieldType > 51) { return false; }
        Sprite sprite = FactoryWorldEarthSprite.factory().getSpecialTreasure(fieldType - 46);
        if (sprite == null) { return false; }

        setGround(true);
        setSpecial(false);
        setMineral(true);
        mineralSprite.sprite = sprite;
        return true;
    }

    protected bool updateFieldAsMineral(int fieldType)
    {
        // Mineral codes are passed to the factory unshifted, so 0–30 are used directly as indexes.
        if (fieldType < 0 || fieldType > 30) { return false; }
        Sprite sprite = FactoryWorldEarthSprite.factory().getMineral(fieldType);
        if (sprite == null) { return false; }

        setGround(true);
        setSpecial(false);
        setMineral(true);
        mineralSprite.sprite = sprite;
        return true;
    }

    /// <summary>
    /// The range checks depend on the declaration order of MineralType members, so reordering the
    /// enum changes which types land here. setAs's result is ignored: even when the component fails
    /// to attach, this still returns true with the special object shown.
    /// </summary>
    protected bool updateFieldAsSpecial(MineralType fieldType)
    {
        if (fieldType >= MineralType.MineralTeleport && fieldType <= MineralType.MineralMetalHolder)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }


        // Explosion, death and mutation fields hide the ground; the other branches keep the ground
        // the caller enabled.
        if (fieldType == MineralType.MineralExplosion2 ||
            fieldType == MineralType.MineralExplosion)
        {
            setGround(false);
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralDeath)
        {
            setGround(false);
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType >= MineralType.WootMutation1 &&
            fieldType <= MineralType.WootMutation3)
        {
            setGround(false);
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralThunder)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralWater_0)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType >= MineralType.MineralLawa_0 &&
            fieldType <= MineralType.MineralStone_0)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType >= MineralType.MineralHardToDestroy_1 &&
            fieldType <= MineralType.MineralHardToDestroy_AlmostDestroyed_2)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralImmortal_Base ||
            fieldType == MineralType.MineralImmortal2)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralMine_0 ||
            fieldType == MineralType.MineralMine_1)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        if (fieldType == MineralType.MineralExplosionStone_0 ||
            fieldType == MineralType.MineralExplosionStone_1)
        {
            setSpecial(true);
            fieldScript.setAs(fieldType);
            return true;
        }

        return false;
    }


    public virtual void checkActions(MineralType fieldType, int fieldX, int fieldY)
    {
        // Boundary example: a vertical speed of exactly 5 or -5 still runs the checks; 5.1 skips
        // them for this frame.
        if (Player.playerSpeedY > 5 || Player.playerSpeedY < -5) { return; }
        fieldScript.checkActions(fieldType, fieldX, fieldY);
    }

    protected void disableDigFieldAnim()
    {
        if (!fieldDigAnim.enabled) { return; }

        fieldDigAnim.StopPlayback();
        fieldDigAnim.enabled = false;
    }

    /// <summary>
    /// The sprite is reset to index 2 even when disabling, so callers wanting another ground sprite
    /// must assign it after this call.
    /// </summary>
    protected void setGround(bool isEnabled)
    {
        if (groundObj.activeSelf != isEnabled) { 	groundObj.SetActive(isEnabled); }
        fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
    }

    protected void setMineral(bool isEnabled)
    {
        if (mineralObj.activeSelf != isEnabled) { mineralObj.SetActive(isEnabled); }
    }

    protected void setSpecial(bool isEnabled)
    {
        // Disabling kills the active component before the object is hidden, so no behaviour
        // survives on a hidden special object.
        if (!isEnabled) { fieldScript.manualDeteach(); }
        if (specialObj.activeSelf != isEnabled) { specialObj.SetActive(isEnabled); }
    }

    public void digDown(float speed)
    {
        fieldDigAnim.enabled = true;
        fieldDigAnim.speed = speed;
        // Layer 0 at normalized time 0 restarts the state from its first frame even if it is
        // already playing.
        fieldDigAnim.Play("Down", 0, 0);
    }

    public void digLeft(float speed)
    {
        fieldDigAnim.enabled = true;
        fieldDigAnim.speed = speed;
        fieldDigAnim.Play("Left", 0, 0);
    }

    public void digRight(float speed)
    {
        fieldDigAnim.enabled = true;
        fieldDigAnim.speed = speed;
        fieldDigAnim.Play("Right", 0, 0);
    }

    public void stopDigging()
    {
        // The reset trigger is set before the animator is disabled, so it reaches the animator
        // while it is still enabled.
        fieldDigAnim.SetTrigger("reset");
        disableDigFieldAnim();
    }
}
