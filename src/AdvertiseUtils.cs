/*
 * Rate-limits two kinds of ads with counters kept in PlayerPrefs as "period|count" strings.
 * Save-life ads use key resquLife and are capped at 3 per hour of the day; reward ads use
 * rewardsDaily and are capped at 5 per day of the month. Each can* check resets and saves the
 * counter when the stored period differs from now, and each increment* call bumps it, starting a
 * new period at 1.
 */
using System;
using UnityEngine;

public class AdvertiseUtils {

	public AdvertiseUtils () {
	}

	private static int rightNowHour() {
		return DateTime.Now.Hour;
	}

	private static bool isTheSameHour(int toCheck) {
		if (rightNowHour() == toCheck) {
			return true;
		}
		return false;
	}

	public static bool canShowSaveLifeAds () {
		// Non-release builds skip the limit entirely.
		if (!TORVOROConst.isRelease) {
			return true;
		}
		// The hour is stored first and the count second; the default "0|0" makes a first run start
		// at count 0.
		string[] saveSplited = PlayerPrefs.GetString ("resquLife", "0|0").Split ('|');
		int deadPerHour = int.Parse (saveSplited [1]);
		int savedHour = int.Parse (saveSplited [0]);

		// Only the hour of day (0 to 23) is stored and compared, not the date.
		if (!isTheSameHour (savedHour)) {
			savedHour = rightNowHour ();
			deadPerHour = 0;
			PlayerPrefs.SetString ("resquLife", TORVOROUtils.emptyString + savedHour + "|" + deadPerHour);  
			PlayerPrefs.Save ();
			return true;
		}
		if (deadPerHour >= 3) {
			return false;
		}
		return true;
	}

	public static void incrementSaveLifeAds () {
		string[] saveSplited = PlayerPrefs.GetString ("resquLife", "0|0").Split ('|');
		int deadPerHour = int.Parse (saveSplited [1]);
		int savedHour = int.Parse (saveSplited [0]);

		if (!isTheSameHour (savedHour)) {
			savedHour = rightNowHour ();
			deadPerHour = 1;
		} else {
			deadPerHour ++;
		}

		PlayerPrefs.SetString ("resquLife", TORVOROUtils.emptyString + savedHour + "|" + deadPerHour);  
		PlayerPrefs.Save ();
	}

	private static int todayDay() {
		return DateTime.Now.Day;
	}

	private static bool isToday(int toCheck) {
		if (todayDay() == toCheck) {
			return true;
		}
		return false;
	}

	public static bool canShowRewardsAds () {
		string[] saveSplited = PlayerPrefs.GetString ("rewardsDaily", "0|0").Split ('|');
		// Same layout as resquLife: the day of the month first and the shown count second. Only
		// the day number is stored and compared.
		int showedADDay = int.Parse (saveSplited [1]);
		int savedDay = int.Parse (saveSplited [0]);

		if (!isToday (savedDay)) {
			savedDay = todayDay ();
			showedADDay = 0;
			PlayerPrefs.SetString ("rewardsDaily", TORVOROUtils.emptyString + savedDay + "|" + showedADDay);  
			PlayerPrefs.Save ();
			return true;
		}
		if (showedADDay >= 5) {
			return false;
		}
		return true;
	}

	public static void incrementRewardsAds () {
		string[] saveSplited = PlayerPrefs.GetString ("rewardsDaily", "0|0").Split ('|');
		int showedADDay = int.Parse (saveSplited [1]);
		int savedDay = int.Parse (saveSplited [0]);

		if (!isToday (savedDay)) {
			savedDay = todayDay ();
			showedADDay = 1;
		} else {
			showedADDay ++;
		}

		PlayerPrefs.SetString ("rewardsDaily", TORVOROUtils.emptyString + savedDay + "|" + showedADDay);  
		PlayerPrefs.Save ();
	}
}
