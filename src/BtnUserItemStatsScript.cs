using UnityEngine;

/// <summary>
/// One upgrade of a digger (btnID is the upgrade id) with its value at the digger's current level
/// of that upgrade or, with isMaxUpdate, at the highest level its digger level allows.
/// </summary>
public class BtnUserItemStatsScript : TORVOROButtonBaseScript
{
    public int diggerID;
    public bool isMaxUpdate;

    public UI2DSprite icoSprite;
    public UILabel lName;
    public UILabel lValue;

    protected override void initButton()
    {
        icoSprite.sprite2D = FactorySprite.factory().getUpgrade(btnID);
        lName.text = TextsUtils.getUpgradeName(btnID);
        refresh();
    }

    public override void refresh()
    {
        PlayerDiggerSettings digger = GC.digger(diggerID);
        int level = digger.getLevelFor((GameIds)btnID);
        if (isMaxUpdate)
        {
            level = digger.getMaxLevelFor((GameIds)btnID);
        }
        lValue.text = TextsUtils.showUpdateDependsOn((GameIds)btnID, level, diggerID);
    }
}
