/*
 * Diamond pack button keyed by gemPackId, which must be set before initButton runs because it
 * selects both the product and the diamondsPacks amount. A successful purchase shows that
 * configured amount as a reward, and the parent is notified whatever the outcome.
 */
using UnityEngine;

public class BtnDiamondsScript : TORVOROButtonBaseScript 
{
    public int gemPackId = -1;
    public UILabel lPrice;
    public UILabel lToAdd;

    protected override void initButton()
    {
        lPrice.text = TORVOROUtils.emptyString + GC.get().getProductPriceFor(GameData.skiDiamondsPacks[gemPackId]);
        lToAdd.text = "x " + GC.Data.getIArrayValue("diamondsPacks", gemPackId, 0);
    }

    public void onClickedBuy()
    {
        GC.get().onPurchaseItem(GameData.skiDiamondsPacks[gemPackId], (success) => 
        {
            this.notifyParentWithId(-1);
            if (!success)
            {
                return;
            }
            FactorySound.factory().playClaimRewards();
            GlobalRewardAchieveGUI.create().onShowWithItem(GlobalRewardItems.create(GC.Data.getIArrayValue("diamondsPacks", gemPackId, 0), GlobalSprites.factory().getDiamond()));
        });
    }
}
