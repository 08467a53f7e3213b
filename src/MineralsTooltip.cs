/*
 * Tooltip for one mineral type. The static helper builds it from a prefab and fills it.
 * showForMineral picks the sprite source, fills the name, value icon and price by category, then
 * shows the tooltip. Special treasures 1, 2 and 3 show diamond, pills and wood with price 1. Other
 * minerals show their name and coin value only once the achievement for that mineral in the
 * current world is unlocked, otherwise an unknown label. The depth label is " - " in every branch.
 */
using UnityEngine;

public class MineralsTooltip : TORVOROToolTipInterface 
{
    public UI2DSprite mineralSprite;
    public UI2DSprite valueSprite;
    public UILabel lName;
    public UILabel lPrice;
    public UILabel lDeep;
    public UILabel lWorld;
    public static MineralsTooltip showMineralTooltip(MineralType minType)
    {
        MineralsTooltip tooltip = TORVORODialog.CreateViewAsTooltip<MineralsTooltip>("Prefab/tooltipForMinerals");
        tooltip.showForMineral(minType);
        return tooltip;
    }
    public void showForMineral(MineralType minType)
    {
        // Types below Mineral_Special_Treasure_1 count as normal. This only matters for the
        // fallback sprite lookup used when no world sprite factory exists.
        bool isNormalItem = (byte)minType < (byte)MineralType.Mineral_Special_Treasure_1;
        if (FactoryWorldEarthSprite.factory() != null)
        {
            mineralSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral((byte)minType); 
        }
        else
        {
            mineralSprite.sprite2D = FactorySprite.factory().getMineralSprite(isNormalItem, (byte)minType, GC.get().worldID);
        }

        if (minType == MineralType.Mineral_Special_Treasure_1)
        {
            lName.text = TORVOROLoc.Get("global_diamond");
            valueSprite.sprite2D = GlobalSprites.factory().getDiamond();
            lPrice.text = "1";
            lDeep.text = " - ";
        }
        else if (minType == MineralType.Mineral_Special_Treasure_3)
        {
            lName.text = TORVOROLoc.Get("global_wood");
            valueSprite.sprite2D = GlobalSprites.factory().getWood();
            lPrice.text = "1";
            lDeep.text = " - ";
        }
        else if (minType == MineralType.Mineral_Special_Treasure_2)
        {
            lName.text = TORVOROLoc.Get("global_pills");
            valueSprite.sprite2D = GlobalSprites.factory().getPills();
            lPrice.text = "1";
            lDeep.text = " - ";
        }
        else
        {
            if(AchievementsUtils.isAchievementUnlocked(GC.get().worldID, minType))
            {
                valueSprite.sprite2D = GlobalSprites.factory().getMoney();
                lName.text = TextsUtils.getMineralName((byte)minType, GC.get().worldID);
                lPrice.text = TORVOROUtils.emptyString + GUtils.getMineralValueFor((byte)minType, GC.get().worldID);
                lDeep.text = " - ";
            }
            else
            {
                lName.text = TORVOROLoc.Get("global_unknown").ToUpper();
                lPrice.text = " - ";
                lDeep.text = " - ";
                valueSprite.sprite2D = GlobalSprites.factory().getMoney();
            }
        }
        // The world label key is built from the current world id; for example, world 2 uses
        // worldsui_world_2.
        lWorld.text = TORVOROLoc.Get("worldsui_world_" + GC.get().worldID);

        // Shown only after every label and sprite is set.
        this.onShow();
    }
}
