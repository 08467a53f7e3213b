using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The game controller: one object kept over every scene, reached through instance(). It starts
/// the game (Awake: onAwake, the config, the translations; Start: the data version check and
/// downloads, gameInit, startGame), loads scenes, hands the game's store purchases, ads, cloud
/// saves and server data to the outside services, and tells the game when the app goes to the
/// background and comes back.
/// </summary>
public abstract class TORVORO : TORVOROBase
{
	protected static TORVORO _instance;
	private static TORVOROData globalData = new TORVOROData();
	private static TORVOROGuiPanelInterface activePanel;

	/// <summary>Name of the game on its server.</summary>
	public string gameName;
	/// <summary>Version of the data bundled with this build.</summary>
	public int startVersionOfData = 0;

	[HideInInspector]
	public object fileLockThis = new object();
	[HideInInspector]
	public TORVOROSavableGameConfig gameConfig;
	/// <summary>Told whether a cloud load succeeded.</summary>
	[HideInInspector]
	public DelegateLoadAction delLoadAction;

	private TORVOROTaskCheckerInterface taskChecker;

	#region Unity

	private void Awake() {
		_instance = this;
		DontDestroyOnLoad(gameObject);
		globalData = new TORVOROData();
		onAwake();
		startLoadingScreen();
		checkInternetConnection();
		loadConfig();
		checkAndLoadTranslationsFromLocal();
		TORVOROLocalization.loadLocalization();
		taskChecker = taskCheckerInterface();
	}

	/// <summary>Runs once every object of the start scene is awake.</summary>
	private void Start() {
		checkDataVersion();
		gameInit();
		startGame();
	}

	private void OnApplicationPause(bool paused) {
		int sceneId = SceneManager.GetActiveScene().buildIndex;
		if(paused) {
			onGameIsInactive(sceneId);
			saveGame();
			saveConfig();
			if(TORVOROConst.isInternetConnection && isPlayerConnected()) {
				onSaveOnlineSave();
			}
		} else {
			checkInternetConnection();
			taskChecker.checkTasks();
			onGameIsActive(sceneId);
		}
	}

	private void OnApplicationQuit() {
		saveGame();
		saveConfig();
	}

	#endregion

	#region Game hooks

	/// <summary>First call of the game, before the config is loaded.</summary>
	public abstract void onAwake();

	/// <summary>Loads the game's data; the config is loaded and the data is up to date.</summary>
	public abstract void gameInit();

	public abstract void startGame();

	public abstract TORVOROTaskCheckerInterface taskCheckerInterface();

	/// <summary>Credits a product the store says is paid (withDialog is false for a restore).</summary>
	protected abstract void onPurchased(string ski, bool withDialog);

	protected abstract void onSceneWillChange(int newSceneId);

	public abstract void refreshCounters();

	public abstract void saveGame();

	public abstract void loadGame();

	public abstract void saveConfig();

	/// <summary>Loads the config; true when there was none yet.</summary>
	public abstract bool loadConfig();

	/// <summary>The app came back from the background while scene sceneId is open.</summary>
	protected abstract bool onGameIsActive(int sceneId);

	protected abstract void onGameIsInactive(int sceneID);

	public abstract void checkGifts();

	/// <summary>
	/// Downloads what the server has newer: "data&localization", "data" or "localization".
	/// </summary>
	protected abstract void downloadFilesFor(string statusFromAPI);

	#endregion

	#region Dialogs

	public abstract void showRateAppDialog(AdsDelegateEndAds closeDialogDelegate);

	public abstract void showNoInternetDialog();

	public abstract void showOKDialog(string message, string title, DelegateOnDialogClicked dialogDel);

	public void showOKDialog(string message, string title) {
		showOKDialog(message, title, null);
	}

	#endregion

	#region Scenes

	/// <summary>Loads the scene with build index sceneId, behind the loading screen when asked.</summary>
	public void onLoadScene(int sceneId, bool showLoadingScreen) {
		onSceneWillChange(sceneId);
		if(showLoadingScreen) {
			startLoadingScreen();
		}
		if(TORVOROAds.get() != null) {
			TORVOROAds.get().countGameSession();
		}
		SceneManager.LoadScene(sceneId);
		StartCoroutine(onSceneLoaded(sceneId));
	}

	/// <summary>Once the new scene has run its first frame: its music, and the loading screen off.</summary>
	private IEnumerator onSceneLoaded(int sceneId) {
		yield return null;
		yield return null;
		stopLoadingScreen();
		if(RGSFactorySound.instance != null) {
			RGSFactorySound.instance.playMusic(sceneId);
		}
	}

	#endregion

	#region Data from the server

	/// <summary>
	/// Asks the server for the newest data and translation versions
	/// (data/&lt;gameName&gt;/version.json: {"data": n, "localization": n}) and downloads what is
	/// newer than the versions in the config.
	/// </summary>
	private void checkDataVersion() {
		if(!TORVOROConst.isInternetConnection) {
			return;
		}
		updateStatus("Checking for new data...");
		byte[] answer = GameServer.download(TORVOROConst.serverUrl + "data/" + gameName + "/version.json");
		if(answer == null) {
			return;
		}
		NiceJson.JsonObject versions = (NiceJson.JsonObject)NiceJson.JsonNode.ParseJsonString(Encoding.UTF8.GetString(answer));
		bool newData = fromJsonToInt("data", versions) > gameConfig.apiSaveVersion;
		bool newTranslations = fromJsonToInt("localization", versions) > gameConfig.apiTranslationVersion;
		if(newData && newTranslations) {
			downloadFilesFor("data&localization");
		} else if(newData) {
			downloadFilesFor("data");
		} else if(newTranslations) {
			downloadFilesFor("localization");
		} else {
			return;
		}
		saveConfig();
	}

	/// <summary>Downloads url into the data folder as fileName; returns when it is written.</summary>
	protected void downloadFileFromUrl(string url, string fileName) {
		byte[] file = GameServer.download(url);
		if(file == null) {
			TORVORO.w("Download failed: " + url);
			return;
		}
		TORVOROFilesUtils.SaveFastBinary(file, fileName, "data/");
	}

	/// <summary>
	/// Gives TORVOROLocalization the downloaded translations, or the bundled ones when there are
	/// none or they cannot be decrypted.
	/// </summary>
	protected void checkAndLoadTranslationsFromLocal() {
		TORVOROLocalization.localizationText = CSVDataLoader.checkAndLoadFileFromLocal("Localization - Localization", TORVOROGameServices.encryptVector);
	}

	/// <summary>The int under key, 0 when it is missing.</summary>
	protected int fromJsonToInt(string key, NiceJson.JsonObject obj) {
		if(!obj.ContainsKey(key)) {
			return 0;
		}
		return (int)obj[key];
	}

	/// <summary>The bool under key, false when it is missing.</summary>
	protected bool fromJsonToBool(string key, NiceJson.JsonObject obj) {
		if(!obj.ContainsKey(key)) {
			return false;
		}
		return (bool)obj[key];
	}

	#endregion

	#region Purchases

	/// <summary>
	/// Buys a product from the store; only a paid purchase is credited (onPurchased). onFinish
	/// is told whether it was paid.
	/// </summary>
	public void onPurchaseItem(string sku, DelegateOnFinishBuying onFinish) {
		startLoadingIAP();
		bool paid = Store.purchase(sku);
		stopLoadingIAP();
		if(paid) {
			onPurchased(sku, true);
			refreshCounters();
		}
		if(onFinish != null) {
			onFinish(paid);
		}
	}

	/// <summary>The store's price text, empty while the store has none.</summary>
	public string getProductPriceFor(string sku) {
		string price = Store.priceOf(sku);
		return price != null ? price : TORVOROUtils.emptyString;
	}

	/// <summary>Credits again the products the store says the player owns.</summary>
	public void restorePurchase() {
		startLoadingIAP();
		string[] owned = Store.restore();
		stopLoadingIAP();
		for(int i = 0; i < owned.Length; i++) {
			onPurchased(owned[i], false);
		}
		refreshCounters();
	}

	#endregion

	#region Game services

	public bool isPlayerConnected() {
		return PlayServices.isSignedIn();
	}

	public string getUsername() {
		return PlayServices.playerName();
	}

	public void showLeaderboards() {
		foreach(KeyValuePair<string, long> score in PlayServices.leaderboards()) {
			TORVORO.i("Leaderboard " + score.Key + ": " + score.Value);
		}
	}

	/// <summary>The game uploads its save (onSaveOnlineSave calls saveOnlineGameState).</summary>
	protected abstract void onSaveOnlineSave();

	/// <summary>The bytes of the game's save for the cloud.</summary>
	protected abstract byte[] getNewOnlineSaveArray();

	protected abstract byte[] getOnlineSave();

	/// <summary>Takes a save from the cloud; false when it was not used.</summary>
	protected abstract bool setOnlineSave(byte[] jsonSave);

	/// <summary>Uploads the game's save to the cloud.</summary>
	protected void saveOnlineGameState() {
		byte[] save = getNewOnlineSaveArray();
		if(save == null) {
			return;
		}
		TORVORO.i("Cloud save stored: " + PlayServices.saveGame(save));
	}

	/// <summary>
	/// Downloads the cloud save and gives it to the game; delLoadAction is told whether it was
	/// taken.
	/// </summary>
	public void loadOnlineGameState() {
		bool success = false;
		if(TORVOROConst.isInternetConnection && isPlayerConnected()) {
			byte[] save = PlayServices.loadGame();
			success = save != null && setOnlineSave(save);
		}
		if(delLoadAction != null) {
			delLoadAction(success);
		}
	}

	#endregion

	#region Static access

	public static TORVORO instance() {
		return _instance;
	}

	public static TORVORO get() {
		return _instance;
	}

	public static TORVOROData data() {
		return globalData;
	}

	public static TORVOROSavableGameConfig conf() {
		return _instance.gameConfig;
	}

	/// <summary>The panel shown last (null after clearUI).</summary>
	public static TORVOROGuiPanelInterface getActivePanel() {
		return activePanel;
	}

	/// <summary>Panels tell the controller when they are shown.</summary>
	public static void setActivePanel(TORVOROGuiPanelInterface panel) {
		activePanel = panel;
	}

	/// <summary>Forgets the panels shown so far.</summary>
	public static void clearUI() {
		activePanel = null;
	}

	public static void checkInternetConnection() {
		TORVOROConst.isInternetConnection = Application.internetReachability != NetworkReachability.NotReachable;
	}

	#endregion

	#region Log

	public static void d(string text) {
		Debug.Log("D: " + text);
	}

	public static void i(string text) {
		Debug.Log("I: " + text);
	}

	public static void w(string text) {
		Debug.LogWarning(text);
	}

	public static void e(string text) {
		Debug.LogError(text);
	}

	public static void exc(Exception ex) {
		Debug.LogException(ex);
	}

	public static void exc(Exception ex, string text) {
		e(text);
		Debug.LogException(ex);
	}

	#endregion
}
