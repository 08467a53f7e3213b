/*
 * Dialog offering diamonds to refill fuel and repair life. Each show-update computes how much of
 * each is missing and hides an offer when at most one unit is missing. Otherwise it prices the
 * offer as the missing share of a maximum cost from data. The buy handlers charge the last
 * computed price, restore the value to its maximum, save and close.
 */
using UnityEngine;

public class RepairRefuelDialog : TORVORODialogBase {

    
    public long actualCostLife;
    public long actualCostFuel;
    
    public IcoValueScript icoLife;
    public IcoValueScript icoFuel;

    public GameObject btnRepair;
    public GameObject btnRefill;

    public GameObject icoFullRepair;
    public GameObject icoFullFuel;

    public override void onShowUpdate()
    {
        // Both values are truncated to ints before subtracting, so a gap of one unit or less
        // counts as full.
        int fuel = (int)PlayerController.get().getMaxFuel() - (int)PlayerController.world().activeFuel;

        int life = (int)PlayerController.get().getMaxLife() - (int)PlayerController.world().activeLife;

        if (fuel > 1) {
            icoFuel.gameObject.SetActive(true);
            // Fuel uses index 1 of fastRepairRefillCost; life uses index 0.
            actualCostFuel = getPercentageOfMissing(PlayerController.get().getMaxFuel(), PlayerController.world().activeFuel, GC.Data.getIArrayValue("fastRepairRefillCost", 1));
            icoFuel.initAs(GameIds.Ico_Diamonds, actualCostFuel);
           
            btnRefill.SetActive(true);
            icoFullFuel.SetActive(false);
        }
        else {
            icoFuel.gameObject.SetActive(false);
            btnRefill.SetActive(false);
            icoFullFuel.SetActive(true);
        }

        if (life > 1) {
            icoLife.gameObject.SetActive(true);
            actualCostLife = getPercentageOfMissing(PlayerController.get().getMaxLife(), PlayerController.world().activeLife, GC.Data.getIArrayValue("fastRepairRefillCost", 0));
            icoLife.initAs(GameIds.Ico_Diamonds, actualCostLife);
            
            btnRepair.SetActive(true);
            icoFullRepair.SetActive(false);
        }
        else {
            icoLife.gameObject.SetActive(false);

            btnRepair.SetActive(false);
            icoFullRepair.SetActive(true);
        }
    }

    private int getPercentageOfMissing(float max, float actual, int maxCost)
    {
        // Example: max 200, actual 50 and maxCost 40 give 150 missing, which is 75%, and 0.75 * 40
        // = 30 diamonds, truncated toward zero.
        float missing = max - actual;

        missing = (missing * 100) / max;

        TORVORO.d("Missing: "+missing+"%");

        return (int)(missing*0.01f * maxCost);
    }

    public void onClickedBuyFuel()
    {
        // A failed purchase returns without changing fuel. The callback is empty, so only the
        // return value matters.
        if (GUtils.tryToBuyForDiamonds(actualCostFuel,delegate(bool success)
        {
        })==false)
            return;

        FactorySound.factory().playShopRefill();

        PlayerController.world().activeFuel = PlayerController.get().getMaxFuel();
        PlayerController.get().save(true);
      
        onClickClose();
    }
    public void onClickedBuyLife()
    {
        if (GUtils.tryToBuyForDiamonds(actualCostLife, delegate (bool success)
        {
        })==false)
            return;
        
        FactorySound.factory().playShopRepair(); 

        // Life is restored to the maximum at the time of purchase and saved before the dialog
        // closes.
        PlayerController.world().activeLife = PlayerController.get().getMaxLife();
        PlayerController.get().save(true);
        
        onClickClose();
    }

    #region reference
    public static RepairRefuelDialog showDialog()
    {
        RepairRefuelDialog dialog = TORVORODialog.CreateViewAsDialog<RepairRefuelDialog>("Prefab/Dialogs/DialogBuyFuelAndLife");

        dialog.destroyOnHide = true;
        dialog.onShow();
        return dialog;
    }
#endregion

}
