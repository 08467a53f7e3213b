/*
 * Multi-resource pack button. The config array specialMultiPacks_<id> holds amounts in fixed
 * slots: 0 coins, 1 diamonds, 2 pills, 3 wood. initButton shows only the nonzero slots and lays
 * the grid out again. A successful purchase turns each positive slot into a reward item shown
 * together.
 */
using UnityEngine;
using System.Collections;

public class BtnMultiPackScript : TORVOROButtonBaseScript 
{
    public int multiPackID = -1;
    public UILabel lPrice;
    public UIGrid mainGrid;
    public IcoValueScript[] valueScripts;

    protected override void initButton()
    {
        lPrice.text = TORVOROUtils.emptyString + GC.get().getProductPriceFor(GameData.skiMultiSpecialPacks[multiPackID]);
        int[] values = GC.Data.getIArray("specialMultiPacks_" + multiPackID);
        // Walks valueScripts by index, so values needs at least as many entries as there are value
        // scripts. A null array hides every slot.
        for (int i = 0; i < valueScripts.Length; i++)
        {
            if (values == null || values[i] == 0)
            {
                valueScripts[i].gameObject.SetActive(false);
            }
            else
            {
                valueScripts[i].gameObject.SetActive(true);
                // Slot position alone picks the currency. Coins use the short money format; the
                // other amounts are shown raw.
                switch (i)
                {
                    case 0:
                        valueScripts[i].initAsText(GameIds.Ico_Coins, "x " + GUtils.formatMoneyShort(values[i]));
                        break;
                    case 1:
                        valueScripts[i].initAsText(GameIds.Ico_Diamonds, "x " + values[i]);
                        break;
                    case 2:
                        valueScripts[i].initAsText(GameIds.Ico_Pills, "x " + values[i]);
                        break;
                    case 3:
                        valueScripts[i].initAsText(GameIds.Ico_Wood, "x " + values[i]);
                        break;
                }
            }
        }
        // Repositioning after the toggling makes the layout match the slots just shown or hidden.
        this.mainGrid.enabled = true;
        mainGrid.Reposition();
    }

    public void onClickedBuy()
    {
        GC.get().onPurchaseItem(GameData.skiMultiSpecialPacks[multiPackID], (success) => 
        {
            // The parent hears of the result before the success check, so failed purchases notify
            // it too.
            this.notifyParentWithId(-1);
            if (!success)
            {
                return;
            }
            FactorySound.factory().playClaimRewards();
            int[] values = GC.Data.getIArray("specialMultiPacks_" + multiPackID);
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            // Only amounts above zero become reward items, added in the order coins, diamonds,
            // pills, wood.
            if (values[0] > 0)
            {
                list.Add(GlobalRewardItems.create(values[0], GlobalSprites.factory().getMoney()));
            }
            if (values[1] > 0)
            {
                list.Add(GlobalRewardItems.create(values[1], GlobalSprites.factory().getDiamond()));
            }
            if (values[2] > 0)
            {
                list.Add(GlobalRewardItems.create(values[2], GlobalSprites.factory().getPills()));
            }
            if (values[3] > 0)
            {
                list.Add(GlobalRewardItems.create(values[3], GlobalSprites.factory().getWood()));
            }

            GlobalRewardAchieveGUI.create().onShowWithItems(list);
        });
    }
}
