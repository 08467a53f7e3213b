using UnityEngine;

/// <summary>
/// One goal of the world part selected in ChoosePlayerAndMapGUI; btnID is the goal index.
/// </summary>
public class BtnWorldGoalsScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lTitle;
    public UILabel lDesc;
    public UILabel lNeedValue;
    public UILabel lCurrentValue;

    protected override void initButton()
    {
        int worldPart = ((ChoosePlayerAndMapGUI)parentUI).getSelectedWorldPart();
        GoalData goal = GUtils.getWorldDataFor(worldPart).getGoalFor(btnID);
        icoSprite.sprite2D = GlobalSprites.factory().getGoalItems(goal.getGoalValueAsID());
        lTitle.text = TextsUtils.getGoalTitle(goal.getGoalValueAsID());
        lDesc.text = TextsUtils.showGoalText(goal);
        lNeedValue.text = TORVOROUtils.emptyString + goal.needValue;
    }

    /// <summary>
    /// The progress text, or string.Empty when the shown world part is not the one being played.
    /// </summary>
    public void updateActiveValue(string value)
    {
        lCurrentValue.text = value;
    }
}
