using UnityEngine;

public class SettingsGUI : RGSGuiPanelInterface
{
	public static SettingsGUI create ()
	{
		return RGSGuiPanelInterface.create<SettingsGUI> ("Panels/SettingsUI", "SettingsGUI");
	}

	public override void onShowUpdate ()
	{
		// prevent destroy settings before go back from feedback
		removeDelegatesOnHide = false;
		updateCounters ();

		RGS.checkInternetConnection ();
	}
}
