/*
 * Shows one tutorial step described by TutorialCoords. It stores the step ID in PlayerPrefs, runs
 * the step's pre-show callback, sets or hides the dialog text and position, and places the hand.
 * The hand and tap-to-continue objects are hidden at show time, and one of them is switched on 200
 * ms later. A Next click passes the step to TutorialController.executeStep once, and further
 * clicks are ignored until showTutorialFor resets the flag.
 */
using UnityEngine;

public class TutorialUI : TORVOROGuiPanelInterface
{
	public UILabel tvTutorialDesc;
	public DiggerButton nextBtn;
	public GameObject handObj;
	public GameObject dialogObj;
	public GameObject tapToGoNext;
	public UISprite dialogGraphicsPanel;
	public GameObject btnSkip;

	private TutorialCoords currentTutorial;
	private bool isAlreadyExecuting;

	public static TutorialUI create ()
	{
		return TORVOROGuiPanelInterface.create<TutorialUI> ("Panels/Game/TutorialUI", "TutorialUI");
	}

	public void showTutorialFor (TutorialCoords activeTutorial)
	{
		PlayerPrefs.SetInt (TutorialTypes.TutorialKey, activeTutorial.tutID);
		PlayerPrefs.Save ();
		// The skip button is offered only when digger 4 is unlocked.
		if (GC.game ().getDigger (4).isUnlocked ()) {
			btnSkip.SetActive (true);
		} else {
			btnSkip.SetActive (false);
		}

		currentTutorial = activeTutorial;

		isAlreadyExecuting = false;
		if (currentTutorial.preShowDelegate != null) {
			// The callback receives the step before its text, dialog and hand fields are read, so
			// it can still change them.
			currentTutorial.preShowDelegate.Invoke (currentTutorial);
		}

		// set text or
		if (currentTutorial.isNoText) {
			dialogObj.SetActive (false);
		} else {
			if (!dialogObj.activeSelf) {
				dialogObj.SetActive (true);
			}

			tvTutorialDesc.text = TORVOROLoc.Get (TutorialController.get ().currentTutorialTextNameOffset + currentTutorial.textID);
			// update dialog pos
			dialogGraphicsPanel.UpdateAnchors ();
			// The default dialog sits at local y -398, otherwise at y 180, and the current x is
			// kept.
			if (currentTutorial.isDialogDefault) {
				// turn dialog to default
				dialogObj.transform.localPosition = new Vector2 (dialogObj.transform.localPosition.x,
					-398);
			} else {
				dialogObj.transform.localPosition = new Vector2 (dialogObj.transform.localPosition.x,
					180);
			}
		}
		// set hand
		if (!currentTutorial.hideHand) {
			handObj.transform.localPosition = currentTutorial.handPos;
		}
		// disable activate objects
		tapToGoNext.SetActive (false);
		handObj.SetActive (false);
		// show popup
		onShow ();
		// workaround to update text
		tvTutorialDesc.Update ();
		// After 200 ms the anchors are refreshed again and either the hand or the tap-to-continue
		// object is switched on, depending on hideHand.
		TORVOROThread.onPostStart (GC.get (), 200,
		delegate {
			// update dialog pos
			dialogGraphicsPanel.UpdateAnchors ();

			// activate objects
			if (!currentTutorial.hideHand) {
				handObj.SetActive (true);
				tapToGoNext.SetActive (false);
			} else {
				handObj.SetActive (false);
				tapToGoNext.SetActive (true);
			}
		});
	}

	public void onClickedSkip ()
	{
		TutorialController.get ().onSkipCurrentTutorial ();
	}

	public void onClickedNext ()
	{
		if (isAlreadyExecuting) {
			return;
		}

		onExecuteNext ();
	}

	public void onHideUIAndLeaveColider ()
	{
		tapToGoNext.SetActive (false);
		handObj.SetActive (false);
		dialogObj.SetActive (false);
	}

	private void onExecuteNext ()
	{
		// Set before the step runs, so repeated clicks are dropped until the next showTutorialFor.
		isAlreadyExecuting = true;
		TutorialController.get ().executeStep (currentTutorial);
	}
}
