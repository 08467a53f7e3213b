/*
 * Routes in-game popups, found-item animations and navigation messages to the in-game animation
 * controller. Each request is dropped while the game UI is not open, so callers need no UI checks
 * of their own.
 */
using UnityEngine;

public class ConsoleUtils {

	/// <summary>
	/// Returns false when no UI controller exists yet, as well as when the game screen is closed.
	/// </summary>
	private static bool isGameUIOpen () {
		if (UIController.getUI () == null || !UIController.getUI ().isGameUIOpened ()) {
			return false;
		}
		return true;
	}

	public static void onPlayTreasureFoundAnim(MineralType foundTreasureID) {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		UIController.getUI ().getInGameAnimatioController().playTreasureAnim (foundTreasureID);
	}

	public static void onPlaySpecialFoundAnim(long foundTreasureID) {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		UIController.getUI ().getInGameAnimatioController().playGemsAnim ((GameIds)foundTreasureID);
	}

	public static void onPlayMineralFoundAnim(long foundMineralID) {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		UIController.getUI ().getInGameAnimatioController().playMineralAnim (foundMineralID);
	}

	public static void onPlayText(string text, Color color) {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		UIController.getUI ().getInGameAnimatioController().playTextAnim (text, color);
	}

	/// <summary>
	/// Unlike the other calls, this one skips the open check, so a UI controller must exist when it
	/// is called.
	/// </summary>
	public static void clearAll() {
		UIController.getUI ().getInGameAnimatioController().clearAll();
	}

	public static void onPlayTextWithIcon(Sprite iconToShow, string text, Color color) {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		UIController.getUI ().getInGameAnimatioController().playTextAnim (text, color);
	}

	public static void onForcePlayText(string text, Color color) {
		if (!isGameUIOpen()) {
			return;
		}
		// The text animation is started while the time scale is 1, and the earlier scale is put
		// back right after, so a paused or slowed game keeps its speed.
		float curTime = Time.timeScale;
		Time.timeScale = 1f;
		UIController.getUI ().getInGameAnimatioController().playTextAnim (text, color);
		Time.timeScale = curTime;
	}

	/// <summary>
	/// Each navigation result pairs a sound with localized text: green for arrival and red when
	/// nothing is found. The searching message is blue and plays no sound.
	/// </summary>
	public static void onPlayNavigationArrived() {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		FactorySound.factory ().playArrivedToDestination ();
		UIController.getUI ().getInGameAnimatioController().playTextAnim (TORVOROLoc.Get("console_arrived_to_destination"), Color.green);
	}

	public static void onPlayNavigationCantFind() {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		FactorySound.factory ().playCantFindItem ();
		UIController.getUI ().getInGameAnimatioController().playTextAnim (TORVOROLoc.Get("console_cant_find_item"), Color.red);
	}

	public static void onPlayNavigationSearching() {
		if (!ConsoleUtils.isGameUIOpen ()) {
			return;
		}
		
		UIController.getUI ().getInGameAnimatioController().playTextAnim (TORVOROLoc.Get("console_searching"), Color.blue);
	}
}
