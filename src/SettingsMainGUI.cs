/*
 * Handles the settings screen buttons: language, online save loading, export/import, rating,
 * sharing and restoring purchases. The online load first checks the connection and whether the
 * player is connected. Once the dialog is confirmed, it installs a self-clearing delLoadAction
 * callback on GC before calling loadOnlineGameState. The export/import button is visible only when
 * the showExportImportSaves preference equals 1.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class SettingsMainGUI : RGSShareInterface
{
	public GameObject btnToCheck;
	public Texture2D textureToShare;

	public override void onShowUpdate ()
	{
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
		// With no connection it rechecks the connection constant so that a later click can
		// proceed, but this click still returns.
		if (!TORVOROConst.isInternetConnection) {
			DialogUtils.showNoInternetDialog ();
			// check if now has internet - update constant
			TORVORO.checkInternetConnection ();
			return;
		}

		if (!GC.get ().isPlayerConnected ()) {
			DialogUtils.showDialogYes (delegate {
			}, TORVOROLoc.Get ("settingsui_need_to_be_connected_to_gp"));
			return;
		}

		DialogUtils.showDialogYesNo (
			TORVOROLoc.Get ("settingsui_are_you_sure"),
			TORVOROLoc.Get ("global_warning"),
		delegate(int dialogId, TORVORODialogButtonType dialogReturnType) {
			if (dialogReturnType == TORVORODialogButtonType.DialogYes) {
				GC.get ().startLoadingIAP ();
				// Stops the loading indicator and reports the result, then sets itself to null so
				// later loads do not reuse it.
				GC.get ().delLoadAction = delegate(bool wasSuccess) {
					GC.get ().stopLoadingIAP ();
					TORVORO.i ("Loading save from settings: " + wasSuccess);
					GC.get ().showOKDialog (
						wasSuccess ? TORVOROLoc.Get ("settingsui_save_loading_success") : TORVOROLoc.Get ("settingsui_saves_loading_failed"), TORVOROUtils.emptyString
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
		// Hides the settings panel while export/import is open. Its delegate creates a fresh
		// settings panel, shows it and opens tab 0.
		TORVOROGuiPanelInterface.hideIfExist ("SettingsGUI");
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
				TORVORO.conf ().updateLastShowRateDialogDate ();
				GC.get ().saveConfig ();
			}
		);
	}

	public void onClickedShare ()
	{
		// clicked on share button
		shareMediaWithPhoto (TORVOROLoc.Get ("settingsui_share_text_android"), textureToShare);
	}

	public void onClickedRemoveAds ()
	{
	}

	public void onClickedRestorePurchases ()
	{
		GC.get ().restorePurchase ();
	}
}
