using UnityEngine;

/// <summary>
/// One mineral or treasure that the world part selected in ChoosePlayerAndMapGUI holds; btnID is
/// the position in the world part's non-repeated list.
/// </summary>
public class BtnMineralScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;

    protected override void initButton()
    {
        int worldPart = ((ChoosePlayerAndMapGUI)parentUI).getSelectedWorldPart();
        WorldData world = GUtils.getWorldDataFor(worldPart);
        RandomizerSmallData mineral = world.getNonRepeatedMineralFor(btnID);
        if (mineral == null)
        {
            return;
        }
        icoSprite.sprite2D = FactorySprite.factory().getMineralSprite(mineral.isMineral, mineral.typeOfDataForMap, world.currentWorldID);
    }
}
