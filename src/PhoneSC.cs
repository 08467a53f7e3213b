/*
 * Phone scene controller that builds the in-game UI and routes panel opening. onAwake starts the
 * loading screen, creates and shows each panel once, then attaches the scene for the current
 * world. Each open method first hides all UI, which also resets input and animations, then creates
 * and shows one panel. Update freezes time whenever the game HUD is not open. The scene start,
 * pause and resume hooks reset input, save the game or show the HUD.
 */
using UnityEngine;   
using System;

/// <summary>
/// Phone controller.
/// </summary>
public class PhoneSC : UIBaseController {

    #region Instance 

    protected static PhoneSC instance = null;
    public static new PhoneSC get() {
		
		return instance;
	}
	
	#endregion

    #region Unity

	private void Awake() {
        CtrlID = System.Guid.NewGuid().ToString();
		// Set in Awake so that get() and the static UIController helpers can reach this
		// controller; a newer instance replaces it.
		instance = this;
        TORVORO.d("====== Creating "+this.GetType().Name+" instance =====");
		onAwake();
	}

    protected override void onAwake() {
        GC.get().startLoadingScreen();


        /// Create All UI From Prefabs
        enableAllUIForCreate();

        /// CHANGE BACKGROUND FOR WORLD AT THIS POINT
        int currentWorld = PlayerController.world().world;
        // World scene types are spaced by two starting from 4: world 0 gives 4, world 1 gives 6,
        // world 2 gives 8.
        int typeOfWorld = 4 + currentWorld * 2;
        GC.get().attachWorld((SceneType)typeOfWorld);
        TORVORO.d("PhoneSC SCREEN: "+Screen.width+" - "+Screen.height);
    }

    private void Update() {
        // Whenever the HUD is not open, the game is paused by zeroing timeScale, except while the
        // player's death animation plays. Once paused, the 0.1 check stops this branch from
        // running again.
        if (Time.timeScale > 0.1f && !UIController.getUI().isGameUIOpened()) {
            if (InGameController.get() != null && InGameController.getPlayer().isDyingAnimation) {
                return;
            }

            Time.timeScale = 0f;
        }
    }

    #endregion

    /// <summary>
    /// Gets the game UI.
    /// </summary>
    /// <returns>The game UI.</returns>
    public GameGUI getGameUI() {
        return gameUI;
    }

    #region Open Panel

    public override TORVOROGuiPanelInterface openFinish() {
        hideAllUI();
        return FinishWorldGUI.create().onShow();
    }

    /// <summary>
    /// This controller has no map panel and returns null.
    /// </summary>
    public override TORVOROGuiPanelInterface openMap() {
        return null;
    }

    public override TORVOROGuiPanelInterface openRespawn() {
        hideAllUI();
        return RespawnGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openShop() {
        hideAllUI();
        return GameShopUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openBackpack() {
        hideAllUI();
        return GameBackpackUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openUserPanel() {
        hideAllUI();
        return GameUserUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openPause() {
        hideAllUI();
        return PauseGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openSettings() {
        hideAllUI();
        return SettingsGUI.create().onShow();
    }

    public override TORVOROGuiPanelInterface openCoins() {
        hideAllUI();
        return DiamondsGUI.create().onShow();
    }
    public override TORVOROGuiPanelInterface openDiamonds() {
        hideAllUI();
        TORVOROAnalytics.onEvent("open diamonds shop");
        return GemsGUI.create().onShow().openTab(0);
    }
    public TORVOROGuiPanelInterface openPills() {
        hideAllUI();
        TORVOROAnalytics.onEvent("open packs shop");
        return GemsGUI.create().onShow().openTab(1);
    }
    public TORVOROGuiPanelInterface openNavigation() {
        hideAllUI();
        return NavigationGUI.create().onShow();
    }

    public BuildBaseGUI openBuildBase() {
        hideAllUI();
        return (BuildBaseGUI) BuildBaseGUI.create().onShow();
    }
    #endregion

    public override void updateBaseBuildButton(bool buildBase, bool enterBase)
    {
        if (gameUI == null || gameUI.shopButtonsScript == null) {
            return;
        }

        // Build takes precedence over enter; with neither, the shop buttons are hidden.
        if (buildBase) {
            gameUI.shopButtonsScript.showBuildBase();
        }
        else if (enterBase) {
            gameUI.shopButtonsScript.showEnterBase();
        }
        else {
            gameUI.shopButtonsScript.hide();
        }
    }


    public override void updateTeleportButton(bool teleportBase) {
        if (gameUI == null || gameUI.shopButtonsScript == null) {
            return;
        }

        gameUI.shopButtonsScript.showTeleport(teleportBase);
    }
    #region hide 
    protected override void enableAllUIForCreate()
    {
        // The HUD is created first because the hide and scene-start hooks use it.
        gameUI = GameGUI.create();



        PauseGUI.create().onShow();
        GameShopUI.create().onShow();
        GameBackpackUI.create().onShow();
        // Opening tab 1 and then tab 0 leaves the user panel on its first tab.
        GameUserUI.create().onShow().openTab(1).openTab(0);
        RespawnGUI.create().onShow();

        gameUI.onShow();

    }

    public override void hideAllUI()
    {
        // Input state is cleared along with every window and the in-game animations.
        DiggerInputManager.input().reset();

        hideAllWindows();
        
        get().getInGameAnimatioController().reset();
       
    }
    #endregion

    protected override void start()
    {  
        // ON SCENE START 
        hideAllUI();

        gameUI.onShow();
    }

    protected override void pause()
    {
        // ON SCENE PAUSE (ON GAME PAUSE, TO SAVE COINS FOR EXAMPLE)
        DiggerInputManager.input().reset();
        // Pausing saves the game after clearing input.
        GC.get().saveGame();
    }
    protected override void restart()
    {

    }
    protected override void resume()
    {
        // Resuming unpauses the game world and shows the HUD again.
        InGameController.get().pauseResumeGameWorld(false);
        gameUI.onShow();
    }


    protected override void end()
    {/// ON SCREEN DESTROY 
    }

    // For PlayerStatsGUI's change of digger in the game.
    public OurDiggerListUI openOurDiggers() {
        hideAllUI();
        return (OurDiggerListUI) OurDiggerListUI.create().onShow();
    }
}
