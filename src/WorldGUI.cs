/*
 * Lists world buttons in a scroll view. Each button gets its index and this panel in onAwake, and
 * all buttons are refreshed on every show.
 */
using UnityEngine;

public class WorldGUI : RapidPanel
{
	public UIScrollView mainScroll;
	public BtnWorldScript[] worlds;

	public static WorldGUI create ()
	{
		return TORVOROGuiPanelInterface.create<WorldGUI> ("Panels/City/WorldsUI", "WorldsUI");
	}

	public override void onAwake (TORVOROData data)
	{
		for (int i = 0; i < worlds.Length; i++) {
			worlds [i].initAs (i, this);
		}
	}

	public override void onShowUpdate ()
	{
		updateWorlds ();
	}

	private void updateWorlds ()
	{
		for (int i = 0; i < worlds.Length; i++) {
			worlds [i].refresh ();
		}
	}

	/// <summary>
	/// Reports the pressed button's ID through the dialog delegate as DialogOK with dialog ID -1,
	/// then marks the panel for destruction and hides it.
	/// </summary>
	public override void onNotifyFromButton (int btnID, int actionID)
	{
		// trigger delegate of dialog
		if (delegateReturnDialog != null)
			delegateReturnDialog (-1, TORVORODialogButtonType.DialogOK, btnID);

		destroyOnHide = true;
		onHide ();
	}
}
