/*
 * Shop panel for selling carried minerals and buying a fuel refill or a repair. Each show
 * refreshes the counters, then the fuel and repair prices and buttons, then rebuilds the sell grid
 * with one button per mineral that has a nonzero amount. Grid buttons get mineral ids in a chain:
 * each update asks for the next nonzero mineral after the previous button's id, so the ids go up
 * along the grid. Every paid refill, repair or sale calls onShowUpdate again to redraw and then
 * saves the player.
 */
using UnityEngine;

public class RepairFuelSellGUI : TORVOROGridGuiPanelInterface
{
    public UIGrid toAddItemsGrid;
    public UILabel lNoMineralToSell;
    public IcoValueScript icoValueMineralTotal;
    public IcoValueScript icoValuePillsTotal;
    public UIButton btnSellAll;
    public IcoValueScript icoValueRefill;
    public IcoValueScript icoValueRepair;
    public UIButton btnRefill;
    public UIButton btnRepair;

    int mineralNumber;

    public override void onAwake(TORVOROData data)
    {
        // This two-button grid is only a starting size; checkMineralNumber resizes it to the
        // mineral count on each show.
        createGridWith(2, false);
    }

    public override void onShowUpdate()
    {
        updateCounters();

        checkFuelAndRepair();
        checkMineralNumber();
    }

    private void checkMineralNumber()
    {
        mineralNumber = PlayerController.get().getAllNonZeroMineralsCount();
        ulong mineralSum = PlayerController.get().getAllNonZeroMineralsValue();

        // With 3 nonzero minerals, the grid is resized and limited to 3 buttons. The pills total
        // is always hidden, and the coin total shows the summed value.
        createGridWith(mineralNumber, false);
        updateGridToCount(mineralNumber);
        icoValuePillsTotal.gameObject.SetActive(false);
        icoValueMineralTotal.initAs(GameIds.Ico_Coins, mineralSum);

        // With no minerals, the grid and the sell-all button are hidden, the empty label is shown,
        // and updateGrid is skipped.
        if (mineralNumber > 0)
        {
            lNoMineralToSell.gameObject.SetActive(false);
            btnSellAll.gameObject.SetActive(true);
            toAddItemsGrid.gameObject.SetActive(true);
            toAddItemsGrid.enabled = true;
            updateGrid();
        }
        else
        {
            toAddItemsGrid.gameObject.SetActive(false);
            btnSellAll.gameObject.SetActive(false);
            lNoMineralToSell.gameObject.SetActive(true);
        }
    }

    private void checkFuelAndRepair()
    {
        // The missing fuel is the maximum minus the current fuel. A refill is offered only when
        // more than 0.25 is missing; for example, max 100 and active 99.8 leave 0.2 missing, so
        // the button hides and the price shows 0.
        float fuel = PlayerController.get().getMaxFuel() - PlayerController.world().activeFuel;
        if(fuel <= 0.25f)
        {
            btnRefill.gameObject.SetActive(false);
            icoValueRefill.refreshAs(0);
        } 
        else
        {
            btnRefill.gameObject.SetActive(true);
            icoValueRefill.refreshAs(GUtils.recountFuelPrice(fuel));
        }

        float life = PlayerController.get().getMaxLife() - PlayerController.world().activeLife;
        // Repair uses the same pattern with a threshold of 1 missing life.
        if(life <= 1f)
        {
            btnRepair.gameObject.SetActive(false);
            icoValueRepair.refreshAs(0);
        }
        else
        {
            btnRepair.gameObject.SetActive(true);
            icoValueRepair.refreshAs(GUtils.recountLifePrice(life));
        }
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnMineralSellScript buttonScript = newButton.GetComponent<BtnMineralSellScript>();
        buttonScript.initAs(position, this);
    }

    protected override void OnUpdateButton(GameObject updateButton, GameObject prevUpdatedButton, int position )
    {
        // The first button starts its search at mineral 0, and each later one starts just past the
        // previous button's id. For example, nonzero minerals 2, 5 and 9 give buttons 2, 5 and 9
        // in that order.
        int id = -1;
        if (prevUpdatedButton == null)
        {
            id = PlayerController.get().getNonZeroMineralStartingFrom(0);
        } 
        else
        {
            BtnMineralSellScript prevButtonScript = prevUpdatedButton.GetComponent<BtnMineralSellScript>();
            id = PlayerController.get().getNonZeroMineralStartingFrom(prevButtonScript.getBtnId() + 1);
        }

        BtnMineralSellScript buttonScript = updateButton.GetComponent<BtnMineralSellScript>();
        buttonScript.mineralID = (MineralType)((byte)id);
        buttonScript.initAs(id, this);
        buttonScript.gameObject.SetActive(true);
    }

    public void onClickedSellAllMinerals()
    {
        if (PlayerController.get() == null)
        {
            return;
        }
        else
        {
            // The daily task is credited with the mineral capacity before the backpack is emptied
            // by the sale.
            DailyTaskUtils.updateTaskSellMinerals(PlayerController.get().getCurrentMineralCapacity());

            // The sale value is cast to long and added to the money, and only then is the money
            // goal updated.
            long value = (long) PlayerController.get().sellAllMineralsFromBackpack();
            PlayerController.get().updateMoney(value);

            PlayerController.get().callUpdateMoneyGoal();

            onShowUpdate();
            FactorySound.factory().playSellAllMineralsButton();
            PlayerController.get().save(true);
        }
    }

    public void onClickedRefill()
    {
        float fuel = PlayerController.get().getMaxFuel() - PlayerController.world().activeFuel;
        long fuelPrice = GUtils.recountFuelPrice(fuel);

        // If coins are short, nothing is charged; the RepairRefuelDialog opens and the panel
        // redraws when it closes.
        if (GC.game().money < fuelPrice)
        {
            RepairRefuelDialog repairRefuelDialog = RepairRefuelDialog.showDialog();
            repairRefuelDialog.setDelegate((dialogId, dialog) =>
            {
                onShowUpdate();
            });

            return;
        }

        // The price is worked out from the same missing amount as the displayed price. The coins
        // are taken as a negative change, and then fuel is filled to the maximum.
        GUtils.changeValueFor(GameIds.Ico_Coins, -fuelPrice);
        GC.get().refreshCounters();
        PlayerController.world().activeFuel = PlayerController.get().getMaxFuel();
        onShowUpdate();
        FactorySound.factory().playShopRefill();
        PlayerController.get().save(true);
    }

    public void onClickedRepair()
    {
        float life = PlayerController.get().getMaxLife() - PlayerController.world().activeLife;
        long lifePrice = GUtils.recountLifePrice(life);

        if (GC.game().money < lifePrice)
        {
            RepairRefuelDialog repairRefuelDialog = RepairRefuelDialog.showDialog();
            repairRefuelDialog.setDelegate((dialogId, dialog) =>
            {
                onShowUpdate();
            });

            return;
        }
        else
        {
            // Mirrors the refill: coins are taken and counters refreshed, and the repair sound
            // plays before life is set to the maximum.
            GUtils.changeValueFor(GameIds.Ico_Coins, -lifePrice);
            GC.get().refreshCounters();
            FactorySound.factory().playShopRepair();
            PlayerController.world().activeLife = PlayerController.get().getMaxLife();

            onShowUpdate();
            PlayerController.get().save(true);
        }
    }
}
