/*
 * Fills a sell row for one mineral with the player's count, the total value as count times the
 * mineral's value in the current world, and its icon when the earth sprite factory exists.
 */
using UnityEngine;
using I2.Loc;

public class BtnMineralSellScript : TORVOROButtonBaseScript {
    public UILabel lCount;
    public UILabel lPrice;
    public UI2DSprite icoMineral;
    public MineralType mineralID;

    protected override void initButton() {
        long count = PlayerController.get().getMineralCountFor((byte)mineralID);
        lCount.text = "x " + count;

        // The count is cast to ulong before multiplying; for example, 5 units worth 20 each show
        // "= 100".
        lPrice.text = "= " + (ulong)count*GUtils.getMineralValueFor((byte)mineralID, PlayerController.world().world);

        if (FactoryWorldEarthSprite.factory() != null) {
            icoMineral.sprite2D = FactoryWorldEarthSprite.factory().getMineral((byte)mineralID);
        }
    }
}
