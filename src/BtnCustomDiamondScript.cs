/*
 * Mega diamond pack button. The label splits the configured total into a base part of 70% and the
 * rest shown as free. Buying calls the store and, on success, shows the full configured amount as
 * a reward.
 */
using UnityEngine;

public class BtnCustomDiamondScript : TORVOROButtonBaseScript 
{
    public UILabel lPrice;
    public UILabel lToAdd;
    public UILabel lGratis;

    protected override void initButton()
    {
        int moneyValue = GC.Data.getInt("diamondMegaPack", 0);
        // The base part is 70% of the total, truncated; the small offset absorbs float error. For
        // example, 100 gives 70 plus 30 free.
        int moneyValueToAdd = (int)(moneyValue * 0.7f + 0.001f);
        lPrice.text = TORVOROUtils.emptyString + GC.get().getProductPriceFor(GameData.skiDiamondsMegaPack);
        lToAdd.text = "x " + moneyValueToAdd;
        lGratis.text = "+ " + (moneyValue - moneyValueToAdd) + " " + TORVOROLoc.Get("diamondsmoneyui_gratis");
    }

    public void onClickedBuy()
    {
        GC.get().onPurchaseItem(GameData.skiDiamondsMegaPack, (success) =>
        {
            // The parent is notified before the success check, so a failed purchase also reaches
            // it.
            this.notifyParentWithId(-1);
            if (!success)
            {
                return;
            }
            FactorySound.factory().playClaimRewards();
            GlobalRewardAchieveGUI.create().onShowWithItem(GlobalRewardItems.create(GC.Data.getInt("diamondMegaPack", 0), GlobalSprites.factory().getDiamond()));
        });
    }
}
