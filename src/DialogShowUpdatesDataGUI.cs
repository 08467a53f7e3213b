/*
 * Fills a panel that compares a digger's values now and after its next level. The rows show level
 * N against N+1, current upgrades against the maximum, and the cap on update levels. showFor
 * builds the three rows, marks the panel to be destroyed on hide while keeping its delegates, and
 * then shows it.
 */
using UnityEngine;

public class OneUpdateDataScript : MonoBehaviour
{
    public UILabel lName;
    public UILabel lStart;
    public UILabel lNew;

    /// <summary>
    /// Fills one row with its label, the present value and the new value.
    /// </summary>
    public void initAs(string name, string min, string max)
    {
        lName.text = name;
        lStart.text = min;
        lNew.text = max;
    }
}

public class DialogShowUpdatesDataGUI : TORVOROGuiPanelInterface
{

    public UI2DSprite icoDigger;
    public UILabel lName;
    public OneUpdateDataScript[] updatesObjects;

    public DialogShowUpdatesDataGUI() : base()
    {

    }

    public static DialogShowUpdatesDataGUI create()
    {
        return TORVOROGuiPanelInterface.create<DialogShowUpdatesDataGUI>("Panels/DialogShowUpdatesDataGUI", "DialogShowUpdatesDataGUI");
    }

    public void showFor(int diggerID)
    {
        TORVORO.d("DIGGER ID: " + diggerID);
        lName.text = TextsUtils.getDiggerName(diggerID);
        icoDigger.sprite2D = FactorySprite.factory().getDigger(diggerID);

        PlayerDiggerSettings digger = GC.digger(diggerID);

        string diggerLvl = TORVOROLoc.Get("global_lvl") + " " + digger.getCurrentLevel();
        string newDiggerLvl = TORVOROLoc.Get("global_lvl") + " " +(digger.getCurrentLevel() + 1);

        updatesObjects[0].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj0"), diggerLvl, newDiggerLvl);

        diggerLvl = "" + digger.getCurrentUpgrades();
        newDiggerLvl = "" + digger.getCurrentMaxUpgrades();

        updatesObjects[1].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj1"), diggerLvl, newDiggerLvl);

        // Both caps read the maxLevelOfUpdateDependsOnDiggerLevel array, at the current level and
        // at the one below, and add one. At level 3 the row shows entry 2 plus one next to entry 3
        // plus one.
        int maxCurrentUpdateLvl = (GC.Data.getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", digger.getCurrentLevel(), 99) + 1);
        int maxCurrentUpdateLvlDown = (GC.Data.getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", digger.getCurrentLevel() - 1, 99) + 1);

        diggerLvl = "" + maxCurrentUpdateLvlDown;
        newDiggerLvl = "" + maxCurrentUpdateLvl;

        updatesObjects[2].initAs(TORVOROLoc.Get("dialogshowupdatesdataui_text_obj2"), diggerLvl, newDiggerLvl);
        destroyOnHide = true;
        removeDelegatesOnHide = false;

        onShow();
    }
}
