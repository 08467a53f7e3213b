/*
 * Dialog that covers a coin shortfall with diamonds. onShowAs records the price and the player's
 * current coins, and recount turns the missing coins into a diamond cost using a two-tier rate.
 * Buying deducts both amounts and then calls the caller's delegate with true; cancelling calls it
 * with false.
 */
using UnityEngine;
using System;

public class ConvertDialogUI : RapidPanel {

	public UIGrid gridView;

	public IcoValueScript icoDiamonds;
	public IcoValueScript icoMoney;
	public IcoValueScript icoWoods;

	/// <summary>
	/// Rate for the first firstStep missing coins; beyond that, secondCoinsToMoney applies. The
	/// data key moneyConverter replaces all three values, but only when it has exactly three.
	/// </summary>
	float coinsToMoney = 0.0025f;


	float secondCoinsToMoney = 0.0001f;
	float firstStep = 150000;


	#region Init 
	DelegateOnFinishBuying buyDelegate;
	long totalMoneyNeeded;
	long spendMoney;
	long spendDiamond;
	
	#endregion

	#region reference
	public static ConvertDialogUI create() {
		return create<ConvertDialogUI>("Prefab/Dialogs/DialogConvertUI", "DialogConvertUI" );
	}

	#endregion 
	
	#region Unity 
	public override void onAwake(TORVOROData data)
    {
		float[] coinsToMoneyArray = data.getFArray("moneyConverter");

        if (coinsToMoneyArray!= null && coinsToMoneyArray.Length==3)
        {
			coinsToMoney = coinsToMoneyArray[0];
			secondCoinsToMoney = coinsToMoneyArray[1];
			firstStep = coinsToMoneyArray[2];
		 }

	

		icoDiamonds.hideObj();
		icoMoney.hideObj();
		icoWoods.hideObj();


	 
		gridView.enabled = true;
		gridView.repositionNow = true;
	}

	#endregion

	public ConvertDialogUI onShowAs(long costInMoney, DelegateOnFinishBuying onBuyDelegate)
    {
		return onShowAs(costInMoney, 0, onBuyDelegate);
	}

	public ConvertDialogUI onShowAs(long costInMoney, long startCostInDiamonds,  DelegateOnFinishBuying onBuyDelegate)
	{
		TORVOROAnalytics.onEvent("open convert dialog");
		ConvertDialogUI panel = (ConvertDialogUI) onShow();

		buyDelegate = onBuyDelegate;
		totalMoneyNeeded = costInMoney;

		spendMoney =  GC.game().money;
		// recount adds onto spendDiamond, so it must be reset here before each call.
		spendDiamond =  startCostInDiamonds;

		icoWoods.hideObj();

		recount();

		return panel;
	}


	#region UI 


	void recount()
    {
		// Example with the defaults: needing 250000 coins gives 150000*0.0025 = 375 plus
		// 100000*0.0001 = 10, so 385 diamonds on top of the starting cost. Each tier is truncated
		// separately, so 399 missing coins alone cost 0 before the floor of 1 applies.
		float moneyNeed = totalMoneyNeeded - spendMoney;
	  
		if (moneyNeed > firstStep) {
			moneyNeed -= firstStep;
			spendDiamond += (long)(firstStep * coinsToMoney);
			spendDiamond += (long)(moneyNeed * secondCoinsToMoney);
		}
		else
		{
			spendDiamond += (long)(moneyNeed * coinsToMoney);
		}

		if (spendDiamond <= 1) {
			spendDiamond = 1L;

		}

		if (spendMoney <= 0) {
			icoDiamonds.showObj();
			icoMoney.hideObj();

			icoDiamonds.refreshAs(spendDiamond);
		} else {
			icoDiamonds.showObj();
			icoMoney.showObj();

			icoDiamonds.refreshAs(spendDiamond);
			icoMoney.refreshAsText(GUtils.formatMoney(spendMoney));
		}
        
		gridView.enabled = true;
		gridView.repositionNow = true;

	}
	#endregion

	public void onClickedBuy()
    {
		// Without enough diamonds the gem shop opens and nothing is spent.
		if (!GUtils.isAwailableForPlayerDiamonds(spendDiamond))
		{
			TORVOROAnalytics.onEvent("open diamonds shop");
			GemsGUI.create().onShow().openTab(0).setDelegate(delegate (int dialogId, TORVORODialogButtonType dialogReturnType) {
				GC.get().refreshCounters();
				  
			});
			return;
		}

        TORVOROAnalytics.onEvent("buy using diamonds",spendDiamond);
		GUtils.changeValueFor(GameIds.Ico_Diamonds, -spendDiamond);
		// All coins held when the dialog opened are spent, not just the price.
		GUtils.changeValueFor(GameIds.Ico_Coins, -spendMoney);

		onHide();
		if (buyDelegate!=null)buyDelegate(true);
	}

	public void onClickedCancel ()
    {
        TORVOROAnalytics.onEvent("canceling convert dialog");
        onClickClose();
		if (buyDelegate!=null)buyDelegate(false);
	}



}
