/*
 * Serves sprites for the earth world from five inspector-filled arrays, reached through a static
 * accessor that points at the first instance to wake. Each getter passes an index to the base
 * class's checkAndReturn. The named getters are shortcuts to fixed slots of the special treasure
 * array.
 */
using UnityEngine;

public class FactoryWorldEarthSprite : TORVOROFactorySprites {
    public Sprite[] worldMinerals;
    public Sprite[] worldSpecials;
    public Sprite[] worldGrounds;
    public Sprite[] worldTreasures;
    public Sprite[] worldSpecialTreasures;
	
    #region Factory methods
    protected static FactoryWorldEarthSprite _world = null;

    public static FactoryWorldEarthSprite factory() {
        return _world;
    }

    /// <summary>
    /// The first instance registers itself and any later, different one destroys its own
    /// GameObject. Unlike GlobalSprites, it is not kept across scene loads and does not call
    /// onAwake here.
    /// </summary>
    void Awake () {
        if (_world == null) {
            _world = this;
            TORVORO.d ("====== Creating " + GetType().Name + " instance =====");
        } else if(_world != this) {
            Destroy(gameObject);
            return;
        }
    }
    #endregion
	
	
	
    protected override void onAwake() {
    }

    public Sprite getGround (int spritePos) {
        return checkAndReturn (worldGrounds, spritePos);
    }

    public Sprite getTreasure (int spritePos) {
        return checkAndReturn (worldTreasures, spritePos);
    }
   
    public Sprite getSpecialTreasure (int spritePos) {
        return checkAndReturn (worldSpecialTreasures, spritePos);
    }

    public Sprite getSpecial (int spritePos) {
        return checkAndReturn (worldSpecials, spritePos);
    }

    public Sprite getMineral (int spritePos) {
        return checkAndReturn (worldMinerals, spritePos);
    }

    /// <summary>
    /// These are fixed positions in worldSpecialTreasures, so reordering that array changes what
    /// these shortcuts return.
    /// </summary>
    public Sprite getDiamond() {
        return getSpecialTreasure (0);
    }

    public Sprite getMoney() {
        return getSpecialTreasure (6);
    }

    public Sprite getFuel() {
        return getSpecialTreasure (3);
    }

    public Sprite getWood() {
        return getSpecialTreasure (2);
    }

    public Sprite getPills() {
        return getSpecialTreasure (1);
    }

    public Sprite getPuzzle() {		
        return getSpecialTreasure (5);
    }
}
