/*
 * Shows one mission entry of a world on the mission-choice screen, deciding from GC.game()
 * progress and the current save whether it is locked, finished or being played. refresh runs on
 * init and whenever the entry is deselected. A click is forwarded to the parent only while the
 * DiggerButton is enabled.
 */
using System;
using UnityEngine;

public class BtnPartWorldScript : TORVOROButtonBaseScript {

	private UISprite backgroundSprite;
	private DiggerButton buttonClicable;

	//UI
	public UILabel lName;
	public UILabel lDeep;
	public UILabel lLevel;
	public UILabel numberOfGoals;
	public UILabel numberOfMinerals;

	public GameObject objUnlocked;
	public GameObject objAlreadyDone;
	public GameObject objLocked;
	public UI2DSprite objAlreadyPlaying;

	public override void onAwake () {
		backgroundSprite = GetComponent<UISprite> ();
		buttonClicable = GetComponent<DiggerButton> ();
	}

	protected override void initButton () {
		refresh ();
	}

	public void setAsSelected(bool isSelected) {
		if (isSelected) {
			backgroundSprite.color = Color.yellow;
		} else {
			// Deselecting sets grey first and then calls refresh, which overwrites the colour with
			// green or white for unlocked entries.
			backgroundSprite.color = new Color (0.65f, 0.65f, 0.65f);
			refresh ();
		}
	}

	public override void refresh () {
		ChoosePlayerAndMapGUI parent = (ChoosePlayerAndMapGUI) parentUI;
		// refresh does nothing while parentUI is null or while btnID has no WorldData.
		if (parent ==  null) {
			return;
		}
		WorldData data = GUtils.getWorldDataFor (btnID);
		if (data == null) {
			return;
		}
		lName.text = TORVOROLoc.Get ("chooseworldpartui_mission_title") + " " + (data.getFixedID () + 1);
		lDeep.text = TORVOROUtils.emptyString + data.deepData;

		objAlreadyPlaying.gameObject.SetActive (false);
		// A mission opens when the one with the previous ID was passed, or when it is the first of
		// its world (fixed ID 0 or less). The user level must also be at least userMinLevel.
		bool wasUnlocked = GC.game ().isLevelPassed (data.ID-1);
		if (data.getFixedID () <= 0) {
			wasUnlocked = true;
		}
		if (data.userMinLevel <= GC.game ().getUserLevel () && wasUnlocked) {
			objUnlocked.SetActive (true);
			objLocked.SetActive (false);
			buttonClicable.enabled = true;
			if (GC.game ().isLevelPassed (data.ID)) {
				objAlreadyDone.SetActive (true);
				backgroundSprite.color = Color.green; 
			} else { 
				objAlreadyDone.SetActive (false);
				backgroundSprite.color = Color.white; 
			}
			SaveWorld saveData = PlayerController.world ();
			// When the save is on this very part of this world, the finished mark gives way to the
			// sprite of the digger being played.
			if (saveData != null && saveData.worldPart == data.getFixedID() && saveData.world == data.currentWorldID) {
				objAlreadyDone.SetActive (false);
				objAlreadyPlaying.gameObject.SetActive (true);
				objAlreadyPlaying.sprite2D = PlayerUILoader.loadPlayerSprite (saveData.diggerSettingsId);
			} else {
				objAlreadyPlaying.gameObject.SetActive (false);
			}

			numberOfGoals.text = TORVOROUtils.emptyString + data.availableGoals.Length;
			numberOfMinerals.text = TORVOROUtils.emptyString + data.getNonRepeatedAvailableMinerals ().Count;
		} else {
			objAlreadyPlaying.gameObject.SetActive (false);
			objLocked.SetActive (true);
			objUnlocked.SetActive (false);
			// userMinLevel is zero-based, so a value of 4 is shown as "LVL 5".
			lLevel.text = "LVL " + (data.userMinLevel+1);
			buttonClicable.enabled = false;
			UIUtils.setGradient (backgroundSprite, false, false);
		}
	}

	public override void onClickedButton () {
		if (!buttonClicable.enabled) {
			return;
		}
		FactorySound.factory ().playChangeTab ();
		notifyParentWithId (-1);
	}
}
