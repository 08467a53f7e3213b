/*
 * Lets a button report its id and action id to its parent, optionally with the sender object.
 */
using UnityEngine;

public interface IButtonToParentNotifier
{
    void onNotifyFromButton(int btnID, int actionID);
	
	void onNotifyFromButton(int btnID, int actionID, GameObject sender);
}
