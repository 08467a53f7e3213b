/// <summary>
/// Pause menu that checks the internet connection each time it is shown and leads to the main menu,
/// settings, ad removal or back to the game. The main menu loads scene 1 only from
/// checkIfItIsBossMode's callback. Settings and the ad-removal purchase both reopen this panel from
/// their callbacks, whatever the purchase result.
/// </summary>
public class PauseGUI : TORVOROGuiPanelInterface
{

    public static PauseGUI create()
    { // create the instance of this gui
        return TORVOROGuiPanelInterface.create<PauseGUI>("Panels/Game/PauseUI", "PauseUI");
    }

    public override void onShowUpdate()
    {
        TORVORO.checkInternetConnection();
    }

    public void onClickedMainMenu()
    {
        GC.get().checkIfItIsBossMode(() =>
        {
            GC.get().onLoadScene(1, true);
        });
    }

    public void onClickedSettings()
    {
        // Settings hides this panel; its delegate (which resumes the game) must outlive that hide.
        removeDelegatesOnHide = false;
        // Without a UIController UI, a standalone SettingsGUI is opened on tab 0 and this panel is
        // hidden. When a UI exists, its own settings panel is used instead and marked to be
        // destroyed on hide.
        if (UIController.getUI() == null)
        {
            SettingsGUI pan = SettingsGUI.create();
            if(pan)
            {
                pan.onShow();
                pan.openTab(0);
                this.onHide();

                pan.setDelegate((dialogId, dialog) =>
                {
                    this.onShow();
                });
                return;
            }
        }

        TORVOROGuiPanelInterface panel = UIController.getUI().openSettings();
        panel.destroyOnHide = true;
        panel.setDelegate((dialogId, dialog) =>
        {
            this.onShow();
        });
    }

    public void onClickedRemoveAds()
    {
        GC.get().onPurchaseItem(GameData.skiRemoveAds, (success) =>
        {
            this.onShow();
        });
    }

    public void onClickedContinue()
    {
        onClickClose(); // close UI
    }
}
