using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Handle everything about tutorial in the game. This must not be a generic class, so all
/// functions defined here are game specific.
/// </summary>
public class TutorialController
{

	/// <summary>
	/// Lazily created on first get() and kept for the whole run; the private constructor makes
	/// get() the only way to obtain it.
	/// </summary>
	private static TutorialController instance;
	/// <summary>
	/// Cleared while a tutorial is showing and set back to true on skip, on finish and when a
	/// tutorial fails to start.
	/// </summary>
	public bool allowMoveCamera = true;//is used in CameraController.cs script, in order to prevent the jumping of the main camera
	private List<TutorialCoords> tutorialList = new List<TutorialCoords> (); //stores all steps to show into the tutorial
	/// <summary>
	/// Milliseconds to wait before showing the next step; a step's nextDelegate sets it through
	/// addWaitTimer, so it must be set before executeStep checks it.
	/// </summary>
	private int waitingTimer = 0;
	private TutorialUI lastTutorial = null;

	public string currentTutorialTextNameOffset = TORVOROUtils.emptyString;
	public string activeTutorialName = TORVOROUtils.emptyString;

	#region "SINGLETON" PATTERN

	public static TutorialController get ()
	{
		if (instance == null) {
			instance = new TutorialController ();
		}
		return instance;
	}

	#endregion

	private TutorialController ()
	{
		
	}

	/// <summary>
	/// Start the New Tutorial System
	/// </summary>
	private bool startTutorial ()
	{
		// The TutorialUI is created once and reused for every step of the active tutorial until
		// finishTutorial marks it for destruction.
		if (lastTutorial == null) {
			lastTutorial = TutorialUI.create ();
		}

		// Every tutorial list must contain a step with ID 1, otherwise the tutorial ends at once
		// and is stored as completed.
		TutorialCoords step = getStep (1);//Always the First Step
		if (step == null) {
			finishTutorial ();
			return false;
		}

		allowMoveCamera = false;
		lastTutorial.showTutorialFor (step);
		return true;
	}

	/// <summary>
	/// Linear search by tutID; IDs need not be contiguous, so a nextID that points to a missing ID
	/// ends the tutorial.
	/// </summary>
	public TutorialCoords getStep (int id)
	{
		for (int i = 0; i < tutorialList.Count; i++) {
			if (tutorialList [i].tutID == id) {
				return tutorialList [i];
			}
		}
		TORVORO.w ("Step for tutorial with ID: " + id + " doesn't exist");
		return null;
	}
	private void addWaitTimer (int msWaiting)
	{
		waitingTimer = msWaiting;
	}

	public void onSkipCurrentTutorial ()
	{
		// Storing 2 under the tutorial's own key keeps showTutorialFor from offering this tutorial
		// again.
		if (activeTutorialName != null && activeTutorialName.Length > 0) {
			//cache active tutorial because we are resetting completely the tutorial
			PlayerPrefs.SetInt (activeTutorialName, 2);
		}

		PlayerPrefs.SetInt (TutorialTypes.TutorialKey, 1);
		PlayerPrefs.Save ();
		allowMoveCamera = true;

		if (lastTutorial != null) {
			lastTutorial.destroyOnHide = true;
			lastTutorial.onClickClose ();
		}

		// The city scene takes priority; the in-game UI is resumed only when no city scene is
		// present.
		if (CitySC.get () != null) {
			CitySC.get ().hideAllUI ();
			CitySC.get ().resumeGame ();
			CitySC.get ().openCity ();

		} else if (UIController.getUI () != null) {
			UIController.getUI ().resumeGame ();
		}
	}


	public void executeStep (TutorialCoords tutorialCoords)
	{
		if (tutorialCoords == null) {
			TORVORO.w ("TutorialCoords is null!!");
			finishTutorial ();
			return;
		}

		TORVORO.d ("Executing step: " + tutorialCoords.tutID);

		// The step's action runs before the wait check, because actions such as a purchase or a
		// reward call addWaitTimer to delay the next step.
		if (tutorialCoords.nextDelegate != null) {
			tutorialCoords.nextDelegate ();
		}

		if (waitingTimer > 0) {

			// While waiting, the pointer UI is hidden but its collider stays, so the player cannot
			// tap anything else during the delay.
			lastTutorial.onHideUIAndLeaveColider ();

			TORVOROThread.onPostStart (TORVORO.instance (), waitingTimer, delegate() {
				// The timer is reset inside the callback, before the next step is looked up, so a
				// step shown after the delay starts with no pending wait.
				waitingTimer = 0;
				//start Timer and execute custom functions

				TutorialCoords nextStep = getStep (tutorialCoords.nextID);
				if (nextStep == null) {
					finishTutorial ();
					return;
				}
				lastTutorial.showTutorialFor (nextStep);
			});

			return;
		}

		waitingTimer = 0;
		TutorialCoords step = getStep (tutorialCoords.nextID);
		if (step == null) {
			finishTutorial ();
			return;
		}
		lastTutorial.showTutorialFor (step);
	}

	private void finishTutorial ()
	{
		TORVORO.d ("Finishing tutorial...");

		// The active key gets 2, which showTutorialFor treats as done; the global key gets 1 for
		// all tutorials.
		PlayerPrefs.SetInt (activeTutorialName, 2);//Completed THIS PARTICULAR TUTORIAL
		PlayerPrefs.SetInt (TutorialTypes.TutorialKey, 1); //Completed ALL TUTORIALS
		PlayerPrefs.Save ();
		allowMoveCamera = true;

		if (lastTutorial == null) {
			return;
		}

		lastTutorial.destroyOnHide = true;
		lastTutorial.onClickClose ();
	}

	#region CUSTOM TUTORIALS

	public bool showTutorialFor (string showTutorialFor)
	{
		// Once the shop tutorial has finished, this session flag blocks every later tutorial, not
		// only the shop one.
		if (GC.game ().wasTutorialShowed) {
			return false;//tutorial for shop show only first time when you enter into the game!!!
		}

		// A stored 2 means this tutorial already ran or was skipped; -1 is the default when no key
		// exists.
		if (PlayerPrefs.GetInt (showTutorialFor, -1) == 2) {
			return false;//already activated when this particular scene was shown
		}

		allowMoveCamera = false;
		currentTutorialTextNameOffset = showTutorialFor;
		activeTutorialName = showTutorialFor;
		
		// The step list has to be rebuilt before startTutorial, which looks up step 1 in it.
		setCorrectTutorial ();

		if (startTutorial ()) {

			return true;//start tutorial system for every particular scene
		}

		//Tutorial hasn't started. Something was wrong! So, turn on everything,  and resume normal game
		allowMoveCamera = true;
		// On a failed start the tutorial is still marked done so it is not retried, but the global
		// key is reset to -1 instead of 1.
		PlayerPrefs.SetInt (showTutorialFor, 2);
		PlayerPrefs.SetInt (TutorialTypes.TutorialKey, -1);
		PlayerPrefs.Save();
		return false;
	}

	private void setCorrectTutorial ()
	{
		if (activeTutorialName == TutorialTypes.BaseTutorial) {
			makeShopBaseTutorial ();
			
		} else if (activeTutorialName == TutorialTypes.CityTutorial) {
			makeCityTutorial ();
			
		} else if (activeTutorialName == TutorialTypes.GameTutorial) {
			makeGameTutorial ();
		}
	}


	#endregion

	private void makeShopBaseTutorial ()
	{
		// Steps are built from the player's current state, so optional shop steps become empty
		// pass-through steps when there is nothing to repair, refill or sell.
		this.tutorialList = new List<TutorialCoords> ();

		//	Welcome PLAYER + Give truck FREE COINS
		this.tutorialList.Add (new TutorialCoords (1, delegate() {
			GUtils.changeValueFor (GameIds.Ico_Coins, 300L);
		}, true));

		//	Explain Repair Truck Life
		if (PlayerController.world ().activeLife < PlayerController.get ().getMaxLife ()) {

			this.tutorialList.Add (new TutorialCoords (2, new Vector2 (-100, -253f), delegate() {
				RepairFuelSellGUI repairFuelSellUI = (RepairFuelSellGUI)GameShopUI.create ().getTab (0);
				repairFuelSellUI.onClickedRepair ();
			}, false));

		} else {
			this.tutorialList.Add (new TutorialCoords (2, null, true));
		}

		//	Explain Refill Truck Fuel
		if (PlayerController.world ().activeFuel < PlayerController.get ().getMaxFuel ()) {

			this.tutorialList.Add (new TutorialCoords (3, new Vector2 (-343f, 0), delegate() {
				RepairFuelSellGUI repairFuelSellUI = (RepairFuelSellGUI)GameShopUI.create ().getTab (0);
				repairFuelSellUI.onClickedRefill ();
			}, true));

		} else {
			this.tutorialList.Add (new TutorialCoords (3, null, true));
		}

		//	Explain Sell Minerals after coin is added (start this AFTER 3)
		if (PlayerController.get ().getAllNonZeroMineralsCount () > 0) {

			this.tutorialList.Add (new TutorialCoords (4, new Vector2 (227, -225), delegate() {
				RepairFuelSellGUI repairFuelSellUI = (RepairFuelSellGUI)GameShopUI.create ().getTab (0);
				repairFuelSellUI.onClickedSellAllMinerals ();
			}, true));

		} else {
			this.tutorialList.Add (new TutorialCoords (4, null, true));
		}

		//	Open Diggers Tab
		this.tutorialList.Add (new TutorialCoords (5, new Vector2 (89f, 244f), delegate() {
			GameShopUI.create ().openTab (1);
		}, true));

		//	FINISH
		this.tutorialList.Add (new TutorialCoords (6, delegate() {
			GC.game ().wasTutorialShowed = true;
			finishTutorial ();
		}, true));

		
	}

	private void makeGameTutorial ()
	{
		this.tutorialList = new List<TutorialCoords> ();

		//	Start Paused game + CAMERA ON USER
		this.tutorialList.Add (new TutorialCoords (1, delegate() {
			Time.timeScale = 1f; //set this in case that we have closed UI incorrectly
		}, true));

		//	EQUIPMENTS TUT
		this.tutorialList.Add (new TutorialCoords (2, null, true));

		//	BACKPACK TUT
		this.tutorialList.Add (new TutorialCoords (3, null, true));

		//	LIST OF ITEMS IN BACKPACK TUT
		TutorialCoords tutorialNextTut4 = new TutorialCoords (4, getCorrectLocalPositionFrom (GameGUI.create ().tutorialBackpack), delegate () {
			UIController.getUI ().openUserPanel ();
		}, true);
		tutorialNextTut4.preShowDelegate = delegate (TutorialCoords tutorialCoords) {
			// The hand position is recomputed right before the step shows, since the backpack
			// button may have moved after the list was built.
			Vector2 loc = getCorrectLocalPositionFrom (GameGUI.create ().tutorialBackpack);
			tutorialCoords.handPos = new Vector2 (loc.x + 50, 335);
		};
		this.tutorialList.Add (tutorialNextTut4);

		//	STAT LIFE and FUEL TUT + RUN RUN!!!
		this.tutorialList.Add (new TutorialCoords (5, null, true));

		//  DIGGER TUT
		this.tutorialList.Add (new TutorialCoords (6, null, true));

		//	MINERALS TUT + RESUME PLAYING GAME
		this.tutorialList.Add (new TutorialCoords (7, GameUserUI.create ().btnClose.transform.localPosition, delegate() {
			UIController.getUI ().resumeGame ();
			finishTutorial ();
		}, true));
	}

	private void makeCityTutorial ()
	{
		this.tutorialList = new List<TutorialCoords> ();

		//	REWARDS TUT
		this.tutorialList.Add (new TutorialCoords (1, null, true));

		//	DIGGERS TUT
		this.tutorialList.Add (new TutorialCoords (2, delegate() {
			CitySC.get ().openCity ();
		}, true));

		//	Make Digger 4 LOCKED! ( in case of small nitro we are opening the door somewhere ) + GAME CONFIG DOES NOT SAVE
		GC.game ().getDigger (4).isDiggerUnlocked = false;

		//	MARKETPLACE TUT
		this.tutorialList.Add (new TutorialCoords (3, CityHudObject.get ().marketplace.transform.localPosition, delegate() {
			CitySC.get ().openDiggers ();
		}, true));

		//	MARKETPLACE LEFT ARROW TUT
		this.tutorialList.Add (new TutorialCoords (4, 452, null, true));

		//	LEFT ARROW
		Vector2 leftPosDiggerMarket4 = new Vector2 (PlayerListGUI.create ().leftPos.transform.localPosition.x, -139);
		// Step 4 links here through ID 452, and this step passes on to 5; the ID is only a link
		// target, not a position in the order.
		TutorialCoords tutorialNextTut5 = new TutorialCoords (452, leftPosDiggerMarket4, 5, delegate() {
			//CLICKED DIGGER MARKETPLACE CITY :: DIGGER 4
			GC.digger (4).unlock ();
			GC.get ().saveConfig ();
			PlayerListGUI.create ().onNotifyFromButton (-10, -10); //update diggers marketplace

			//SHOW SMALL LITTLE TOAST AFTER BUYING ITEM
			CongratsUI.create ().showTextIcoToastWithoutClose (FactorySprite.factory ().getDigger (4), TORVOROLoc.Get ("diggerui_unlocked_new_digger"), (TORVOROUtils.emptyString + TextsUtils.getDiggerName (4)), null);

			//THE WAIT...WAIT...PLEASE :: WAIT BECAUSE PROCESSING THE BUYING OPERATION AND SHOWING CongratsToast !!
			addWaitTimer (2200);

			//HIDE small Toast TID=4 after :: BuyItem(Fox) + 2 sec
			TORVOROThread.onPostStart (TORVORO.instance (), 2000, delegate() {
				CongratsUI.create ().onHide ();
			});

		}, true);
		tutorialNextTut5.noText ();
		tutorialNextTut5.preShowDelegate = delegate (TutorialCoords tutorialCoords) {
			PlayerListGUI.create ().onShowUpdate (); //update diggers marketplace
			tutorialCoords.handPos = new Vector2 (PlayerListGUI.create ().leftPos.transform.localPosition.x, -139);
		};
		this.tutorialList.Add (tutorialNextTut5);

		//	LEFT ARROW 	[] BUY IT ... with delegate
		this.tutorialList.Add (new TutorialCoords (5, null, true));

		//	CLOSE it and Back to CITY
		this.tutorialList.Add (new TutorialCoords (6, PlayerListGUI.create ().btnClose.transform.localPosition, 8, delegate () {
			CitySC.get ().openCity ();
		}, true).noText ());

		//	GET REWARD TUT
		Vector2 posR = getCorrectLocalPositionFrom (CityGUI.create ().btnRewardForTutorial);
		TutorialCoords tutorialNextTut8 = new TutorialCoords (8, new Vector2 (posR.x, 312), delegate () {
			CitySC.get ().openRewards ();
		}, true);
		tutorialNextTut8.preShowDelegate = delegate (TutorialCoords tutorialCoords) {
			GC.game ().clearFirstRewardForTutorial ();
			posR = getCorrectLocalPositionFrom (CityGUI.create ().btnRewardForTutorial);
			tutorialCoords.handPos = new Vector2 (posR.x, 312);
		};
		this.tutorialList.Add (tutorialNextTut8);

		//	CLOSE REWARDS TUT
		this.tutorialList.Add (new TutorialCoords (9, new Vector2 (-300, 128), 11, delegate () {
			RewardGUI.create ().onNotifyFromButton (0, 0);// play directly
			RewardGUI.create ().onShowUpdate ();// update reward GUI
			addWaitTimer (1000);

		}, true));

		//	BACK OT CITY
		this.tutorialList.Add (new TutorialCoords (11, new Vector2 (389, 251), delegate () {
			CitySC.get ().openCity ();
		}, true).noText ());
		// Resets this reward flag each time the city tutorial list is built, whether or not the
		// tutorial reaches that step.
		PlayerPrefs.SetInt ("reward_new_0", 0);

		//	CLOSE SPIN
		this.tutorialList.Add (new TutorialCoords (12, null, true));

		//	MONEY TUT
		this.tutorialList.Add (new TutorialCoords (13, new Vector2 (94, 344), delegate () {
			CitySC.get ().openMoney ();
		}, true));

		//	OPEN MONEY	AND CLICK ON FREE COIN + delegate
		this.tutorialList.Add (new TutorialCoords (14, new Vector2 (-233, -129), 16, delegate () {
			DiamondsGUI.create ().onClaimFreeMoney ();
			addWaitTimer (1300);
		}, true).noText ());

		//	OPEN CLOSE MONEY AND BACK TO CITY
		this.tutorialList.Add (new TutorialCoords (16, new Vector2 (383, 202), delegate () {
			CitySC.get ().openCity ();
		}, true).setNextStep (28));


		//	GO TO TELEPORT TUT
		this.tutorialList.Add (new TutorialCoords (28, CityHudObject.get ().teleport.transform.localPosition, delegate() {
			CitySC.get ().hideAllUI ();
			CitySC.get ().openChooseMap ().setDelegate (delegate(int dialogId, TORVORODialogButtonType dialogReturnType) {
				CitySC.get ().hideAllUI ();
				CitySC.get ().resumeGame ();
				CitySC.get ().openCity ();
			});
		}, true));

		//	Click on MAP
		this.tutorialList.Add (new TutorialCoords (29, null, true));

		//	Click on Digger
		this.tutorialList.Add (new TutorialCoords (30, null, true));

		//	Click on PLAY
		TutorialCoords sTut31 = new TutorialCoords (31, getCorrectLocalPositionFrom (ChoosePlayerAndMapGUI.create ().btnPlay), delegate () {
			ChoosePlayerAndMapGUI.create ().onClickedLetsPlay ();
			finishTutorial ();
		}, true);
		sTut31.preShowDelegate = delegate (TutorialCoords tutorialCoords) {
			tutorialCoords.handPos = getCorrectLocalPositionFrom (ChoosePlayerAndMapGUI.create ().btnPlay);
		};
		this.tutorialList.Add (sTut31);
	}

	// GetCorrectLocalPosition from RectTransform (elements in Canvas UI)
	public static Vector2 getCorrectLocalPositionFrom (GameObject go)
	{
		if (go == null) {
			return Vector2.zero;

		} else if (go.transform.parent == null || go.transform.parent.gameObject == null) {
			TORVORO.d ("FINAL POS: " + go.transform.localPosition);
			return go.transform.localPosition;
		}
		return _getCorrectLocalPositionFrom (go.transform.parent.gameObject, go.transform.localPosition);
	}
	private static Vector2 _getCorrectLocalPositionFrom (GameObject go, Vector2 currentLocPos)
	{
		// Recurses to the root first and then adds each local offset on the way back, so the
		// root's own offset is included.
		if (go == null) {
			return currentLocPos;

		} else if (go.transform.parent == null) {
			currentLocPos += new Vector2 (go.transform.localPosition.x, go.transform.localPosition.y);
			return currentLocPos;
		}

		currentLocPos = _getCorrectLocalPositionFrom (go.transform.parent.gameObject, currentLocPos);
		return currentLocPos + new Vector2 (go.transform.localPosition.x, go.transform.localPosition.y);
	}
}
