using UnityEngine;

public class SettingsGUI : TORVOROGuiPanelInterface
{
	public static SettingsGUI create ()
	{
		return TORVOROGuiPanelInterface.create<SettingsGUI> ("Panels/SettingsUI", "SettingsGUI");
	}

	public override void onShowUpdate ()
	{
		// prevent destroy settings before go back from feedback
		removeDelegatesOnHide = false;
		updateCounters ();

		TORVORO.checkInternetConnection ();
	}
}
