using System;
using System.Text.Json.Serialization;

/// <summary>
/// The saved config's framework part: identity, save counter, data versions, daily reward
/// calendar, free rewards, tutorial and rate-dialog state. Games extend it with their own fields.
/// </summary>
[Serializable]
public class TORVOROSavableGameConfig : IJsonOnSerializing, IJsonOnSerialized, IJsonOnDeserialized
{
	/// <summary>Format version the config was saved with.</summary>
	public short configVersion;
	public string userID;
	/// <summary>Raised by every save; the higher of two copies is the newer one.</summary>
	public long saveSync;
	/// <summary>Versions of the downloaded data and translations.</summary>
	public short apiSaveVersion;
	public short apiTranslationVersion;
	/// <summary>Interstitial ads are shown only while this is set.</summary>
	public bool areAdsAvailable;
	public bool wasTutorialShowed;

	/// <summary>Next day of the reward calendar to claim, and the calendar day it was last claimed on.</summary>
	public int rewardsDay;
	public int lastRewardClaimDay;
	/// <summary>When each free reward was last claimed (ms), 0 when never.</summary>
	public long[] freeRewardClaimTimes;
	public int lastDailyRewardDialogDay;
	public long lastShowRateDialogTime;

	public TORVOROSavableGameConfig() {
		resetValues();
	}

	/// <summary>Sets every value of a new config.</summary>
	protected virtual void resetValues() {
		configVersion = TORVOROConst.configVersion;
		userID = TORVOROUtils.emptyString;
		saveSync = 0;
		apiSaveVersion = 0;
		apiTranslationVersion = 0;
		areAdsAvailable = true;
		wasTutorialShowed = false;
		rewardsDay = 0;
		lastRewardClaimDay = -1;
		freeRewardClaimTimes = new long[10];
		lastDailyRewardDialogDay = -1;
		lastShowRateDialogTime = 0;
	}

	public void incSync() {
		saveSync++;
	}

	#region Save hooks

	/// <summary>Called before the config is written, to hide its values.</summary>
	public virtual void encrypt() {
	}

	/// <summary>Called after the config is written or read, to bring its values back.</summary>
	public virtual void decrypt() {
	}

	/// <summary>Brings a config saved with an older format version up to date.</summary>
	public virtual void updateToNewVersion(short oldVersion, short newVersion) {
	}

	void IJsonOnSerializing.OnSerializing() {
		encrypt();
	}

	void IJsonOnSerialized.OnSerialized() {
		decrypt();
	}

	void IJsonOnDeserialized.OnDeserialized() {
		decrypt();
		if(configVersion < TORVOROConst.configVersion) {
			updateToNewVersion(configVersion, TORVOROConst.configVersion);
			configVersion = TORVOROConst.configVersion;
		}
	}

	#endregion

	#region Daily rewards calendar

	/// <summary>
	/// Days before rewardsDay are claimed; rewardsDay itself is available once per calendar day.
	/// </summary>
	public RewardTypes getRewardsState(int day) {
		if(day < rewardsDay) {
			return RewardTypes.RewardClaimed;
		}
		if(day == rewardsDay && isRewardAvailable()) {
			return RewardTypes.RewardAvailable;
		}
		return RewardTypes.RewardLocked;
	}

	public bool isRewardAvailable() {
		return lastRewardClaimDay != TORVOROUtils.getTodaysDay();
	}

	/// <summary>
	/// Claims today's reward: returns the calendar day claimed, or -1 when it was already claimed
	/// today. After the last of daysInCalendar days the calendar starts again.
	/// </summary>
	public int claimReward(int daysInCalendar) {
		if(!isRewardAvailable()) {
			return -1;
		}
		int claimedDay = rewardsDay;
		lastRewardClaimDay = TORVOROUtils.getTodaysDay();
		rewardsDay = (rewardsDay + 1) % daysInCalendar;
		return claimedDay;
	}

	/// <summary>Seconds until the next reward can be claimed (0 when it can be now).</summary>
	public long getTimeToNextRewardInSec() {
		if(isRewardAvailable()) {
			return 0;
		}
		return (long)(DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds;
	}

	/// <summary>The tutorial claims the first day: the calendar starts again from it.</summary>
	public void clearFirstRewardForTutorial() {
		rewardsDay = 0;
		lastRewardClaimDay = -1;
	}

	/// <summary>True the first time it is asked on a calendar day.</summary>
	public bool canShowDailyRewardDialog() {
		int today = TORVOROUtils.getTodaysDay();
		if(lastDailyRewardDialogDay == today) {
			return false;
		}
		lastDailyRewardDialogDay = today;
		return true;
	}

	#endregion

	#region Free rewards

	/// <summary>
	/// Seconds left until free reward id can be claimed again (0 when it can); 999999999 when it
	/// was never claimed.
	/// </summary>
	public long getFreeRewardTimeToRewardsInSecFor(int id) {
		if(freeRewardClaimTimes[id] == 0) {
			return 999999999L;
		}
		long passedSec = (TORVOROUtils.getTimeInMiliseconds() - freeRewardClaimTimes[id]) / 1000;
		return Math.Max(0, TORVOROConst.freeRewardTimeInSec - passedSec);
	}

	public bool isFreeRewardAvailableFor(int id) {
		long timeLeft = getFreeRewardTimeToRewardsInSecFor(id);
		return timeLeft == 999999999L || timeLeft <= 0;
	}

	/// <summary>Claims free reward id: its wait starts now.</summary>
	public void claimFreeRewardAndSetFor(int id) {
		freeRewardClaimTimes[id] = TORVOROUtils.getTimeInMiliseconds();
	}

	#endregion

	public void updateLastShowRateDialogDate() {
		lastShowRateDialogTime = TORVOROUtils.getTimeInMiliseconds();
	}
}
