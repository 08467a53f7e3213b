using UnityEngine;

/// <summary>
/// One goal of the world part being played with its current value, counted as in
/// ChoosePlayerAndMapGUI: the digger level is shown from 1 and the depth from the part's top.
/// </summary>
public class BtnWorldGoalCurrentValueScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lTitle;
    public UILabel lValue;
    public GameObject objDone;

    protected override void initButton()
    {
        int worldPart = PlayerController.world().worldPart;
        GoalData goal = GUtils.getWorldDataFor(worldPart).getGoalFor(btnID);
        long value = PlayerController.world().getGoalValueFor(goal.getGoalValueAsID());
        long shown = value;
        if (goal.type == GameIds.Goal_Digger_Level)
        {
            shown = value + 1;
        }
        else if (goal.type == GameIds.Goal_Dig_Deep)
        {
            shown = value + worldPart * 1000;
        }

        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems(goal.getGoalValueAsID());
        lTitle.text = TextsUtils.showGoalText(goal);
        lValue.text = TORVOROUtils.emptyString + shown + " / " + goal.needValue;
        objDone.SetActive(value >= goal.needValue);
    }

    public override void refresh()
    {
        initButton();
    }
}
