/*
 * Keeps one grid cell's visuals and colliders in step with the world map read through
 * GameWorldHelper. initAsField moves the cell to new coordinates, can first clear a leftover
 * digging state, and then calls refreshField. refreshField re-reads the cell's mineral type and
 * passes it to the inside mineral only when the type or position changed or a forced update is
 * pending. The enable/disable step runs on every refresh. digField hands digging to the inside
 * mineral and runs a particle effect that delayed callbacks switch off, while stopDiggingField
 * writes the cell back to empty.
 */
using UnityEngine;

public class Field : FieldInterface
{
    public LightningsScript lightningScript ;
    public RapidStartStopParticleScript diggingParticle;
    public SpriteRenderer shadeSprite;
    public MineralType fieldType;
    public int fieldX;
    public int fieldY;
    public FieldParticleEmiterScript particleEmiter;
    public FieldInsideScript mInsideMineral;
    public GameObject collisions;
    public GameObject collisionsFallingChecker;
    public GameObject backgroundField;
    public GameObject backgroundTopField;

    /// <summary>
    /// Cache of the state last passed to the inside mineral; Unknown and 999 make sure the first
    /// refresh can never match it.
    /// </summary>
    MineralType prevFieldType = MineralType.MineralUnknown;
    int prevFieldX = 999;
    int prevFieldY = 999;
    /// <summary>
    /// When set, the next refreshField passes the state on even if type and position are unchanged;
    /// the pass itself clears it.
    /// </summary>
    bool oneMoreUpdate = false;


    public override void initAsField(int x, int y, bool canFinish)
    {
        if (lightningScript != null)
        {
            lightningScript.gameObject.disable();
        }

        if (diggingParticle != null)
        {
            diggingParticle.stopParticles();
            diggingParticle.gameObject.disable();
        }


        fieldX = x;
        fieldY = y;

        if (canFinish)
        {
            finishPrevActiveState(GameWorldHelper.getWorld(x, y));
        }

        oneMoreUpdate = false;
        refreshField();
    }

    public void updateFieldActions()
    {
        // Time.time counts seconds from startup, so checks are skipped during the first tenth of a
        // second.
        if (Time.time < 0.1f)
            return;
        mInsideMineral.checkActions(fieldType, fieldX, fieldY);
    }

    public void refreshFieldAndReupdate()
    {
        oneMoreUpdate = true;
        refreshField();
    }

    public override void refreshField()
    {
        shadeSprite.gameObject.disable();

        // Runs before the cache check, so the falling checker stays current even when the cell
        // type did not change.
        updateCollisionForFalling(fieldX, fieldY);
        fieldType = GameWorldHelper.getWorld(fieldX, fieldY);
        // Unchanged cell: only the object and collider states are re-applied, and the costly
        // mineral update is skipped.
        if (!oneMoreUpdate && fieldType == prevFieldType && prevFieldX == fieldX && prevFieldY == fieldY)
        {
            enableOrDisableField();
            return;
        }
        oneMoreUpdate = false;
        prevFieldType = fieldType;
        prevFieldX = fieldX;
        prevFieldY = fieldY;
        mInsideMineral.updateFieldMineral(fieldType, this);
        enableOrDisableField();
    }

    private void updateTopFields()
    {
        // Only row -1 shows the top background.
        if (fieldY == -1)
        {
            backgroundTopField.enable();
        }
        else{
            backgroundTopField.disable();
        }

        // Negative rows always keep their background. For y >= 0 it starts hidden and is shown
        // again by every branch of enableOrDisableField except the empty one. For example, y=3 and
        // empty stays hidden, while y=3 and digging shows it again.
        if(fieldY >= 0)
        {
            backgroundField.disable();
        }else {
            backgroundField.enable();
        }
    }

    private void enableOrDisableField()
    {
        updateTopFields();
        if (fieldType == MineralType.MineralEmpty || fieldType == MineralType.MineralBaseEmpty)
        {
            disableField();
        }
        else if (fieldType == MineralType.MineralDeath)
        {
            disableOnlyCollision();
        }
        else if(fieldType >= MineralType.WootMutation1 && fieldType <= MineralType.WootMutation3)
        {
            disableOnlyCollision();
        }
        else if (fieldType == MineralType.MineralDigging)
        {
            diggingField();
        }
        else if (fieldType == MineralType.MineralExplosion || fieldType == MineralType.MineralExplosion2)
        {
            disableOnlyCollision();
        }
        else
        {
            enableField();
        }
    }

    private void finishPrevActiveState(MineralType typeToCheck)
    {
        // Relies on ItemChest1 to ItemChest31 being a contiguous enum range; any other type except
        // digging leaves the world untouched.
        if (typeToCheck < MineralType.ItemChest1 || typeToCheck > MineralType.ItemChest31)
        {
            if (typeToCheck != MineralType.MineralDigging)
                return;
        }

        // A cell still marked as digging when the slot is reused is written back to empty in the
        // world.
        if (typeToCheck == MineralType.MineralDigging)
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, fieldX, fieldY);
        }
        else if (typeToCheck  == MineralType.MineralExplosion)
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, fieldX, fieldY);
        } else if(typeToCheck == MineralType.MineralGasExplosion ||
            typeToCheck == MineralType.MineralLawaExplosion || typeToCheck == MineralType.MineralWaterExplosion)
        {
            GameWorldHelper.updateWorld(MineralType.MineralEmpty, fieldX, fieldY);
        }
    }

    private void disableField()
    {
        gameObject.enable();
        collisions.disable();
    }

    private void disableOnlyCollision()
    {
        backgroundField.enable();
        gameObject.enable();
        collisions.disable();
    }

    private void diggingField()
    {
        gameObject.enable();
        collisions.disable();
        backgroundField.enable();
    }
    

    private void enableField()
    {
        gameObject.enable();
        collisions.enable();
        backgroundField.enable();
    }

    private void updateCollisionForFalling(int x, int y)
    {
        // The falling checker is active only while the world cell at y+1 is empty.
        if(GameWorldHelper.isEmptyInWorld(x, y+1))
        {
            collisionsFallingChecker.enable();
        }
        else {
            collisionsFallingChecker.disable();
        }
    }

    //////////////
    //Functions
    //////////////

    public SpriteRenderer getMainField()
    {
        return mInsideMineral.fieldSprite;
    }

    public void digField(DigDirection direction, float speed)
    {
        if(direction == DigDirection.DigDown)
        {
            mInsideMineral.digDown(speed);
        } else if (direction == DigDirection.DigLeft)
        {
            mInsideMineral.digLeft(speed);
        } else if (direction == DigDirection.DigRight)
        {
            mInsideMineral.digRight(speed);
        }

        if (diggingParticle != null)
        {
            diggingParticle.gameObject.SetActive(true);
            diggingParticle.playParticles(null);
            // The effect lasts one dig period plus 300 ms; for speed 2 that is 1000/2 + 300 = 800
            // ms.
            int timeToStop = (int)((1f / speed) * 1000) + 300;
           
            TORVOROSyncThread.onPostStart(timeToStop, () => {
                // Unity's overloaded equality makes this true once the component is destroyed, so
                // late callbacks do nothing. Emission stops first, and the object is deactivated
                // 500 ms later.
                if (this == null)
                    return;
                diggingParticle.stopParticles();
                TORVOROThread.onPostStart(this, 500, () => {
                    if (this == null)
                        return;
                    diggingParticle.gameObject.SetActive(false);
                });
            });
        }
    }
    

    public void stopDiggingField()
    {
        // The world is set to empty before the inside mineral stops digging.
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, fieldX, fieldY);
        mInsideMineral.stopDigging();

        if (diggingParticle != null)
        {
            diggingParticle.stopParticles();
            diggingParticle.gameObject.SetActive(false);
        }
    }

    public Vector2 getFieldPos()
    {
        return new Vector2(fieldX, fieldY);
    }

    public int getFieldX()
    {
        return fieldX;
    }

    public int getFieldY()
    {
        return fieldY;
    }

    public void checkEmiterForActions()
    {
        // Each type picks a fixed effect slot (gas 0, lava 1, water 2, thunder 3). When playback
        // completes, its callback starts a delayed stop. Other types emit nothing.
        if(fieldType == MineralType.MineralGas_0 || fieldType == MineralType.MineralGas_1)
        {
            particleEmiter.playParticles(0, () => {
                particleEmiter.delayStopParticles();
            });
        } else if (fieldType == MineralType.MineralLawa_0 || fieldType == MineralType.MineralLawa_1)
        {
            particleEmiter.playParticles(1, () => {
                particleEmiter.delayStopParticles();
            });
        } else if (fieldType == MineralType.MineralWater_0)
        {
            particleEmiter.playParticles(2, () => {
                particleEmiter.delayStopParticles();
            });
        }else  if (fieldType == MineralType.MineralThunder)
        {
            particleEmiter.playParticles(3, () => {
                particleEmiter.delayStopParticles();
            });
        }
    }

    public void destroyStone()
    {
        // Only the world map changes here; the cell's visuals follow at its next refreshField.
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, fieldX, fieldY);
    }

    public override void clearObject()
    {
        // Resetting the cached type makes the next refresh pass its state on even at the same
        // position.
        prevFieldType = MineralType.MineralUnknown;
        oneMoreUpdate = true;
    }

    public void callSpecialAction()
    {
        // Without an inside mineral or a script on it, the call does nothing.
        if (mInsideMineral == null || mInsideMineral.fieldScript == null)
            return;
        mInsideMineral.fieldScript.callSpecialFunction();
    }

    public LightningsScript getLightningsEmiter()
    {
        return lightningScript;
    }
}
