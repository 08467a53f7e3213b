/*
 * Fills a destroy-on-hide player dialog with the name, ID, level and experience from GC each time
 * it is shown.
 */
using UnityEngine;

public class UserPlayerGUI : TORVOROGuiPanelInterface
{
	public UILabel lPlayerName;
	public UILabel lPlayerID;
	public UILabel lPlayerLevel;
	public UILabel lPlayerValueActualAndNeeded;

	public UIProgressBar progressBarLevel;
	public UI2DSprite playerSprite;

	public static UserPlayerGUI create ()
	{
		UserPlayerGUI gui = TORVOROGuiPanelInterface.create<UserPlayerGUI> ("Prefab/Dialogs/UserPlayerGUI", "UserPlayerGUI");
		gui.destroyOnHide = true;
		return gui;
	}

	public override void onShowUpdate ()
	{
		lPlayerName.text = GC.get ().getUsername ();
		lPlayerID.text = "ID: " + GC.game ().userID;
		// A null or one-character user ID is replaced by the device identifier.
		if (GC.game ().userID == null || GC.game ().userID.Length <= 1) {
			lPlayerID.text = "ID: " + SystemInfo.deviceUniqueIdentifier;
		}
		TORVORO.d ("ID: " + GC.game ().userID);
		int playerLevel = GC.game ().getUserLevel ();

		// Shows getUserLevel() + 1, so level 0 is displayed as 1.
		lPlayerLevel.text = TORVOROLoc.Get ("global_lvl") + ": " + (playerLevel + 1);

		long neededExp = GC.game ().getNeededExpForNextLevel ();
		// set labels
		lPlayerValueActualAndNeeded.text = TORVOROUtils.emptyString +
		GC.game ().userExp + " / " + neededExp;

		// update bar
		if (GC.game ().userExp == 0) {
			progressBarLevel.value = 0;
		} else {
			// Progress is userExp times 1 / neededExp, so 50 of 200 gives 0.25. Zero experience is
			// set to 0 directly.
			progressBarLevel.value = (float)(GC.game ().userExp) * (1f / neededExp);
		}
	}
}
