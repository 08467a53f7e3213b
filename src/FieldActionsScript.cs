/*
 * Runs the special behaviour of one field. It hides all effect children, picks one
 * BaseFieldComponent from allComponents for a MineralType, and forwards action checks and special
 * calls to that component. setAs first resets everything, then looks up a slot index in
 * GameData.FieldClassComponentsIds and calls createAs on the chosen component. If the lookup or
 * creation fails, the whole field object is disabled. Components are cached lazily on the first
 * reset, so the getters return null until then.
 */
using System;
using System.Collections;
using UnityEngine;


public class FieldActionsScript : MonoBehaviour
{
    /// <summary>
    /// Hidden in the inspector because FieldInsideScript.updateFieldMineral fills it at runtime the
    /// first time it sees it null.
    /// </summary>
    [HideInInspector]
    public Field		parent;

    private Animator    animScript;
    private FieldParticleEmiterScript mEmitter;
    protected BoxCollider2D mStoneCollider;
    
    public GameObject   gas;
    public GameObject   lawa;
    public GameObject   water;
    public GameObject   stone;
    public GameObject   death;
    public GameObject   teleport;
    public GameObject   holder;
    public GameObject   thunder;
    public SpriteRenderer mineSprite;
    public SpriteRenderer bombSprite;
    public BaseFieldComponent[] allComponents;

    /// <summary>
    /// At most one component is live at a time; null means checkActions and callSpecialFunction do
    /// nothing.
    /// </summary>
    private BaseFieldComponent activeComponent;

    /// <summary>
    /// Each call kills every component, not just the active one, so a field that changes type
    /// starts with no leftover behaviour.
    /// </summary>
    private void resetFieldActions()
    {
        if (mEmitter == null) { mEmitter = this.GetComponent<FieldParticleEmiterScript>();  }
        if (mStoneCollider == null) { mStoneCollider = stone.GetComponent<BoxCollider2D>(); }
        if (animScript == null) { animScript = this.GetComponent<Animator>(); }

        if (animScript.enabled)
        {
            animScript.StopPlayback();
            animScript.enabled = false;
        }

        TORVOROUtils.disable(teleport);
        TORVOROUtils.disable(death);

        TORVOROUtils.disable(gas);
        TORVOROUtils.disable(lawa);
        TORVOROUtils.disable(water);
        TORVOROUtils.disable(holder);

        TORVOROUtils.disable(mineSprite.gameObject);
        TORVOROUtils.disable(bombSprite.gameObject);
        TORVOROUtils.disable(thunder);

        TORVOROUtils.disable(stone);
        // Puts the stone back at its local origin in case a component moved it.
        stone.transform.localPosition = new Vector3(0, 0, 0);
        if (mStoneCollider.enabled)	{ mStoneCollider.enabled = false; }

        this.deteachAllActionComponents();
        this.activeComponent = null;
        if (mEmitter != null) { mEmitter.stopParticles(); }
    }

    public BoxCollider2D getStoneCollider() { return this.mStoneCollider;  }

    /// <summary>
    /// setAs calls this only after resetFieldActions has cleared activeComponent, so
    /// deteachComponent here finds nothing active and prevData comes back null.
    /// </summary>
    private bool attachComponent(MineralType minType)
    {
        ArrayList prevData = this.deteachComponent();
        if (!GameData.FieldClassComponentsIds.ContainsKey(minType)) { return false; }

        try
        {
            int slot = (int)GameData.FieldClassComponentsIds[minType];
            // A slot outside allComponents is treated like an unmapped type: false, and setAs then
            // disables the field.
            if (allComponents == null || slot < 0 || slot >= allComponents.Length) { return false; }

            this.activeComponent = this.allComponents[slot];
            this.activeComponent.createAs(this, minType, prevData); 
        }
        catch (Exception e)
        {
            // Any exception from createAs is reported and turned into a failed attach rather than
            // being propagated.
            TORVORO.exc(e);
            return false;
        }

        return true;
    }

    private ArrayList deteachComponent()
    {
        if (this.activeComponent == null)
        {
            this.deteachAllActionComponents();
            return null;
        }

        // The active component's data is read before Die, because after Die the reference is
        // dropped.
        ArrayList res = this.activeComponent.getPrevComponentData();
        this.activeComponent.Die();
        this.activeComponent = null;
        this.deteachAllActionComponents();
        return res;
    }

    private void deteachAllActionComponents()
    {
        if (allComponents == null) { return; }
        for (int i = 0; i < allComponents.Length; i++)
        {
            if (allComponents[i] != null) { allComponents[i].Die(); }
        }
    }

    public bool setAs(MineralType minType) 
    {
        this.resetFieldActions();
        if (!this.attachComponent(minType))
        {
            // On failure the field's game object is deactivated as well as reset.
            this.disable();
            return false;
        }

        return true;
    }

    public virtual void checkActions(MineralType minType, int fieldX, int fieldY)
    {
        if (this.activeComponent == null) { return; }
        this.activeComponent.checkActions(minType, fieldX, fieldY);
    }

    public void manualDeteach()
    {
        this.deteachComponent();
    }

    public void callSpecialFunction()
    {
        if (this.activeComponent == null) { return; }
        this.activeComponent.callSpecialAction();
    }


    public void disable()
    {
        this.resetFieldActions();
        TORVOROUtils.disable(this.gameObject);
    }

    public void destroyStone()
    {
        parent.destroyStone();
    }

    public Animator getAnimator() { return animScript; }

    public Field getParent() { return parent; }

    public FieldParticleEmiterScript getEmitter() { return mEmitter;  }

}
