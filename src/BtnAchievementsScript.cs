using UnityEngine;

/// <summary>
/// One mineral achievement of the current world (btnID is the MineralType). Only an unlocked,
/// unclaimed achievement can be claimed; the parent pays it out.
/// </summary>
public class BtnAchievementsScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lName;
    public IcoValueScript icoValueDiamonds;
    public IcoValueScript icoValueExp;
    public GameObject objLocked;
    public GameObject objClaim;
    public GameObject objClaimed;

    protected override void initButton()
    {
        int world = PlayerController.world().world;
        bool unlocked = AchievementsUtils.isAchievementUnlocked(world, (MineralType)btnID);
        bool claimed = AchievementsUtils.isAchievementClaimed(world, (MineralType)btnID);

        // A mineral not found yet keeps its look and name hidden.
        icoSprite.sprite2D = unlocked ? AchievementsUtils.getCorrectMineralSprite((MineralType)btnID) : GlobalSprites.factory().getUnknown();
        lName.text = unlocked ? TextsUtils.getMineralName(btnID, world) : TORVOROLoc.Get("global_unknown");
        icoValueDiamonds.initAs(GameIds.Ico_Diamonds, GameData.getAchievementRewardFor(world, btnID));
        icoValueExp.initAs(GameIds.Ico_Exp, GameData.getAchievementExpFor(world, btnID));

        objLocked.SetActive(!unlocked);
        objClaim.SetActive(unlocked && !claimed);
        objClaimed.SetActive(claimed);
    }

    public void onClickedClaim()
    {
        int world = PlayerController.world().world;
        if (!AchievementsUtils.isAchievementUnlocked(world, (MineralType)btnID) || AchievementsUtils.isAchievementClaimed(world, (MineralType)btnID))
        {
            return;
        }
        FactorySound.factory().playClaimRewards();
        notifyParentWithId(-1);
    }
}
