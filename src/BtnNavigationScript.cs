/*
 * Drives one navigation choice. initButton loads the sprite, cost and localized title for btnID.
 * refresh then picks the locked, normal or working state from the user level and the world's
 * compass type. A click checks the level, charges the configured currency through GUtils, plays a
 * sound, refreshes and notifies the parent with id 10. Stopping asks for confirmation and
 * refreshes whatever the answer.
 */
using System;
using UnityEngine;

public class BtnNavigationScript : TORVOROButtonBaseScript
{
	/// <summary>
	/// Falls back to the DiggerButton on the same GameObject when none was assigned, so refresh and
	/// the click handlers can toggle it.
	/// </summary>
	public override void onAwake()
	{
		if (this.btnClicable == null)
		{
			this.btnClicable = base.GetComponent<DiggerButton>();
		}
	}

	protected override void initButton()
	{
		this.icoSprite.sprite2D = GlobalSprites.factory().getNavigation(this.btnID);
		// Cost type and amount come from config arrays indexed by btnID.
		GameIds costType = (GameIds)GC.Data.getIArrayValue("navigationIDofCostType", this.btnID, 0);
		this.objValue.initAs(costType, GC.Data.getIArrayValue("navigationCost", this.btnID, 0));
		// Ids outside 0 to 5 leave lName with whatever text it already had.
		switch (this.btnID)
		{
		case 0:
			this.lName.text = TORVOROLoc.Get("navigationui_title_base_to_build");
			break;
		case 1:
			this.lName.text = TORVOROLoc.Get("navigationui_title_build_base");
			break;
		case 2:
			this.lName.text = TORVOROLoc.Get("navigationui_title_teleport");
			break;
		case 3:
			this.lName.text = TORVOROLoc.Get("navigationui_title_treasure");
			break;
		case 4:
			this.lName.text = TORVOROLoc.Get("navigationui_title_gems");
			break;
		case 5:
			this.lName.text = TORVOROLoc.Get("navigationui_title_puzzle_item");
			break;
		}
		this.refresh();
	}

	public override void refresh()
	{
		int requiredLevel = GC.Data.getIArrayValue("navigationRequiredLevel", this.btnID, 0);
		if (requiredLevel > GC.game().getUserLevel())
		{
			// The label shows one above the stored requirement, e.g. a stored 4 displays 5.
			this.lMinLvl.text = "" + (requiredLevel + 1);
			this.objLock.SetActive(true);
			this.objNormal.SetActive(false);
			this.objWorking.SetActive(false);
			this.btnClicable.disableBtn();
		}
		else
		{
			this.objLock.SetActive(false);
			// Button n counts as working when the compass type's byte value is n + 1, e.g. button
			// 2 with value 3, and it stays disabled while working.
			if ((byte)PlayerController.world().compasType == this.btnID + 1)
			{
				this.objNormal.SetActive(false);
				this.objWorking.SetActive(true);
				this.btnClicable.disableBtn();
			}
			else
			{
				this.btnClicable.enableBtn();
				this.objWorking.SetActive(false);
				this.objNormal.SetActive(true);
			}
		}
	}

	public void onClickedNavItem()
	{
		// A click below the required level only disables the button and charges nothing.
		if (GC.Data.getIArrayValue("navigationRequiredLevel", this.btnID, 0) > GC.game().getUserLevel())
		{
			this.btnClicable.disableBtn();
			return;
		}
		GameIds costType = (GameIds)GC.Data.getIArrayValue("navigationIDofCostType", this.btnID, 0);
		long cost = GC.Data.getIArrayValue("navigationCost", this.btnID, 0);
		// Each currency branch returns early when the purchase call reports false; otherwise
		// refreshAfterChoose runs at the end.
		if (costType == GameIds.Ico_Diamonds)
		{
			if (!GUtils.tryToBuyForDiamonds(cost, delegate(bool success)
			{
			}))
			{
				return;
			}
		}
		else if (costType == GameIds.Ico_Wood)
		{
			if (!GUtils.tryToBuyForWoods(cost, delegate(bool success)
			{
			}))
			{
				return;
			}
		}
		else if (!GUtils.tryToBuyForMoney(cost, delegate(bool success)
		{
			if (success)
			{
				this.refreshAfterChoose();
			}
		}))
		{
			return;
		}
		this.refreshAfterChoose();
	}

	private void refreshAfterChoose()
	{
		FactorySound.factory().playTurnOnNavigation();
		this.refresh();
		this.notifyParentWithId(10);
	}

	public void onClickedStopNavWorking()
	{
		// Only Ok sets the compass type to compasNone, which turns a working button back to
		// normal; either answer refreshes the button.
		DialogUtils.showDialogYesNo(TORVOROLoc.Get("navigationui_dialog_title"), TORVOROLoc.Get("global_warning"), delegate(int dialogId, TORVORODialogButtonType dialog)
		{
			if (dialog == TORVORODialogButtonType.Ok)
			{
				PlayerController.world().compasType = CompasType.compasNone;
			}
			this.refresh();
		});
	}

	public UI2DSprite icoSprite;

	public UILabel lName;

	public UILabel lMinLvl;

	public GameObject objLock;

	public GameObject objNormal;

	public GameObject objWorking;

	public IcoValueScript objValue;

	private DiggerButton btnClicable;
}
