/*
 * Shows one world's button. World 0 is always open and lists its passed missions, world 1 opens
 * after five passed missions in world 0, and higher ids show the "soon" state.
 */
using System;
using UnityEngine;

public class BtnWorldScript : TORVOROButtonBaseScript {

	//UI
	public UILabel lName;

	public GameObject objToUnlock;
	public GameObject objUnlocked;
	public GameObject objSoon;
	public GameObject killedBoss;
	public UILabel lRequirements;
	public UILabel lMissions;

	protected override void initButton () {
		lName.text = TORVOROLoc.Get ("worldsui_world_"+btnID);
		refresh ();
	}

	public override void refresh () {
		killedBoss.SetActive (false);
		if (btnID > 1) {
			TORVOROUtils.disable (objToUnlock);
			TORVOROUtils.disable (objUnlocked);
			TORVOROUtils.enable (objSoon);
		} else if (btnID > 0) {
			int wonMissions = recheckWonMissions (btnID-1);
			// More than 4 means at least five passed missions in the previous world.
			if (wonMissions > 4) {
				TORVOROUtils.disable (objToUnlock);
				TORVOROUtils.enable (objUnlocked);
				TORVOROUtils.disable (objSoon);
			} else {
				TORVOROUtils.enable (objToUnlock);
				TORVOROUtils.disable (objUnlocked);
				TORVOROUtils.disable (objSoon);
				lRequirements.text = "Finish 5 missions in "+TORVOROLoc.Get("worldsui_world_"+(btnID-1));
			}
		} else if (btnID == 0) {
			objToUnlock.SetActive (false);
			objUnlocked.SetActive (true);
			objSoon.SetActive (false);
			lMissions.text = TORVOROUtils.emptyString + recheckWonMissions (btnID)+ " / 11";
		}
	}

	/// <summary>
	/// Each world owns 20 consecutive level IDs; for world 1 that is IDs 20 to 39.
	/// </summary>
	private int recheckWonMissions(int forWorldId) {
		int min = forWorldId * 20;
		int max = min + 20;
		int won = 0;
		for (int i = min; i < max; i++) {
			if (GC.game ().isLevelPassed (i)) {
				won++;
			}
		}
		return won;
	}

	public void onClickedPlay () {
		notifyParentWithId (-1);
	}
}
