/*
 * Vertical grid panel of daily tasks. onAwake builds the task id list and the grid, then reads
 * from data the all-tasks bonus as type/amount pairs and the per-task rewards as groups of four.
 * Each show-update ranks tasks as ready to claim, then in progress, then claimed, and refreshes
 * the grid. The bonus block shows only when every task is finished and claimed and the bonus has
 * not been taken. Button notifications mark a finished task claimed and save it.
 */
using UnityEngine;

using System.Collections.Generic;
using System;

public class DailyTaskUI : TORVOROVerticalGridGuiPanelInterface
{
	public UIScrollView mainScrollView;

	public IcoValueScript valueTasks;

	public GameObject takeYourReward;

	public ValueScript[] globalRewardValues;
	public UIGrid valueScriptGrid;

   
	#region reference
	public static DailyTaskUI create() {
		return create<DailyTaskUI>("Panels/DailyTaskUI", "DailyTaskUI" );
	}
	#endregion

	#region Init 
	List<int> idsList = new List<int>();
    /// <summary>
    /// Indexed by task id, not grid position: OnCreateButton looks up rewardDailyTask by the task
    /// id.
    /// </summary>
    List<DailyRewardObject> rewardDailyTask = new List<DailyRewardObject>();
	List<GlobalRewardItems> globalRewards = new List<GlobalRewardItems>();

   
	#endregion 

	#region Unity 
	public override void onAwake(TORVOROData data) {
		createDailyTask();
		createGrid();
		updateGrid ();


		int[] globalRewardsArray = data.getIArray("dailyTaskFinishedAllReward");
		if (globalRewardsArray != null)
        {
			// Each pair is read as type first, then amount.
			for (int i = 0, len = globalRewardsArray.Length; i < len; i += 2) {
				int amount = globalRewardsArray[i + 1];
                int type = globalRewardsArray[i];

				globalRewards.Add (GlobalRewardItems.create (amount, ((GameIds)type), GlobalSprites.factory().getSprite(type)));
			}
		}

		int[] rewards = data.getIArray("dailyTaskRewardsList");
		if (rewards != null)
        {
			// Each group is first id, first amount, second id, second amount.
			for (int i = 0, len = rewards.Length; i < len; i += 4) {
				rewardDailyTask.Add(DailyRewardObject.create((GameIds)rewards[i], rewards[i+1], (GameIds)rewards[i+2], rewards[i+3]));
			}
		}

		valueTasks.initAsText (GameIds.Ico_Daily_Tasks, "0 / " + GameData.getDailyTaskCount ());
		
	}
	#endregion 
   
	public override int getCountOfGrid()
    {
		return idsList.Count;
	}

	public override void onShowLateUpdate()
    {
		updateGrid ();
		refreshGrid ();
		TORVOROUtils.resetScrollView (this,mainScrollView);
	}
    private int getNumberOfFinishedTask(bool andClaimed)
    {
        int all = GameData.getDailyTaskCount();
        int fin = 0;
        for (int i = 0; i < all; i++)
        {
            DailyTask task = GameData.getDailyTaskFor(i);

            if (andClaimed)
            {
				if (task != null && (task.isFinished()) && task.wasClaimed) {
					fin++;
				}
            }
            else if (task != null && task.isFinished())
            {
                fin++;
            }
    
        }

        return fin;
    }
	
	#region Update 
	public override void onShowUpdate() {
		
		for (int i = 0; i < idsList.Count; i++) {
            DailyTask task = GameData.getDailyTaskFor(i);

			if (task.wasClaimed) {
				// The offsets rank ready tasks first, then unfinished ones (+100), then claimed
				// ones (+200), each group ordered by task id. For example, claimed task 2 gets 202
				// and unfinished task 5 gets 105.
				task.sortValue = task.taskID + 200;
			} else if (task.isFinished()) {
				task.sortValue = task.taskID;
			} else {
				task.sortValue = task.taskID + 100;
			}
		}

		idsList.Sort((int x, int y) => {
            DailyTask r1 = GameData.getDailyTaskForID(x);
            DailyTask r2 = GameData.getDailyTaskForID(y);
            return r1.sortValue.CompareTo(r2.sortValue);
        });

        // Counts only finished tasks that were also claimed; the bonus block needs all of them.
        int fin = getNumberOfFinishedTask(true);

		if (fin == GameData.getDailyTaskCount()) {
			if (DailyTaskUtils.wasClaimedGlobalReward() == false) {
				TORVOROUtils.enable(takeYourReward);
				updateGlobalValuesScripts ();

			}
			else TORVOROUtils.disable(takeYourReward);
		}
		else TORVOROUtils.disable(takeYourReward);

		refreshGrid ();

		// This counter includes finished tasks whether or not they were claimed: 3 finished of 5
		// shows "3 / 5".
		valueTasks.initAsText (GameIds.Ico_Daily_Tasks, TORVOROUtils.emptyString + getNumberOfFinishedTask(false) + " / " + GameData.getDailyTaskCount ());
	}
	#endregion

	public override void OnCreateButton(TORVOROButtonBaseScript newButton, int position)
    {
        // Surplus or empty grid slots are hidden.
        if (idsList==null || idsList.Count == 0 || position >= idsList.Count) {
            newButton.gameObject.SetActive(false);
			return;
		}

		BtnDailyTask btn = (BtnDailyTask)newButton;

		newButton.gameObject.SetActive(true);
		btn.initAs(idsList[position], this);

		// The reward is attached only if the list has an entry for this task id.
		if (rewardDailyTask!=null && rewardDailyTask.Count > idsList[position])
        {
			btn.updateReward(rewardDailyTask[idsList[position]]);
        }
	}

	public override void onNotifyFromButton(int btnID, int actionID) {
        DailyTask task = GameData.getDailyTaskForID(btnID);

        // Only a finished, unclaimed task is marked. Repeated notifications change nothing but
        // still refresh the panel.
        if (task != null && task.isFinished() && task.wasClaimed == false)
        {//  CLAIMED REWARD
            task.wasClaimed = true;
            DailyTaskUtils.saveDailyTask();
            GC.get().saveConfig();
            
        }
		onShowUpdate ();
	}

	public void onClickedTakeDailyGlobalReward()
    {
		// Values are granted before the dialog shows. The flag is set so the bonus block hides on
		// the refresh below.
		for (int i = 0; i < globalRewards.Count; i++) {
			GUtils.changeValueFor (globalRewards [i].rewardType, globalRewards [i].toAdd);
		}
		
		DailyTaskUtils.setAsWasClaimedGlobalReward ();

		
		GlobalRewardAchieveGUI.create().onShowWithItems(globalRewards).setDelegate (delegate {
			updateGrid ();
			TORVOROUtils.resetScrollView (this,mainScrollView);
		});

		onShowUpdate ();
	}

	private void createDailyTask()
    {
		idsList = new List<int>();

		for (int i = 0; i < GameData.getDailyTaskCount(); i++) {
            DailyTask task = GameData.getDailyTaskFor(i);

			// Null tasks are skipped, so there can be fewer ids than the task count.
			if (task != null)
				idsList.Add (task.taskID);
		}
	}


	#region global reward
	void updateGlobalValuesScripts() {
		for (int i = 0; i < globalRewardValues.Length; i++)
        {
			ValueScript value = globalRewardValues [i];

			// Slots beyond the number of bonus rewards are hidden.
			if (globalRewards != null && globalRewards.Count > i)
            {
				GlobalRewardItems reward = globalRewards [i];
				value.initAs (reward.rewardType, reward.toAdd);
				value.showObj ();
			} else {
				value.hideObj ();
			}
		}
            
		valueScriptGrid.enabled = true;
	}
	#endregion

	/// <summary>
	/// Returns true as soon as any task is finished but unclaimed; it is static and needs no open
	/// panel.
	/// </summary>
	public static bool checkAvability()
    {
		for (int i = 0; i < GameData.getDailyTaskCount(); i++) {
            DailyTask task = GameData.getDailyTaskFor(i);

			if (task.isFinished() && !task.wasClaimed) {
				return true;
			}
		}

		return false;
	}


}
