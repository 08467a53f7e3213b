using UnityEngine;

/// <summary>
/// Ads: interstitial ("normal") and rewarded ads through the ads network. The game decides in
/// onPreOpenAds whether an ad is skipped. Whatever happens (shown, skipped, not ready), the
/// matching end delegate is called once, so callers waiting for the ad always go on.
/// </summary>
public abstract class TORVOROAds : MonoBehaviour
{
	protected static TORVOROAds _ads;

	public AdsDelegateEndAds delegateEndAds;
	public AdsDelegateEndRewardAds delegateEndRewardAds;

	/// <summary>Game sessions (scene loads) since the last ad shown, kept between launches.</summary>
	protected int gameSessions = 0;
	private long lastShowTimeInMs = 0;
	private bool isRewardAdOpen = false;
	private bool wasRewardAdWatched = false;

	#region Unity

	private void Awake() {
		_ads = this;
		// The counts go on from the last launch: the city asks for its ad when the app starts.
		gameSessions = PlayerPrefs.GetInt("adsGameSessions", 0);
		lastShowTimeInMs = long.Parse(PlayerPrefs.GetString("adsLastShowTime", TORVOROUtils.emptyString + TORVOROUtils.getTimeInMiliseconds()));
		storeCounts();
		onAwake();
	}

	#endregion

	#region Game hooks

	protected virtual void onAwake() {
	}

	/// <summary>True skips the ad.</summary>
	protected virtual bool onPreOpenAds(bool isForceShow, bool isReward) {
		return false;
	}

	protected virtual void onCloseAds() {
	}

	#endregion

	#region Open

	public bool isNormalAdsAvailable() {
		return AdsService.isReady(false);
	}

	public bool isRewardAdsAvailable() {
		return AdsService.isReady(true);
	}

	/// <summary>An interstitial, unless the game skips it (sessions, time) or ads are off.</summary>
	public void openNormalAds() {
		openAds(false, false);
	}

	/// <summary>An interstitial past the session and time limits.</summary>
	public void forceOpenNormalAds() {
		openAds(true, false);
	}

	public void openRewardAds() {
		openAds(true, true);
	}

	private void openAds(bool isForceShow, bool isReward) {
		isRewardAdOpen = isReward;
		wasRewardAdWatched = false;
		bool adsOff = !isReward && TORVORO.conf() != null && !TORVORO.conf().areAdsAvailable;
		if(adsOff || onPreOpenAds(isForceShow, isReward)) {
			callDelegates();
			return;
		}
		if(AdsService.isReady(isReward)) {
			wasRewardAdWatched = AdsService.show(isReward);
			gameSessions = 0;
			lastShowTimeInMs = TORVOROUtils.getTimeInMiliseconds();
			storeCounts();
		}
		closeAdsAndCallDelegates();
	}

	/// <summary>The ad has closed.</summary>
	protected void closeAdsAndCallDelegates() {
		onCloseAds();
		callDelegates();
	}

	/// <summary>Calls the end delegate of the ad (each one once) and forgets it.</summary>
	private void callDelegates() {
		if(isRewardAdOpen) {
			AdsDelegateEndRewardAds endReward = delegateEndRewardAds;
			delegateEndRewardAds = null;
			if(endReward != null) {
				endReward(wasRewardAdWatched);
			}
		} else {
			AdsDelegateEndAds end = delegateEndAds;
			delegateEndAds = null;
			if(end != null) {
				end();
			}
		}
	}

	#endregion

	public long getTimeInMsSinceLastShow() {
		return TORVOROUtils.getTimeInMiliseconds() - lastShowTimeInMs;
	}

	/// <summary>A scene was loaded: one more game session.</summary>
	public void countGameSession() {
		gameSessions++;
		storeCounts();
	}

	private void storeCounts() {
		PlayerPrefs.SetInt("adsGameSessions", gameSessions);
		PlayerPrefs.SetString("adsLastShowTime", TORVOROUtils.emptyString + lastShowTimeInMs);
	}

	public static TORVOROAds get() {
		return _ads;
	}
}
