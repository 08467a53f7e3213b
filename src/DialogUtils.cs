using UnityEngine;

/// <summary>
/// The game's message dialogs and text tooltips, made from the framework's dialog views. Each call
/// makes a new dialog, destroyed once it closes.
/// </summary>
public static class DialogUtils
{
    private const string okDialogPath = "Prefab/Dialogs/DialogOK";
    private const string yesNoDialogPath = "Prefab/Dialogs/DialogYesNo";
    private const string rateUrl = "https://play.google.com/store/apps/details?id=com.example.digger";

    private static TORVORODialogBase showDialog(string prefabPath, string message, string title, DelegateOnDialogClicked del)
    {
        TORVORODialogBase dialog = TORVORODialog.CreateViewAsDialog<TORVORODialogBase>(prefabPath);
        dialog.destroyOnHide = true;
        return dialog.showDialog(message, title, del);
    }

    /// <summary>
    /// A message with one OK button.
    /// </summary>
    public static void showOKDialog(string message, string title, DelegateOnDialogClicked del)
    {
        showDialog(okDialogPath, message, title, del);
    }

    /// <summary>
    /// A message without a title and with one button; del may be null.
    /// </summary>
    public static void showDialogYes(DelegateOnDialogClicked del, string message)
    {
        showDialog(okDialogPath, message, TORVOROUtils.emptyString, del);
    }

    /// <summary>
    /// Yes answers Yes to del; no and close answer Cancel.
    /// </summary>
    public static void showDialogYesNo(string message, string title, DelegateOnDialogClicked del)
    {
        showDialog(yesNoDialogPath, message, title, del);
    }

    public static void showNoInternetDialog()
    {
        showDialog(okDialogPath, TORVOROLoc.Get("dialog_no_internet"), TORVOROLoc.Get("global_warning"), null);
    }

    /// <summary>
    /// Asks the player to rate the game; yes opens the store page. closeDel runs on either answer.
    /// </summary>
    public static void showRateAppDialog(AdsDelegateEndAds closeDel)
    {
        showDialog(yesNoDialogPath, TORVOROLoc.Get("dialog_rate_game"), TORVOROUtils.emptyString, (dialogId, dialog) =>
        {
            if (dialog == TORVORODialogButtonType.Yes)
            {
                Application.OpenURL(rateUrl);
            }
            if (closeDel != null)
            {
                closeDel();
            }
        });
    }

    /// <summary>
    /// A tooltip with only this text.
    /// </summary>
    public static void showTooltip(string text)
    {
        TORVORODialog.CreateViewAsTooltip<TORVOROToolTipInterface>("Prefab/tooltipWithText").onShowAsTooltipStatic(text);
    }
}
