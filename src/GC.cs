/*
 * Acts as the game's central controller on the TORVORO base. It sets screen and quality options at
 * startup, loads the player, CSV data and daily task in gameInit, and answers base hooks for
 * purchases, scene changes, background transitions, gifts and dialogs. Static accessors give other
 * code the single instance, its GameConfig and the digger settings. The config is saved and loaded
 * under a shared file lock. The online save packs the config file and the player save into one
 * byte array, and setOnlineSave splits that array again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class GC : TORVORO {
    /// <summary>
    /// World tiles are 1.12 units square; the half size and the map tile size are each half of
    /// that, 0.56.
    /// </summary>
    public static Vector2 worldBoxSize = new Vector2 (1.12f, 1.12f);
    public static Vector2 halfWorldBoxSize = new Vector2 (0.56f, 0.56f);
	
    public static Vector2 mapBoxSize = new Vector2 (0.56f, 0.56f);
	
    /// <summary>
    /// Copied from the loaded player's world in gameInit.
    /// </summary>
    public int worldID = 0;
    [HideInInspector]
    public bool blockControllAfterHit = false;

    public ToOpenInCityIds needToOpenInCity = ToOpenInCityIds.DEFAULT;
    /// <summary>
    /// Holds counter scripts registered through addCounter; refreshCounters updates them and every
    /// scene change empties the list.
    /// </summary>
    private List<TORVOROCounterScript> counters = new List<TORVOROCounterScript>();

    public override void onAwake() {
        TORVOROAnalytics.init();
        // Keeps the screen awake, turns off anisotropic filtering and syncs to every second
        // vertical blank.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        QualitySettings.anisotropicFiltering = AnisotropicFiltering.Disable;
        QualitySettings.vSyncCount = 2;
        BadgeScript.clearAllBadges();

        TORVORO.d ("onAwake");
        TORVORO.i("SCREEN: " + Screen.width + " - " + Screen.height);
        // Wide screens render fullscreen at a lower resolution with a preferred 30 Hz refresh.
        // Over 1400 px wide, both sides are halved, e.g. 2560x1440 becomes 1280x720. Over 1000 px,
        // both are scaled by 0.7, e.g. 1280x720 becomes 896x504 after truncation to int.
        if(Screen.width > 1400) {
            Screen.SetResolution(Screen.width/2, Screen.height/2, true, 30);
            TORVORO.i("FIXED SCREEN: " + Screen.width + " - " + Screen.height);
        } else if(Screen.width > 1000) {
            Screen.SetResolution((int)(Screen.width * 0.7f), (int)(Screen.height * 0.7f), true, 30);
            TORVORO.i("FIXED SCREEN: " + Screen.width + " - " + Screen.height);
        }
    }


    /// <summary>
    /// Reloads the CSV data for the given world with the shared encryption vector; loadOurGame
    /// calls it for the player's current world before entering the city.
    /// </summary>
    public void reloadDataForNewWorld(int newWorld) {
        CSVDataLoader.reloadCSVDataForWorld(TORVOROGameServices.encryptVector, newWorld);
    }

    /// <summary>
    /// Loads the player before anything else; when the player and its world exist, worldID is
    /// copied from that world before the CSV data and daily task are loaded.
    /// </summary>
    public override void gameInit() {
        PlayerController.get().load();
        if(PlayerController.get() != null && PlayerController.world() != null) {
            get ().worldID = PlayerController.world().world;
        }
        CSVDataLoader.loadCSVData(TORVOROGameServices.encryptVector);
        DailyTaskUtils.loadDailyTask(game().dailyTask);

        // The ad interval is read from the loaded data, with the current constant passed as the
        // default.
        TORVOROConst.timeBetweenAdsInMs = Data.getInt("timeBetweenAnotherAdsInMs", (int)TORVOROConst.timeBetweenAdsInMs);


        // Once per day, as reported by getTodaysDay, the userDeathToday flag is reset to 1 and the
        // day is stored. A fresh install reads -1, so its first run always resets.
        int todaysDay = TORVOROUtils.getTodaysDay();
        int saveDay = PlayerPrefs.GetInt("userDeathTodayDay", -1);
        if(todaysDay != saveDay) {
            PlayerPrefs.SetInt("userDeathToday", 1);
            PlayerPrefs.SetInt("userDeathTodayDay", TORVOROUtils.getTodaysDay());
        }
    }

    public override void startGame() {
        TORVORO.i ("startGame");
        if(StartSceneController.get() != null) {
            StartSceneController.get().startGame();
        }
    }
	

    public override TORVOROTaskCheckerInterface taskCheckerInterface() {
        return new MissionCheckerScript();
    }

    /// <summary>
    /// Compares the product id with the known ids in order. Diamond packs add the amount at the
    /// same index of the diamondsPacks data array, multi packs go through updateValuesAfterBuy, and
    /// remove-ads clears areAdsAvailable. An unknown id changes nothing, but the config is saved
    /// either way.
    /// </summary>
    protected override void onPurchased(string ski, bool withDialog) {
        TORVOROAnalytics.onPurchaseEvent(ski, "IAP");

        if(ski == GameData.skiDiamondsPacks[0]) {
            game().diamonds += Data.getIArrayValue("diamondsPacks", 0);
        } else if(ski == GameData.skiDiamondsPacks[1]) {
            game().diamonds += Data.getIArrayValue("diamondsPacks", 1);
        } else if(ski == GameData.skiDiamondsPacks[2]) {
            game().diamonds += Data.getIArrayValue("diamondsPacks", 2);
        } else if(ski == GameData.skiDiamondsPacks[3]) {
            game().diamonds += Data.getIArrayValue("diamondsPacks", 3);
        } else if(ski == GameData.skiDiamondsMegaPack) {
            game().diamonds += Data.getInt("diamondMegaPack");
        } else if(ski == GameData.skiMultiSpecialPacks[0]) {
            updateValuesAfterBuy(0);
        } else if(ski == GameData.skiMultiSpecialPacks[1]) {
            updateValuesAfterBuy(1);
        } else if(ski == GameData.skiMultiSpecialPacks[2]) {
            updateValuesAfterBuy(2);
        } else if(ski == GameData.skiRemoveAds) {
            game().areAdsAvailable = false;
        }
        saveConfig();
    }

    /// <summary>
    /// The specialMultiPacks_N data array holds coins, diamonds, pills and wood in that order and
    /// needs at least four entries; e.g. pack 1 reads specialMultiPacks_1.
    /// </summary>
    private void updateValuesAfterBuy(int multiPackId) {
        int[] vals = Data.getIArray("specialMultiPacks_" + multiPackId);
        if(vals != null) {
            GUtils.changeValueFor(GameIds.Ico_Coins, vals[0]);
            GUtils.changeValueFor(GameIds.Ico_Diamonds, vals[1]);
            GUtils.changeValueFor(GameIds.Ico_Pills, vals[2]);
            GUtils.changeValueFor(GameIds.Ico_Wood, vals[3]);
        }
    }

    /// <summary>
    /// Counters belong to the scene being left, so they are dropped before the change; leaderboards
    /// are updated only when an internet connection is flagged.
    /// </summary>
    protected override void onSceneWillChange(int newSceneId) {
        clearAddedCounters();
        if(!TORVOROConst.isInternetConnection) return;
        LeaderboardsUtils.update();
    }

    public void attachWorld(SceneType scene) {        
        // Loads the scene by its build index alongside the scenes already open, without unloading
        // them.
        SceneManager.LoadSceneAsync((int)scene,LoadSceneMode.Additive);
    }

    public override void refreshCounters() {
        updateAddedCounters();
    }

    /// <summary>
    /// True from a showGameAds call until GameAds invokes delegateEndAds.
    /// </summary>
    private bool adsIsLoading = false;

    /// <summary>
    /// In boss mode the callback runs only after the player answers Yes in the leave dialog;
    /// outside boss mode it runs at once.
    /// </summary>
    public void checkIfItIsBossMode(OnEndParticleSystemDelegate normalMapOrUserClickedSkipDel) {
        if(BossCageController.isBossMode()) {
            DialogUtils.showDialogYesNo(TORVOROLoc.Get("dialog_boss_mode_leave_game"), TORVOROLoc.Get("global_warning"), delegate(int dialogId, TORVORODialogButtonType dialog) {
                if(dialog == TORVORODialogButtonType.Yes) {
                    normalMapOrUserClickedSkipDel();
                }
            });
        } else {
            normalMapOrUserClickedSkipDel();
        }
    }

    private static DelegateOnDialogClicked ov;
    public void showGameAds(AdsDelegateEndAds afterAdsDelegate) {
        // While an ad is pending, further calls return at once and their delegate is never called.
        if(adsIsLoading)
            return;
        adsIsLoading = true;

        // The end-of-ad callback clears the flag before running the caller's delegate, which may
        // be null.
        GameAds.get().delegateEndAds = delegate() {
            adsIsLoading = false;
            if( afterAdsDelegate != null ) {
                afterAdsDelegate();
            }
        };
        GameAds.get().openNormalAds();
    }

    public override void showRateAppDialog(AdsDelegateEndAds closeDialogDelegate) {
        DialogUtils.showRateAppDialog(closeDialogDelegate);
    }

    public override void showNoInternetDialog() {
        DialogUtils.showNoInternetDialog();
    }

    public override void showOKDialog (string message, string title, DelegateOnDialogClicked dialogDel) {
        DialogUtils.showOKDialog(message, title, dialogDel);
    }

    #region implemented abstract members of TORVOROBase

    /// <summary>
    /// Resource paths of the loading panels; the ads panel reuses the IAP prefab.
    /// </summary>
    protected override string createLoadingScreenPanel () {
        return "Prefab/LoadingUI";
    }

    protected override string createLoadingIAPPanel () {
        return "Prefab/LoadingIAP";
    }

    protected override string createLoadingADSPanel () {
        return "Prefab/LoadingIAP";
    }
    #endregion



    /// <summary>
    /// Starts a new game, forces a save, and only then switches to the City scene.
    /// </summary>
    public void startNewGame(World worldID, int worldPart, MapWorldType mapWorldType, int diggerID) {
        TORVORO.i("WORLD: " + worldID + " MISS: " + worldPart + " DIGGER: " + diggerID);
        PlayerController.get().newGame(worldID, worldPart, mapWorldType, diggerID);
        PlayerController.get().save(true);
        onLoadScene ((int)SceneType.City, true);
    }

    /// <summary>
    /// saveGame, forceSaveGame and loadGame do nothing until a PlayerController exists;
    /// forceSaveGame passes true to save, as startNewGame does.
    /// </summary>
    public override void saveGame() {
        if(PlayerController.get() == null)
            return;
        PlayerController.get().save();
    }

    public void forceSaveGame() {
        if(PlayerController.get() == null)
            return;
        PlayerController.get().save(true);
    }

    public override void loadGame() {
        if(PlayerController.get() == null)
            return;
        PlayerController.get().load();
    }

    /// <summary>
    /// Uses PlayerController.world() without a null check, so the player and its world must already
    /// exist.
    /// </summary>
    public void loadOurGame() {
        reloadDataForNewWorld(PlayerController.world().world);
        onLoadScene ((int)SceneType.City, true);
    }


    #region Static Methods

    public static TORVOROData Data {
        get {
            return TORVORO.data();
        }
    }

    /// <summary>
    /// Action stats are indexed relative to GameIds.ActionMine, so ActionMine maps to 0; ids
    /// outside the 50 slots are ignored by ConfigWithStats.
    /// </summary>
    public static void updateBoughtActionsStatsFor(GameIds actionId) {
        GC.game().updateBoughtActionFor(actionId - GameIds.ActionMine);
    }

    public static void updateUsedActionsStatsFor(GameIds actionId) {
        GC.game().updateUsedActionFor(actionId - GameIds.ActionMine);
    }

    /// <summary>
    /// Counts the mineral for the world the player is in now.
    /// </summary>
    public static void updateStatsFor(MineralType min) {
        GC.game().updateMineralFor(min, PlayerController.world().world);
    }

    /// <summary>
    /// Returns 0 when there is no config, whereas getMineralFor returns -1 for an invalid mineral
    /// or world.
    /// </summary>
    public static long getStatsFor(MineralType min, int world) {
        if(GC.game() == null)
            return 0;
        return GC.game().getMineralFor(min, world);
    }
    #endregion


    /// <summary>
    /// Casts the base singleton, so the cast throws if the instance is not a GC.
    /// </summary>
    public static new GC get() {
        return (GC)TORVORO._instance;
    }

    /// <summary>
    /// gameConfig is held as the base config type and cast here to GameConfig.
    /// </summary>
    public static GameConfig game() {
        return (GameConfig)GC.get().gameConfig;
    }

    /// <summary>
    /// An explicit id returns that digger. The default -1 returns the active digger, or the first
    /// entry of diggersData when none is active.
    /// </summary>
    public static PlayerDiggerSettings digger(int digId = -1) {
        if(digId != -1)
            return GC.game().getDigger(digId);

        PlayerDiggerSettings diggerActual = GC.game().getActiveDigger();
        if(diggerActual == null)
            return GC.game().diggersData[0];
        return diggerActual;
    }

    /// <summary>
    /// The city digger id lives in PlayerPrefs under cityDigger and defaults to 0; setCityDigger
    /// writes it and flushes it at once.
    /// </summary>
    public static PlayerDiggerSettings cityDigger() {
        return GC.digger(PlayerPrefs.GetInt("cityDigger", 0));
    }

    public static void setCityDigger(int newDiggerID) {
        PlayerPrefs.SetInt("cityDigger", newDiggerID);
        PlayerPrefs.Save();
    }

    public static DiggerData diggerData(int digId) {
        return GameData.getDiggerFor(digId);
    }


    #region From TORVORO

    /// <summary>
    /// Refreshes the active panel when the game returns from the background. In scene 1 it restores
    /// normal time and returns true; in any other scene it returns false.
    /// </summary>
    protected override bool onGameIsActive(int sceneId) {
        TORVOROFilesUtils.attachToLog("I: Going from background", true);

        TORVOROGuiPanelInterface activePanel = TORVORO.getActivePanel();
        if(activePanel != null)
            activePanel.onShowUpdate();
        if(sceneId == 1) {
            Time.timeScale = 1;
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Scene 1 keeps running at normal speed. Scene 2 freezes time, and only when the game UI is
    /// open and the tutorial allows camera movement does it pause and open the pause dialog,
    /// resuming when that dialog closes.
    /// </summary>
    protected override void onGameIsInactive(int sceneID) {
        TORVOROFilesUtils.attachToLog("I: Going to the background", true);
        if(sceneID == 1) {
            Time.timeScale = 1;
        } else if(sceneID == 2) {
            Time.timeScale = 0;

            if( UIController.getUI() == null || !UIController.getUI().isGameUIOpened())
                return;
            if(!TutorialController.get().allowMoveCamera)
                return;
            UIController.getUI().pauseGame();
            UIController.getUI().openPause().setDelegate(delegate(int dialogId, TORVORODialogButtonType dialog) {
                UIController.getUI().resumeGame();
            });
        }
    }

    #endregion

    #region Online save

    protected override void onSaveOnlineSave() {
        saveOnlineGameState();
    }

    protected override byte[] getNewOnlineSaveArray() {
        return getOnlineSave();
    }

    /// <summary>
    /// Builds one array: the config file padded with zeros to exactly 40000 bytes, then the player
    /// save file when one exists. E.g. a 12000-byte config and a 5000-byte save give 45000 bytes,
    /// with the save starting at offset 40000. A config over 40000 bytes makes BlockCopy throw,
    /// which, like any read error, is logged and returns null.
    /// </summary>
    protected override byte[] getOnlineSave() {
        try {
            byte[] configSaveInBytes = File.ReadAllBytes(TORVOROConst.gameSavePath + "gameConfigSave.save");
            byte[] arrayWithConfigSaveExactSize = new byte[40000];
            for(int i = 0; i < 40000; i++) {
                arrayWithConfigSaveExactSize[i] = 0;
            }
            Buffer.BlockCopy(configSaveInBytes, 0, arrayWithConfigSaveExactSize, 0, configSaveInBytes.Length);

            if(TORVOROFilesUtils.ExistSave("gameSave", "saves/")) {
                byte[] saveInBytes = File.ReadAllBytes(TORVOROConst.gameSavePath + "saves/gameSave.save");
                byte[] jsonSaveInBytes = new byte[arrayWithConfigSaveExactSize.Length + saveInBytes.Length];
                Buffer.BlockCopy(arrayWithConfigSaveExactSize, 0, jsonSaveInBytes, 0, arrayWithConfigSaveExactSize.Length);
                Buffer.BlockCopy(saveInBytes, 0, jsonSaveInBytes, arrayWithConfigSaveExactSize.Length, saveInBytes.Length);
                return jsonSaveInBytes;
            } else {
                byte[] jsonSaveInBytes = new byte[arrayWithConfigSaveExactSize.Length];
                Buffer.BlockCopy(arrayWithConfigSaveExactSize, 0, jsonSaveInBytes, 0, arrayWithConfigSaveExactSize.Length);
                return jsonSaveInBytes;
            }
        } catch(System.Exception ex) {
            Debug.LogException(ex);
            TORVORO.e("Error while getOnlineSave");
        }
        return null;
    }

    // return true if there is no need to open another game save
    protected override bool setOnlineSave(byte[] jsonSave) {
        if(jsonSave == null || jsonSave.Length < 1) {
            TORVORO.e("setOnlineSave - jsonSave is empty");
            return false;
        }
        try {
            GameConfig offlineSavedBeforeConfig = (GameConfig)gameConfig;
            // Splits the array at the same 40000-byte boundary that getOnlineSave uses; an input
            // shorter than that throws, and the catch returns false.
            byte[] bytesWithConfig = new byte[40000];
            Buffer.BlockCopy(jsonSave, 0, bytesWithConfig, 0, bytesWithConfig.Length);
            int gameSaveBytesCount = jsonSave.Length - (bytesWithConfig.Length);
            byte[] bytesWithGameSave = new byte[gameSaveBytesCount];
            Buffer.BlockCopy(jsonSave, bytesWithConfig.Length, bytesWithGameSave, 0, bytesWithGameSave.Length);

            // The online config overwrites the file and is loaded, while the reference taken above
            // still holds the config that was in memory before.
            File.WriteAllBytes(TORVOROConst.gameSavePath + "gameConfigSave.save", bytesWithConfig);
            get().loadConfig();

            // A lower online saveSync means the online copy is older. The previous config is then
            // restored and saved again, and the online player save part is not written.
            if(gameConfig.saveSync < offlineSavedBeforeConfig.saveSync) {
                TORVORO.i("You have a newest save: " + offlineSavedBeforeConfig.saveSync + " Online: " + gameConfig.saveSync);
                gameConfig = offlineSavedBeforeConfig;
                get().saveConfig();
                TORVORO.i("setOnlineSave - Loading config v" + TORVORO.conf().saveSync);
                return false;
            } else {
                // Creates the saves folder when no save exists yet, then writes the player save
                // part; a config-only array yields an empty part and so an empty file.
                if(!TORVOROFilesUtils.ExistSave("gameSave", "saves/")) {
                    TORVOROFilesUtils.createFolder(TORVOROConst.gameSavePath + "saves");
                }

                File.WriteAllBytes(TORVOROConst.gameSavePath + "saves/gameSave.save", bytesWithGameSave);
                TORVORO.i("Set online save successfully");
            }
        } catch(System.Exception ex) {
            Debug.LogException(ex);
            TORVORO.e("Error while setOnlineSave");
            return false;
        }
        get().loadConfig();
        get().loadGame();
        TORVORO.i("setOnlineSave (true) - Loading config v" + TORVORO.conf().saveSync);
        return true;
    }

    #endregion

    #region Gifts

    /// <summary>
    /// Asks the attached RapidGiftsScript, if there is one, for gifts. The callback reads the
    /// response object, credits each non-zero amount of coins, wood and diamonds, and collects each
    /// one for the reward screen.
    /// </summary>
    public override void checkGifts() {
        TORVORO.i("Checking if user received gift...");
        RapidGiftsScript gifts = GetComponent<RapidGiftsScript>();
        if(gifts == null)
            return;

        gifts.checkGifts(delegate(NiceJson.JsonObject jsonObj, string response) {
            try {
                jsonObj = (NiceJson.JsonObject)jsonObj["response"];
                System.Collections.ArrayList giftedItems = new System.Collections.ArrayList();
                // Check if user received coins and save it
                int coins = fromJsonToInt("coins", jsonObj);
                if(coins != 0) {
                    giftedItems.Add(GlobalRewardItems.create(coins, GlobalSprites.factory().getMoney()));
                    GUtils.changeValueFor(GameIds.Ico_Coins, coins);
                }

                // Check if user received woods and save it
                int woods = fromJsonToInt("woods", jsonObj);
                if(woods != 0) {
                    giftedItems.Add(GlobalRewardItems.create(woods, GlobalSprites.factory().getWood()));
                    GUtils.changeValueFor(GameIds.Ico_Wood, woods);
                }

                // Check if user received diamonds and save it
                int diamonds = fromJsonToInt("diamonds", jsonObj);
                if(diamonds != 0) {
                    giftedItems.Add(GlobalRewardItems.create(diamonds, GlobalSprites.factory().getDiamond()));
                    GUtils.changeValueFor(GameIds.Ico_Diamonds, diamonds);
                }

                // Only a true value is applied, so a gift can turn ads on but never off.
                bool ads = fromJsonToBool("ads", jsonObj);
                if(ads) {
                    GC.game().areAdsAvailable = ads;
                }


                // Written on every successful check, overwriting the value stored before.
                int exportSaves = fromJsonToInt("exportSaves", jsonObj);
                PlayerPrefs.SetInt("showExportImportSaves", exportSaves);
                saveConfig();

                // We are showing user a greeting msg if he receives something
                if(giftedItems.Count > 0) {
                    // The reward screen appears only when at least one item was credited.
                    GlobalRewardAchieveGUI.create().onShowWithItems(giftedItems);
                }
            } catch(System.Exception ex) {
                // Any error while reading or crediting is reported, and whatever was credited
                // before it stays.
                TORVORO.exc(ex);
            }
        });
    }
    #endregion


    /// <summary>
    /// Recreates the list if it is null, so counters can be added at any time.
    /// </summary>
    public void addCounter(TORVOROCounterScript counter) {
        if(counters == null)
            counters = new List<TORVOROCounterScript>();
        counters.Add(counter);
    }

    private void updateAddedCounters() {
        if(counters == null)
            return;
        for(int i = 0; i < counters.Count; i++) {
            counters[i].updateValue();
        }
    }

    private void clearAddedCounters() {
        if(counters == null)
            return;
        counters.Clear();
        counters = new List<TORVOROCounterScript>();
    }



    #region Save and load config
    /// <summary>
    /// Runs under the shared file lock. It creates a config if none exists, stores the current
    /// daily task state in it, and calls incSync before writing; setOnlineSave compares saveSync
    /// values to pick the newer config. Errors are logged, not thrown.
    /// </summary>
    public override void saveConfig() {
        try {
            lock(TORVORO.instance().fileLockThis) {
                if(gameConfig == null)
                    gameConfig = new GameConfig();
                ((GameConfig)gameConfig).dailyTask = DailyTaskUtils.saveDailyTask();
                gameConfig.incSync();
                TORVOROFilesUtils.Save<GameConfig>((GameConfig)gameConfig, "gameConfigSave", TORVOROUtils.emptyString);
            }
        } catch(System.Exception ex) {
            TORVORO.e("Error while saving config");
            Debug.LogException(ex);
        }
    }

    // return true if this is first load
    public override bool loadConfig() {
        // Reads the config under the file lock. When nothing loads, a new config carrying the
        // device id is created and written at once, and the call reports a first load.
        bool firstLoad = false;
        try {
            lock(TORVORO.instance().fileLockThis) {
                gameConfig = TORVOROFilesUtils.Load<GameConfig>("gameConfigSave");
                if(gameConfig == null) {
                    firstLoad = true;
                    gameConfig = new GameConfig();
                    gameConfig.userID = SystemInfo.deviceUniqueIdentifier;
                    TORVOROFilesUtils.Save<GameConfig>((GameConfig)gameConfig, "gameConfigSave", TORVOROUtils.emptyString);
                }
            }

            if(gameConfig != null) {
                // Stored versions below startVersionOfData are raised to it; for the data version
                // the downloaded data folder, where there is one, is also deleted.
                if(gameConfig.apiSaveVersion < startVersionOfData) {
                    gameConfig.apiSaveVersion = (short)startVersionOfData;
                    if(Directory.Exists(TORVOROConst.gameSavePath+"data"))
                        Directory.Delete(TORVOROConst.gameSavePath+"data", true);
                }
                if(gameConfig.apiTranslationVersion < startVersionOfData) {
                    gameConfig.apiTranslationVersion = (short)startVersionOfData;
                }
            }
        } catch(System.Exception ex) {
            TORVORO.e("Error while loading config");
            Debug.LogException(ex);
        }

        return firstLoad;
    }

    /// <summary>
    /// Each status downloads its own files and then raises the matching version. The data files
    /// raise apiSaveVersion, and the localization file raises apiTranslationVersion after the
    /// translations are reloaded. The status data&amp;localization does both, and any other status
    /// does nothing.
    /// </summary>
    protected override void downloadFilesFor(string statusFromAPI) {
        if(statusFromAPI == "data&localization") { // update everything
            updateStatus("Downloading new data...");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" + TORVORO.instance().gameName + "/Digger2 - Diggers.txt", "Digger2 - Diggers");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" +  TORVORO.instance().gameName + "/Digger2 - World0.txt", "Digger2 - World0");
            gameConfig.apiSaveVersion++;

            updateStatus("Downloading new translations...");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" +  TORVORO.instance().gameName + "/Localization - Localization.txt", "Localization - Localization");
            // The translations are applied after the download and before the version is raised.
            checkAndLoadTranslationsFromLocal();
            TORVOROLocalization.loadLocalization();
            gameConfig.apiTranslationVersion += 1;
        } else if(statusFromAPI == "data") {
            updateStatus("Downloading new data...");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" + TORVORO.instance().gameName + "/Digger2 - Diggers.txt", "Digger2 - Diggers");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" +  TORVORO.instance().gameName + "/Digger2 - World0.txt", "Digger2 - World0");
            gameConfig.apiSaveVersion++;
        } else if(statusFromAPI == "localization") { // update translations
            updateStatus("Downloading new translations...");
            downloadFileFromUrl("https://api.gamedata.example/GAME_DATA/data/" +  TORVORO.instance().gameName + "/Localization - Localization.txt", "Localization - Localization");
            checkAndLoadTranslationsFromLocal();
            TORVOROLocalization.loadLocalization();
            gameConfig.apiTranslationVersion += 1;
        }
    }
    #endregion
}
