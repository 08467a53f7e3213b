/*
 * Backpack row for one mineral, where btnID is the mineral id. initButton sets the name, the icon
 * (only when a world sprite factory exists) and the coin icon once, then refresh updates the count
 * and the coin value of the whole stack. Removing an item plays a sound, tells the parent with id
 * 1 and then refreshes.
 */
using UnityEngine;

public class BtnBackpackMineral : TORVOROButtonBaseScript 
{
    public UILabel tvName;
    public UI2DSprite icoSprite;
    public UILabel tvCount;
    public IcoValueScript icoValueScript;

    protected override void initButton()
    {
        this.tvName.text = TextsUtils.getMineralName(this.btnID, PlayerController.world().world);
        if (FactoryWorldEarthSprite.factory() != null)
        {
            this.icoSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral(btnID);
        }
        this.icoValueScript.initAs(GameIds.Ico_Coins, 0);
        this.refresh();
    }

    public override void refresh()
    {
        if (PlayerController.get() == null)
        {
            return;
        }
        int count = PlayerController.get().getMineralCountFor(this.btnID);
        tvCount.text = TORVOROUtils.emptyString + count;
        // The stack value is count times the per-unit value for this world: 3 minerals worth 40
        // each show 120. The count is cast to ulong before the multiply.
        icoValueScript.refreshAs(((ulong)count) * GUtils.getMineralValueFor(this.btnID, PlayerController.world().world));
    }

    public int getMineralIDForButton()
    {
        return this.btnID;
    }

    public void onRemoveItemIn()
    {
        FactorySound.factory().playThrowMineral();
        this.notifyParentWithId(1);
        // Runs after the parent is notified, so the label reads the count as left by the parent's
        // handling.
        refresh();
    }

    public override void onShowTooltip()
    {
        MineralsTooltip.showMineralTooltip((MineralType)((byte)btnID));
    }
}
