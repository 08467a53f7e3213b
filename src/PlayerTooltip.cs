/*
 * Tooltip showing a digger's portrait, name, level, upgrade counts, stars and a grid of
 * per-upgrade stat buttons. showPlayerTooltip builds it from a prefab, stores whether to show
 * maximum values and fills it. In max mode the level and upgrades come from the digger's maxima,
 * otherwise from its current level and upgrades against the current cap. Grid cells exist for
 * every upgrade slot, but slots GameData marks unavailable are hidden. Each visible button gets
 * this digger id and the max flag, then is initialised or refreshed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerTooltip : TORVOROToolTipInterface {

	private int digID = -1;
	public UI2DSprite diggerSprite;
	public UILabel lLevel;
	public UILabel lAvailableUpgrades;
	public UILabel lStars;
	public UIGrid gridPanel;
	public GameObject oneGridItem;
	List<GameObject> gridItemList = new List<GameObject>();
	private bool showAsMaxLvl = false;

	public static PlayerTooltip showPlayerTooltip(int diggerID, bool showAsMax)
	{
		PlayerTooltip toolTip = PlayerTooltip.CreateViewAsTooltip<PlayerTooltip>("Prefab/tooltipForPlayer");
		// Must be set before showForPlayer, which reads it for the labels and the grid buttons.
		toolTip.showAsMaxLvl = showAsMax;
		toolTip.showForPlayer(diggerID);
		return toolTip;
	}

	
	public void showForPlayer(int diggerID){

		digID = diggerID;
		diggerSprite.sprite2D = PlayerUILoader.loadPlayerSprite(digID);
		
		lTitle.text = TextsUtils.getDiggerName(diggerID);
		if(showAsMaxLvl){
			lTitle.text = TextsUtils.getDiggerName(diggerID) + " ("+TORVOROLoc.Get("tooltip_max_level")+")";
			// Levels are stored zero-based, so level 0 is shown as 1.
			lLevel.text = TORVOROLoc.Get("global_lvl") + " "+ (GC.digger(digID).getMaxLevel()+1);
			lAvailableUpgrades.text = TORVOROUtils.emptyString+ GC.digger(digID).getMaxUpgrades();
		}else{
			lLevel.text = TORVOROLoc.Get("global_lvl") + " "+ (GC.digger(digID).getCurrentLevel()+1);
			lAvailableUpgrades.text = TORVOROUtils.emptyString+ GC.digger(digID).getCurrentUpgrades()+" / "+GC.digger(digID).getCurrentMaxUpgrades();
		}
		lStars.text = TORVOROUtils.emptyString+ GC.diggerData(digID).getStars();

		// The create callback initialises new buttons, and the updateGrid pass below refreshes all
		// cells. That pass also covers reused ones, so their digger id and max flag match this
		// call.
		TORVOROGridGuiPanelInterface.createGridWith(gridPanel, oneGridItem, ref gridItemList, GameData.NumberOfDiggersUpdates, false, delegate(GameObject newButton, int position) {
			if(!GameData.isDiggerUpgradeAvailableFor(position)){
				newButton.SetActive(false);
				return;
			}
			newButton.SetActive(true);
			BtnUserItemStatsScript script = newButton.GetComponent<BtnUserItemStatsScript>();
			script.diggerID = digID;
			script.isMaxUpdate = showAsMaxLvl;
			script.initAs(position, this);
		});
		
		
		TORVOROGridGuiPanelInterface.updateGrid(gridPanel, ref gridItemList, delegate(GameObject updateButton, int position) {
			if(!GameData.isDiggerUpgradeAvailableFor(position)){
				updateButton.SetActive(false);
				return;
			}
			updateButton.SetActive(true);
			BtnUserItemStatsScript script = updateButton.GetComponent<BtnUserItemStatsScript>();
			script.diggerID = digID;
			script.isMaxUpdate = showAsMaxLvl;
			script.refresh();
		}); 
		
		this.onShow();
	}


}
