using UnityEngine;

/// <summary>
/// Framework-wide settings and flags.
/// </summary>
public static class TORVOROConst
{
	/// <summary>Refreshed by TORVORO.checkInternetConnection.</summary>
	public static bool isInternetConnection = false;

	/// <summary>A release build keeps the players' limits (ads per hour...).</summary>
	public static bool isRelease = true;

	/// <summary>Shortest time between two interstitial ads; the game's data may change it.</summary>
	public static long timeBetweenAdsInMs = 60000;

	/// <summary>Scene loads (game sessions) needed between two interstitial ads.</summary>
	public static int gameSessionToNextAds = 2;

	/// <summary>Wait after a claimed free reward before it can be claimed again.</summary>
	public static long freeRewardTimeInSec = 24 * 60 * 60;

	/// <summary>Format version of the saved config; older saves are updated on load.</summary>
	public static short configVersion = 4;

	/// <summary>The game's server: data versions and downloads, gifts, feedback.</summary>
	public static string serverUrl = "https://api.gamedata.example/GAME_DATA/";

	/// <summary>Folder of the save files, ending with "/".</summary>
	public static string gameSavePath {
		get { return Application.persistentDataPath + "/"; }
	}
}
