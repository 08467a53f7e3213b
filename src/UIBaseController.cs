/*
 * Base for scene controllers that own the game HUD. It declares the panel-opening and
 * button-update hooks that subclasses fill in. It also offers helpers to check the HUD, hide every
 * window and reach the HUD's in-game animations.
 */
using UnityEngine;

public abstract class UIBaseController : TORVOROGameSceneController {

	protected GameGUI gameUI;
	public abstract void updateBaseBuildButton(bool buildBase, bool enterBase);

	public abstract void updateTeleportButton(bool teleportBase);

    public bool isGameUIOpened() {
        // A missing or inactive HUD counts as not opened.
        if (gameUI == null || gameUI.isActiveAndEnabled==false) return false;

        return true;
    }

    #region open panels

    public abstract TORVOROGuiPanelInterface openBackpack();
	public abstract TORVOROGuiPanelInterface openUserPanel();
	public abstract TORVOROGuiPanelInterface openShop();
	public abstract TORVOROGuiPanelInterface openMap();
	public abstract TORVOROGuiPanelInterface openPause();
	public abstract TORVOROGuiPanelInterface openRespawn();
	public abstract TORVOROGuiPanelInterface openSettings();
	public abstract TORVOROGuiPanelInterface openDiamonds();
	public abstract TORVOROGuiPanelInterface openCoins();
	public abstract TORVOROGuiPanelInterface openFinish();
	
	#endregion

	protected void hideAllWindows()
    {
		// The HUD is hidden first, then every existing panel.
		if (gameUI!=null) gameUI.onHide();
		TORVOROGuiPanelInterface.hideAllIfExist();
	}

	public bool canWePlay() {
		if (gameUI.isActiveAndEnabled == true)
        {
			return true;
		}
		return false;
	}
	public InGameAnimControllerScript getInGameAnimatioController()
    {
		return gameUI.inGameAnimations;
	}
}
