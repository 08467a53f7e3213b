/*
 * Builds the special overlay for one map cell. updateSpecialFieldForNewType clears every overlay,
 * reads the user's map level, and matches the type against enum ranges. Minerals and treasures
 * show generic sprites until levels 2 and 3, and hazard types show a single unknown-obstacle
 * sprite while the level is below 1. Some types also hide or replace the parent cell's ground. A
 * true result tells MapField to show the special object, and false leaves it hidden.
 */
using UnityEngine;

public class MapFieldSpecial : MonoBehaviour
{
    /// <summary>
    /// Filled by MapField.initAsField; the immortal, death, stone and explosion-stone branches use
    /// it.
    /// </summary>
    [HideInInspector]
    public MapField parentField;

    public GameObject gas;
    public GameObject lawa;
    public GameObject water;
    public GameObject undestructiveBase;
    public GameObject death;
    public GameObject teleport;
    public GameObject holder;
    public GameObject lightings;

    public SpriteRenderer mineralSprite;
    public SpriteRenderer mineSprite;
    public SpriteRenderer bombSprite;



    public bool updateSpecialFieldForNewType(MineralType fieldType)
    {
        // Clears all overlays first, so only the one chosen below is active.
        resetFieldSpecial();
        int  lvl = MapWorld.getUserMapLevel();

        if (fieldType >= MineralType.MineralHard && fieldType <= MineralType.MineralSilver)
        {
            mineralSprite.gameObject.SetActive(true);
            // Below level 2 every mineral shows the same generic sprite, index 0; from level 2 on,
            // the real mineral sprite is used.
            if (lvl < 2)
            {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(0);
            }
            else
            {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getMineral((byte)fieldType);
            }            
            
            // A null sprite returns false, so MapField hides the special object instead of showing
            // an empty renderer.
            if (mineralSprite.sprite == null) { return false; }
            return true;
        }

        if (fieldType >= MineralType.MineralCoin && fieldType <= MineralType.MineralPots2)
        {
            mineralSprite.gameObject.SetActive(true);
            if (lvl < 3)
            {
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(1);
            }
            else
            {
                // Treasure values are shifted by 31, as in FieldInsideScript, so value 31 maps to
                // treasure index 0.
                mineralSprite.sprite = FactoryWorldEarthSprite.factory().getTreasure((byte)fieldType - 31);
            }            
        
            if (mineralSprite.sprite == null) { return false; }
            return true;
        }

        if (fieldType == MineralType.MineralWater_0)
        {
            // Below level 1 the placeholder is drawn and true is returned, so the real water
            // effect is not enabled.
            if (setAsUnknownObstacle(lvl)) { return true; }

            water.SetActive(true);
            return true;
        }

        if (fieldType == MineralType.MineralThunder)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }

            // The lightning object is optional and may be unassigned on some prefabs.
            if (this.lightings != null) { lightings.SetActive(true); }
            return true;
        }

        if (fieldType >= MineralType.MineralLava && fieldType <= MineralType.MineralLavaBg)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }

            lawa.SetActive(true);
            return true;
        }

        if (fieldType >= MineralType.MineralPoisonGas && fieldType <= MineralType.MineralPoisonGasBg)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }

            gas.SetActive(true);
            return true;
        }

        // Not gated by level: the base replaces the ground entirely, so the parent's ground is
        // hidden.
        if (fieldType == MineralType.MineralImmortal_Base || fieldType == MineralType.MineralImmortal2)
        {
            parentField.setGround(false);
            undestructiveBase.SetActive(true);
            return true;
        }

        if (fieldType == MineralType.MineralDeath)
        {
            // Passing null hides the parent's ground.
            parentField.updateGroundSprite(null);
            death.SetActive(true);
            return true;
        }

        if (fieldType == MineralType.MineralStone_0)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }

            // A stone is drawn by swapping the parent's ground sprite to index 1; no overlay child
            // is enabled.
            this.parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
            return true;
        }

        if (fieldType == MineralType.MineralMine_0)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }
            this.mineSprite.gameObject.SetActive(true);
            this.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
            return true;
        }

        if (fieldType == MineralType.MineralMine_1)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }
            this.mineSprite.gameObject.SetActive(true);
            this.mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
            return true;
        }

        if (fieldType == MineralType.MineralExplosionStone_0)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }
            // An explosion stone uses the stone ground plus a bomb sprite; variant 0 uses special
            // sprite 2 and variant 1 uses 3.
            this.parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));

            this.bombSprite.gameObject.SetActive(true);
            this.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
            return true;
        }

        if (fieldType == MineralType.MineralExplosionStone_1)
        {
            if (setAsUnknownObstacle(lvl)) { return true; }
            this.parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));

            this.bombSprite.gameObject.SetActive(true);
            this.bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false from level 1 up, which lets the caller draw the real effect. Below level 1 it
    /// shows the generic index 2 sprite through mineralSprite.
    /// </summary>
    private bool setAsUnknownObstacle(int  mapLvl)
    {
        if (mapLvl >= 1) { return false; }
        TORVOROUtils.enable(this.mineralSprite.gameObject);
        this.mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(2);
        return true;
    }

    /// <summary>
    /// Also called by MapField.refreshField before every rebuild; lightings is null-checked because
    /// it is optional, and the other references are assumed to be assigned.
    /// </summary>
    public void resetFieldSpecial()
    {
        TORVOROUtils.disable(teleport);
        TORVOROUtils.disable(death);
        TORVOROUtils.disable(gas);
        TORVOROUtils.disable(lawa);
        TORVOROUtils.disable(water);
        TORVOROUtils.disable(undestructiveBase);
        TORVOROUtils.disable(holder);
        if (this.lightings != null) { TORVOROUtils.disable(lightings); }

        TORVOROUtils.disable(mineSprite.gameObject);
        TORVOROUtils.disable(mineralSprite.gameObject);
        TORVOROUtils.disable(bombSprite.gameObject);
    }

}
