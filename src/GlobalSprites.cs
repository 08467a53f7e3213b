/*
 * Provides game-wide sprites from inspector-filled arrays and single fields, reached through a
 * static factory accessor that the first instance sets and that survives scene loads. Id-based
 * getters turn game ids into array indexes. rewardTypesToGlobalSprites maps reward ids to the
 * matching getter and falls back to the action icons.
 */
using UnityEngine;

public class GlobalSprites : TORVOROFactorySprites {
    public Sprite[] goalItems;
    public Sprite[] gameItemActions;
    public Sprite[] navigationSprites;
    public Sprite[] animalIco;

    public Sprite unknownSprite;
    public Sprite lockSprite;
    
    public Sprite onePuzzleItem;
    public Sprite moneyCollection;

    #region Factory methods
    protected static TORVOROFactorySprites fac = null;

    public static GlobalSprites factory() {
        return (GlobalSprites)fac;
    }

    /// <summary>
    /// Only the first instance registers and is kept across scene loads; any later one destroys its
    /// GameObject and returns before DontDestroyOnLoad or onAwake.
    /// </summary>
    void Awake () {
        if (fac == null) {
            fac = this;
            TORVORO.d ("====== Creating " + GetType().Name + " instance =====");
        } else if(fac != this) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
        onAwake ();
    }
    #endregion

	
	
	
    protected override void onAwake() {
    }
	
    public Sprite getNavigation (int spritePos) {
        return  checkAndReturn (navigationSprites, spritePos);
    }
	
    /// <summary>
    /// Goal item ids start at 100, so id 103 reads goalItems[3].
    /// </summary>
    public Sprite getGoalItems (int id) {
        return checkAndReturn (goalItems, id-100);
    }

    public Sprite getLock() {
        return lockSprite;
    }

    public Sprite getPuzzel() {
         return onePuzzleItem;
    } 

    public Sprite getPuzzleAnimalIcoFor(PuzzleAnimalType animID) {
        // Indexed by the byte value of the animal type.
        return checkAndReturn (animalIco, (byte)animID);
    }

    public Sprite getDiamond() {
        return getSprite (51);
    }

    public Sprite getMoney() {
        return getSprite (50);
    }

    public Sprite getMoneyCollection() {
        return moneyCollection;
    }

    public Sprite getFuel() {
        return getSprite (53);
    }

    public Sprite getLevel() {
        return getSprite (40);
    }

    public Sprite getUnknown() {
        return unknownSprite;
    }

    public Sprite getUpgrades() {
        return getSprite (41);
    }

    public Sprite getWood() {
        return getSprite (52);
    }

    public Sprite getPills() {
        return getSprite (54);
    }

    public Sprite getExp() {
        return getSprite (57);
    }

    /// <summary>
    /// Ids at or above GameIds.ActionMine are shifted to zero-based indexes, so ActionMine reads
    /// index 0; smaller ids are used as they are.
    /// </summary>
    public Sprite getActionItem (int id) {
        if (id >= (int)GameIds.ActionMine) id-= (int)GameIds.ActionMine;
        return checkAndReturn (gameItemActions, id);
    }

    // Getting global sprites ids from diggers actions like GameIds.Ico_Coins, GameIds.Ico_Diamonds
    public Sprite rewardTypesToGlobalSprites(int rewType) {
        // Coins map to the money collection sprite rather than getMoney, and any id without its
        // own case is treated as an action id.
        switch((GameIds)rewType) {
            case GameIds.Ico_Coins:
                return getMoneyCollection();
            case GameIds.Ico_Diamonds:
                return getDiamond();
            case GameIds.Ico_Pills:
                return getPills();
            case GameIds.Ico_Wood:
                return getWood();
            case GameIds.Ico_Life:
                return getSprite (49);
            case GameIds.Ico_Fuel:
                return getFuel();
            case GameIds.Ico_Exp:
                return getExp ();
            default:
            return getActionItem(rewType);
        }
    }
}
