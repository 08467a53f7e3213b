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
        GoalData goal = GUtils.getWorldDataFor(PlayerController.world().worldPart).getGoalFor(btnID);
        long value = PlayerController.get().getGoalProgressFor(goal);

        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems(goal.getGoalValueAsID());
        lTitle.text = TextsUtils.showGoalText(goal);
        lValue.text = TORVOROUtils.emptyString + value + " / " + goal.needValue;
        objDone.SetActive(value >= goal.needValue);
    }
}
