using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class SettingsMainGUI : RGSShareInterface
{
	public GameObject btnToCheck;
	public Texture2D textureToShare;

	public override void onShowUpdate ()
	{
		// The export/import button is shown only when this preference is exactly 1.
		if (PlayerPrefs.GetInt ("showExportImportSaves", 0) == 1) {
			btnToCheck.SetActive (true);
		} else {
			btnToCheck.SetActive (false);
		}
	}

	public void onClickedLanguages ()
	{
		LanguageDialog.showLanguageDialog ();
	}

	public void onClickedOnlineSavesLoad ()
	{
		if (!RGSConst.isInternetConnection) {
			DialogUtils.showNoInternetDialog ();
			// check if now has internet - update constant
			RGS.checkInternetConnection ();
			return;
		}

		if (!GC.get ().isPlayerConnected ()) {
			DialogUtils.showDialogYes (delegate {
			}, RGSLoc.Get ("settingsui_need_to_be_connected_to_gp"));
			return;
		}

		DialogUtils.showDialogYesNo (
			RGSLoc.Get ("settingsui_are_you_sure"),
			RGSLoc.Get ("global_warning"),
		delegate(int dialogId, RGSDialogButtonType dialogReturnType) {
			if (dialogReturnType == RGSDialogButtonType.DialogYes) {
				GC.get ().startLoadingIAP ();
				// The callback clears itself after its one use, so a later load does not show this
				// dialog again.
				GC.get ().delLoadAction = delegate(bool wasSuccess) {
					GC.get ().stopLoadingIAP ();
					RGS.i ("Loading save from settings: " + wasSuccess);
					GC.get ().showOKDialog (
						wasSuccess ? RGSLoc.Get ("settingsui_save_loading_success") : RGSLoc.Get ("settingsui_saves_loading_failed"), RGSUtils.emptyString
					);
					GC.get ().delLoadAction = null;
				};
				// check if SAVE is present in slot
				GC.game ().saveSync = 1;
				GC.get ().loadOnlineGameState ();
			}
		});
	}

	public void onClickedExportImportSaves ()
	{
		// Settings is hidden while export/import runs, then rebuilt on its first tab when that
		// screen calls back.
		RGSGuiPanelInterface.hideIfExist ("SettingsGUI");
		RGSExportImportScript.create ().onShow ().setDelegate (
		delegate {
			SettingsGUI guiS = SettingsGUI.create ();
			guiS.onShow ();
			guiS.openTab (0);
		});
	}

	public void onClickedRateGame ()
	{
		GC.get ().showRateAppDialog (
			delegate {
				RGS.conf ().updateLastShowRateDialogDate ();
				GC.get ().saveConfig ();
			}
		);
	}

	public void onClickedShare ()
	{
		// clicked on share button
		string toShare = RGSUtils.emptyString;
		toShare = RGSLoc.Get ("settingsui_share_text_android");
		shareMediaWithPhoto (toShare, textureToShare);
	}

	public void onClickedRemoveAds ()
	{
	}

	public void onClickedRestorePurchases ()
	{
		GC.get ().restorePurchase ();
	}
}
