/*
 * Horizontal grid panel listing the current world's achievement minerals. Each show-update
 * rebuilds the id list from AchievementsUtils, reorders it by whether the reward can be claimed,
 * and toggles the full-unlocked label before the grid and counters refresh. Buttons report a claim
 * through onNotifyFromButton. That marks the achievement claimed, grants diamonds at once and
 * opens a reward dialog; experience is added only after the follow-up random-rewards flow
 * finishes.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Collections;


public class AchievementsGUI : TORVOROHorizontalGridGuiPanelInterface
{
    public UILabel lFullUnlocked;
  

    #region reference

    #endregion

    #region Init

    /// <summary>
    /// Mineral type values, stored as ints, in display order. The grid size and the button ids both
    /// come from this list, so it must be rebuilt before the grid updates.
    /// </summary>
    List<int> idsList = new List<int>();

    #endregion

    #region Unity

    public override void onAwake(TORVOROData data)
    {
        createGrid();
     
    }
    #endregion

    #region Create Grid

    private void refreshAchievementMinerals()
    {
        /// ONLY IN UPDATE !!
        AchievementsUtils.checkAchievementsAvability();

        int count = AchievementsUtils.getAchievementCountForWorld(PlayerController.world().world);
        MineralType actualAchievementType = MineralType.MineralEmpty;
        idsList = new List<int>();

        // Each pass asks for the next non-empty achievement after the previous one, so the cursor
        // walks forward. The death stone still advances the cursor and uses up a pass but is not
        // listed. With a count of 3 and a sequence A, death, B, the list ends as [A, B].
        for (int i = 0; i < count; i++)
        {

            MineralType newType = AchievementsUtils.getNextNonEmptyAchievementFor(PlayerController.world().world, actualAchievementType);
            if (newType == MineralType.MineralDeath)
            {/// OMMIT DEATH STONE
                actualAchievementType = newType;
                continue;
            }
            else
            {
                actualAchievementType = newType;
                idsList.Add((int)actualAchievementType);
            }
        }

        // Ties compare equal and a claimable id compares greater, so claimable achievements end up
        // after the rest.
        idsList.Sort((int x, int y) => {
            if (canClaim((MineralType)x) == canClaim((MineralType)y)) return 0;
            if (canClaim((MineralType)x)) return 1;
            else if(canClaim((MineralType)y)) return -1;
            return 0;
        });

        updateGrid();
    }

    public override int getCountOfGrid()
    {
        return idsList.Count;
    }

    public override void onShowLateUpdate()
    {
        refreshGrid();
    }

  

    #endregion

    #region Update

    public override void onShowUpdate()
    {
        refreshAchievementMinerals();

        int count = AchievementsUtils.getAchievementCountForWorld(PlayerController.world().world);

        // A count of zero or less shows the all-unlocked label.
        if (count <= 0)
        {
            lFullUnlocked.gameObject.SetActive(true);
        }
        else
        {
            lFullUnlocked.gameObject.SetActive(false);
        }

        updateGrid();
        updateCounters();
    }

    private bool canClaim(MineralType minType)
    {
        // Claimable means unlocked and not yet claimed; a locked achievement returns before the
        // claimed check.
        bool opened = AchievementsUtils.isAchievementUnlocked(PlayerController.world().world, minType);
        if (opened == false) return false;

        bool claimed = AchievementsUtils.isAchievementClaimed(PlayerController.world().world, minType);

        if (opened == true && claimed == false)
        {
            return true;
        }
        return false;
    }
    public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        // The grid can hold more buttons than ids; the surplus buttons are hidden.
        if (position >= idsList.Count) {
            newButton.gameObject.SetActive(false);
            return;
        }

        newButton.gameObject.SetActive(true);

        BtnAchievementsScript btn = (BtnAchievementsScript)newButton;

        btn.initAs(idsList[position], this);
    }
    #endregion 
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        AchievementsUtils.claimAchievement(PlayerController.world().world, (MineralType)btnID);
        // Refreshing right after the claim re-sorts the list with this achievement no longer
        // claimable.
        onShowUpdate();

        long expToAdd = GameData.getAchievementExpFor(PlayerController.world().world, btnID);
        long diamondsToAdd = GameData.getAchievementRewardFor(PlayerController.world().world, btnID);
        GUtils.changeValueFor(GameIds.Ico_Diamonds,diamondsToAdd);

        ArrayList rewards = new ArrayList();
        rewards.Add(GlobalRewardItems.create(expToAdd, GlobalSprites.factory().getExp()));
        rewards.Add(GlobalRewardItems.create(diamondsToAdd, GlobalSprites.factory().getDiamond()));
        GlobalRewardAchieveGUI dialog = GlobalRewardAchieveGUI.create().onShowWithItems(rewards);

        // Closing the dialog refreshes again and opens three random rewards. When that flow
        // reports back, the player is saved and then experience is applied.
        dialog.setDelegate(delegate (int dialogId, TORVORODialogButtonType dialogReturnType)
        {
            onShowUpdate();
            DailyRewardGUI.show3RandomRewards(true, delegate {
                PlayerController.get().save(true);

                GUtils.changeValueFor(GameIds.Ico_Exp, expToAdd);
          
            });
               
           
        });
    }
}
