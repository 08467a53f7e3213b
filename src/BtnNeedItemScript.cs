/*
 * Shows one entry of the current world part's base build cost, where btnID indexes baseBuildCost.
 * initButton picks the icon by resource type, and refresh compares the player's stock with the
 * needed amount. The isEnought object doubles as the state that isEnoughItems reads, so its answer
 * is only as fresh as the last refresh. Enough stock shows just the cost; too little shows
 * have/need. A zero cost or an unknown type hides the whole button.
 */
using UnityEngine;

public class BtnNeedItemScript : TORVOROButtonBaseScript 
{
    private TypeValueData typeValueData;
    public UI2DSprite icoSprite;
    public UILabel lValue;
    public GameObject isEnought;

    protected override void initButton()
    {
        WorldData wd = GameData.getWorldPartFor(PlayerController.world().worldPart);
        // With no world data or no cost list, this returns before loading the entry, setting an
        // icon or refreshing.
        if(wd == null || wd.baseBuildCost == null)
        {
            return;
        }
        this.typeValueData = wd.baseBuildCost[this.btnID];

        if (typeValueData.type == GameIds.Ico_Diamonds) 
        {
            icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getDiamond();
        }
        else if (typeValueData.type == GameIds.Ico_Coins)
        {
            icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMoney();
        }
        else if (typeValueData.type == GameIds.Ico_Wood)
        {
            icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getWood();
        }
        else if (typeValueData.type == GameIds.Ico_Pills)
        {
            icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getPills();
        }
        else if ((int)typeValueData.type >= (int)MineralType.Mineral_Empty && (int)typeValueData.type <= (int)MineralType.Mineral_Rock_27)
        {
            icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral((int)typeValueData.type);
        }
        refresh();
    }

    /// <summary>
    /// Reads the indicator's active state rather than recounting stock.
    /// </summary>
    public bool isEnoughItems()
    {
        return this.isEnought.activeSelf;
    }

    public override void refresh()
    {
        // needValue is read up front because the visibility check after the type branches also
        // uses it.
        long needValue = this.typeValueData.needValue;

        if (typeValueData.type == GameIds.Ico_Diamonds)
        {
            if (GUtils.isAwailableForPlayerDiamonds(needValue))
            {
                this.isEnought.SetActive(true);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(needValue);
            }
            else
            {
                this.isEnought.SetActive(false);
                // Short stock shows have/need through formatMoney; for example, 40 of 100 diamonds
                // reads as 40/100.
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(GC.game().diamonds) + "/" + GUtils.formatMoney(needValue);
            }
        }
        else if (typeValueData.type == GameIds.Ico_Coins)
        {
            if (GUtils.isAwailableForPlayerMoney(needValue))
            {
                this.isEnought.SetActive(true);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(needValue);
            }
            else
            {
                this.isEnought.SetActive(false);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(GC.game().money) + "/" + GUtils.formatMoney(needValue);
            }
        }
        else if (typeValueData.type == GameIds.Ico_Wood)
        {
            if (GUtils.isAwailableForPlayerWood(needValue))
            {
                this.isEnought.SetActive(true);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(needValue);
            }
            else
            {
                this.isEnought.SetActive(false);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(GC.game().wood) + "/" + GUtils.formatMoney(needValue);
            }
        }
        else if (typeValueData.type == GameIds.Ico_Pills)
        {
            if (GUtils.isAwailableForPlayerPills(needValue))
            {
                this.isEnought.SetActive(true);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(needValue);
            }
            else
            {
                this.isEnought.SetActive(false);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(GC.game().pills) + "/" + GUtils.formatMoney(needValue);
            }
        }
        else if ((int)typeValueData.type >= (int)MineralType.Mineral_Empty && (int)typeValueData.type <= (int)MineralType.Mineral_Rock_27)
        {
            // Minerals are counted through the player controller by type id, the same lookup the
            // backpack mineral rows use.
            int mineralCount = PlayerController.get().getMineralCountFor((int)typeValueData.type);
            if (mineralCount >= needValue)
            {
                this.isEnought.SetActive(true);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(needValue);
            }
            else
            {
                this.isEnought.SetActive(false);
                lValue.text = TORVOROUtils.emptyString + GUtils.formatMoney(mineralCount) + "/" + GUtils.formatMoney(needValue);
            }
        }
        else
        {
            TORVORO.w("Item doesn't exist - disable");
            // An unknown resource type stays hidden, whatever its cost.
            this.gameObject.SetActive(false);
            return;
        }

        // For a known type this decides visibility: a zero cost hides the button, any other cost
        // shows it.
        if(needValue == 0)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
        }
    }
}
