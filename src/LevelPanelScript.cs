/*
 * Shows a digger's level, upgrade progress, name, star count and portrait for diggID. Each UI
 * reference is optional and skipped when it is unassigned, and the digger ID is kept for the
 * tooltip handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelPanelScript : MonoBehaviour {
	public UI2DSprite diggerIco;
	public UILabel lDiggerName;
	public IcoValueScript levelIco;
	public IcoValueScript updatesIco;
	public UIGrid startGrid;
	int showingDiggerID;

	public void showLevel(int diggID) {
		showingDiggerID = diggID;
		PlayerDiggerSettings digger = GC.digger(diggID);
		int currLevel = digger.getCurrentLevel();

		if (levelIco != null) {
			// The stored level is zero-based, so level 0 shows as "1".
			levelIco.initAsText(GameIds.Ico_Digger, TORVOROLoc.Get("global_lvl") + " " + (currLevel+1));
		}
		if (updatesIco != null) {
			updatesIco.initAsText(GameIds.Ico_Upgrades, digger.getCurrentUpgrades() + "/"
			                      + digger.getCurrentMaxUpgrades());
		}
		if (lDiggerName != null) {
			lDiggerName.text = TextsUtils.getDiggerName(showingDiggerID);
		}

		showStars(GC.diggerData(diggID).getStars());
		
		if (diggerIco == null) {
			return;
		}

		int sceneIndex = SceneManager.GetActiveScene().buildIndex;
		// In the scene with build index 1 the portrait comes from FactorySprite; in other scenes
		// it is loaded through PlayerUILoader.
		if (sceneIndex == 1) {
			diggerIco.sprite2D = FactorySprite.factory().getDigger(showingDiggerID);
			return;
		}
		
		diggerIco.sprite2D =  PlayerUILoader.loadPlayerSprite(showingDiggerID);
	}

	void showStars(int number) {
		if (startGrid == null) {
			return;
		}
		// hideInactive is turned off so already hidden stars are still listed and reachable by
		// index; turning it back on and repositioning lays out only the active ones. For example,
		// with 5 children and number 3, the first three are shown and the last two hidden.
		startGrid.hideInactive = false;
		for (int i = 0; i < startGrid.GetChildList().Count; i++) {
			if (startGrid.GetChild(i) == null) {
				break;
			}
			if (i < number) {
				startGrid.GetChild(i).gameObject.SetActive(true);
			}
			else {
				startGrid.GetChild(i).gameObject.SetActive(false);
			}
		}
		startGrid.hideInactive = true;
		startGrid.enabled = true;
		startGrid.repositionNow = true;
	}

	public void onShowDiggerTooltip() {
		PlayerTooltip.showPlayerTooltip(showingDiggerID, false);
	}
}
