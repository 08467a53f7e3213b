/*
 * Defines string keys for tutorial kinds and TutorialCoords, which describes one tutorial step:
 * its ID, the next step's ID, the hand position, dialog placement, text key and callbacks. Some
 * constructors set the next ID to ID + 1 and others take it explicitly. The variants without a
 * hand position hide the hand. noText and setNextStep return the same object so they can be
 * chained after construction.
 */
using UnityEngine;

public struct TutorialTypes
{
	/// <summary>
	/// Names the PlayerPrefs entry where TutorialUI stores the current step ID.
	/// </summary>
	public static string TutorialKey = "tutorial_key";
	public static string CityTutorial = "cityTutorial";
	public static string GameTutorial = "gameTutorial";
	public static string BaseTutorial = "baseTutorial";
}

public class TutorialCoords
{
	public int tutID = -1;
	public Vector2 handPos;
	public int nextID;
	public bool isDialogDefault = true;
	public string textID = TORVOROUtils.emptyString;
	public bool hideHand;
	public TutorialActionDelegateWithNextStep nextDelegate;
	public TutorialActionDelegatePrevShow preShowDelegate;
	public bool isNoText;

	/* ============================================ */
	/* TUTORIAL COORDS VERSION WITH NEXT ID == * + 1*/
	/* ============================================ */

	// normal
	public TutorialCoords (int ID, Vector2 handNewPos, TutorialActionDelegateWithNextStep fDeleagte, bool isDefaultPos = true)
	{
		tutID = ID;
		// For example, step 5 defaults to next step 6.
		nextID = ID + 1;
		nextDelegate = fDeleagte;
		hideHand = false;
		handPos = handNewPos;
		// This is only a suffix: TutorialUI prefixes it with the controller's text offset, so step
		// 3 becomes offset + "_step_3".
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

	// tutorial without hand
	public TutorialCoords (int ID, TutorialActionDelegateWithNextStep fDeleagte, bool isDefaultPos = true)
	{
		tutID = ID;
		nextID = ID + 1;
		nextDelegate = fDeleagte;
		handPos = Vector2.zero;
		// With no hand, the position is zero and TutorialUI shows the tap-to-continue object
		// instead of the hand.
		hideHand = true;
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

	/* ============================================ */
	/* TUTORIAL COORDS VERSION WITH NEXT ID */
	/* ============================================ */

	// normal
	public TutorialCoords (int ID, Vector2 handNewPos, int nID, TutorialActionDelegateWithNextStep fDeleagte, bool isDefaultPos = true)
	{
		tutID = ID;
		nextID = nID;
		nextDelegate = fDeleagte;
		hideHand = false;
		handPos = handNewPos;
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

	// no hand tutorials
	public TutorialCoords (int ID, int nID, TutorialActionDelegateWithNextStep fDeleagte, bool isDefaultPos = true)
	{
		tutID = ID;
		nextID = nID;
		nextDelegate = fDeleagte;
		handPos = Vector2.zero;
		hideHand = true;
		textID = "_step_" + ID;
		isDialogDefault = isDefaultPos;
	}

	public TutorialCoords noText ()
	{
		isNoText = true;
		return this;
	}

	public TutorialCoords setNextStep (int nID)
	{
		nextID = nID;
		return this;
	}
}
