using UnityEngine;

/// <summary>
/// Scene controller of the city (1), started by StartGameScript. It acts on GC.needToOpenInCity,
/// shows CityGUI, starts the city tutorial, and opens the city panels: the ones CityGUI and the
/// tutorial ask for, and one per building tapped (openFromCity). Each open hides every other panel
/// first.
/// </summary>
public class CitySC : TORVOROGameSceneController
{
	private static CitySC instance = null;

	private bool areHudsVisible;

	public static new CitySC get ()
	{
		return instance;
	}

	private void Awake ()
	{
		CtrlID = System.Guid.NewGuid ().ToString ();
		instance = this;
		TORVORO.d ("====== Creating " + this.GetType ().Name + " instance =====");
		enableAllUIForCreate ();
		hideAllUI ();
		onAwake ();
	}

	/// <summary>
	/// The buttons of the items, diggers and forge panels stay locked while a tutorial runs.
	/// </summary>
	public bool isUnlockedOpeningUI {
		get {
			return TutorialController.get ().allowMoveCamera;
		}
	}

	/// <summary>
	/// Taps and drags on the buildings count only while the city HUD shows and no tutorial runs.
	/// </summary>
	public bool canMoveCamera ()
	{
		return areHudsVisible && TutorialController.get ().allowMoveCamera;
	}

	/// <summary>
	/// Shows or hides the building anchors of the city with CityGUI.
	/// </summary>
	public void updateHudsVisibility (bool isVisible)
	{
		areHudsVisible = isVisible;
		CityHudObject.get ().gameObject.SetActive (isVisible);
	}

	#region scene hooks

	protected override void onAwake ()
	{
	}

	/// <summary>
	/// As the mine's PhoneSC does, the world and mission chooser is shown once up front, so its
	/// digger is set before a continued run's mission is shown in it.
	/// </summary>
	protected override void enableAllUIForCreate ()
	{
		ChoosePlayerAndMapGUI.create ().onShow ();
	}

	public override void hideAllUI ()
	{
		TORVOROGuiPanelInterface.hideAllIfExist ();
	}

	/// <summary>
	/// The request left by the previous scene is taken once. The city tutorial, when it starts,
	/// comes before it.
	/// </summary>
	protected override void start ()
	{
		ToOpenInCityIds toOpen = GC.get ().needToOpenInCity;
		GC.get ().needToOpenInCity = ToOpenInCityIds.DEFAULT;

		openCity ();
		if (TutorialController.get ().showTutorialFor (TutorialTypes.CityTutorial)) {
			return;
		}

		if (toOpen == ToOpenInCityIds.ACTIVE_PLAYER_CARD) {
			CityGUI.create ().onClickOpenActiveDigger ();
		} else if (toOpen == ToOpenInCityIds.OPEN_ADS) {
			if (DailyRewardGUI.checkIfWeCanOpen ()) {
				DailyRewardGUI.show3RandomRewards (true, delegate () {
					openCity ();
				});
			} else {
				GC.get ().showGameAds (null);
			}
		}
	}

	protected override void pause ()
	{
	}

	protected override void restart ()
	{
	}

	protected override void resume ()
	{
	}

	protected override void end ()
	{
	}
	#endregion

	#region open panels

	public void openCity ()
	{
		hideAllUI ();
		CityGUI.create ().onShow ();
	}

	/// <summary>
	/// Each building opens its panel the way its CityGUI button does, so closing it comes back to
	/// the city.
	/// </summary>
	public void openFromCity (BuildingInMapType building)
	{
		CityGUI city = CityGUI.create ();
		if (building == BuildingInMapType.BuildingBlacksmith) {
			city.onClickForge ();
		} else if (building == BuildingInMapType.BuildingMarketplace) {
			city.onClickDiggers ();
		} else if (building == BuildingInMapType.BuildingActionsUpgrades) {
			city.onClickItems ();
		} else if (building == BuildingInMapType.BuildingGemsStore) {
			city.onClickDiamonds ();
		} else if (building == BuildingInMapType.BuildingWorkshop) {
			city.onClickOurDiggers ();
		} else if (building == BuildingInMapType.BuildingTeleport || building == BuildingInMapType.BuildingMine) {
			openChooseMap ().setDelegate ((dialogId, dialog) => {
				openCity ();
			});
		}
	}

	public ChoosePlayerAndMapGUI openChooseMap ()
	{
		hideAllUI ();
		ChoosePlayerAndMapGUI gui = ChoosePlayerAndMapGUI.create ();
		gui.showCurrentMapAsActive ();
		gui.onShow ();
		return gui;
	}

	public PlayerListGUI openDiggers ()
	{
		hideAllUI ();
		return (PlayerListGUI)PlayerListGUI.create ().onShow ();
	}

	public RewardGUI openRewards ()
	{
		hideAllUI ();
		return (RewardGUI)RewardGUI.create ().onShow ();
	}

	/// <summary>
	/// The coins shop.
	/// </summary>
	public DiamondsGUI openMoney ()
	{
		hideAllUI ();
		return (DiamondsGUI)DiamondsGUI.create ().onShow ();
	}

	public OurDiggerListUI openOurDiggers ()
	{
		hideAllUI ();
		return (OurDiggerListUI)OurDiggerListUI.create ().onShow ();
	}

	public SettingsGUI openSettings ()
	{
		hideAllUI ();
		return (SettingsGUI)SettingsGUI.create ().onShow ();
	}

	/// <summary>
	/// The diamonds shop: tab 0 of GemsGUI; openPills opens its tab 1.
	/// </summary>
	public GemsGUI openDiamonds ()
	{
		hideAllUI ();
		return (GemsGUI)GemsGUI.create ().onShow ().openTab (0);
	}

	public GemsGUI openPills ()
	{
		hideAllUI ();
		return (GemsGUI)GemsGUI.create ().onShow ().openTab (1);
	}

	/// <summary>
	/// The card is handed out unshown, for the caller to choose the digger before openPlayerCard.
	/// </summary>
	public PlayerCardGUI getPlayerCard ()
	{
		return PlayerCardGUI.create ();
	}

	public PlayerCardGUI openPlayerCard ()
	{
		hideAllUI ();
		return (PlayerCardGUI)PlayerCardGUI.create ().onShow ();
	}

	public ItemsUI openItems ()
	{
		hideAllUI ();
		return (ItemsUI)ItemsUI.create ().onShow ();
	}

	public ForgeBuildingUI openForge ()
	{
		hideAllUI ();
		return (ForgeBuildingUI)ForgeBuildingUI.create ().onShow ();
	}
	#endregion
}
