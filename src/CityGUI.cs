using UnityEngine;

public class CityGUI : RGSShareInterface
{
    public GameObject btnRewardForTutorial;
    public GameObject btnLoadGame;

    public GameObject btnFacebook;
    public GameObject btnOurGames;

    public BadgeScript[] badges;

    public ActiveDiggerScript activeDigger;

    public GameObject btnGameAds;

    public CityGUI() : base()
    {
    }

    public static CityGUI create()
    {
        return TORVOROGuiPanelInterface.create<CityGUI>("Panels/City/CityUI", "CityUI");
    }

    public override void onShowUpdate()
    {
        UIPanel panel = this.GetComponent <UIPanel>();
        panel.SetRect(100, 20, panel.width - 200, panel.height - 40);

        base.onShowUpdate();

        Time.timeScale = 1f;

        TORVORO.d("Checking badges...");
        //Check badges states
        for (int i = 0; i < badges.Length; ++i)
        {
            if (badges[i] != null)
            {
                badges[i].checkBadge();
            }
        }

        activeDigger.refreshDigger();

        if (AdvertiseUtils.canShowRewardsAds())
        {
            if (GameAds.get().isRewardAdsAvailable())
            {
                btnGameAds.SetActive(true);
            }
            else
            {
                btnGameAds.SetActive(false);
            }
        }
        else
        {
            btnGameAds.SetActive(false);
        }

        if (TORVOROFilesUtils.ExistSave("gameSave", "saves/"))
        {
            btnLoadGame.SetActive(true);
        }
        else
        {
            btnLoadGame.SetActive(false);
        }

        if (PlayerPrefs.GetInt("facebook_added", 100) > 0)
        {
            TORVOROUtils.enable(this.btnFacebook);
            TORVOROUtils.disable(this.btnOurGames);
        }
        else
        {
            TORVOROUtils.disable(this.btnFacebook);
            TORVOROUtils.enable(this.btnOurGames);
        }
    }

    public void onClickNextNewGame()
    {
        ChoosePlayerAndMapGUI gui = ChoosePlayerAndMapGUI.create();
        gui.showNextMapAsActive();
        gui.onShow();
        gui.setDelegateWithReturn(
           delegate (int dialogId, TORVORODialogButtonType dialog, object returnObj) { 
               this.onShow(); 
       });
    }

    public void onClickContinue()
    {
    #if UNITY_IPHONE
    HeightData.useNewHeightData = false;
    #endif
        GC.get().loadOurGame();
    }

    public void onClickFacebook()
    {
        TORVOROAnalytics.onEvent("like on facebook");
        if (PlayerPrefs.GetInt("facebook_added", 100) > 0)
        {
            PlayerPrefs.SetInt("facebook_added", 0);

            GUtils.changeValueFor(GameIds.Ico_Diamonds, 20);
            GC.get().saveConfig();
        }

        Application.OpenURL("https://www.facebook.com/examplegamepage");
    }

    public void onClickOurDiggers()
    {
        OurDiggerListUI panel = CitySC.get().openOurDiggers();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickUserPlayerPanel()
    {
        UserPlayerGUI.create().onShow();
        GC.get().checkGifts();
    }

    public void onClickDailyTask()
    {
        this.onHide();

        DailyTaskUI.create().onShow().setDelegate(
                delegate (int dialogId, TORVORODialogButtonType dialogReturnType) { this.onShow(); });
    }

    public void onClickSettings()
    {
        SettingsGUI panel = CitySC.get().openSettings();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickDiamonds()
    {
        this.onHide();
        badges[0].selectedBadge();
        GemsGUI panel = CitySC.get().openDiamonds();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickMoney()
    {
        this.onHide();

        if (!GC.game().isFreeRewardAvailableFor(0))
        {
            badges[1].selectedBadge();
        }

        DiamondsGUI panel = CitySC.get().openMoney();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickPills()
    {
        this.onHide();
        GemsGUI panel = CitySC.get().openPills();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickPlayerCard(int diggerToOpen)
    {
        PlayerCardGUI panel = CitySC.get().getPlayerCard();
        panel.setShowDiggerWithID(diggerToOpen);
        panel.setShowOnlyActiveDigger(false);
        CitySC.get().openPlayerCard().setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickOpenActiveDigger()
    {
        PlayerCardGUI panel = CitySC.get().getPlayerCard();
        panel.setShowDiggerWithID(PlayerController.world().diggerSettingsId);
        panel.setShowOnlyActiveDigger(true);
        CitySC.get().openPlayerCard().setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickRewards()
    {
        RewardGUI panel = CitySC.get().openRewards();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickItems()
    {
        if (!CitySC.get().isUnlockedOpeningUI)
        {
            return;
        }

        ItemsUI panel = CitySC.get().openItems();
        panel.setDelegate((dialogId, dialog) => { this.onShow(); });
    }

    public void onClickLeaders()
    {
        GC.get().showLeaderboards();
    }

    public void onClickDiggers()
    {
        if (!CitySC.get().isUnlockedOpeningUI)
        {
            return;
        }

        PlayerListGUI panel = CitySC.get().openDiggers();
        panel.setDelegateWithReturn((dialogId, dialog, returnObj) => {
            if (dialog == TORVORODialogButtonType.Yes)
            {
                this.onClickPlayerCard((int)returnObj);
            }
            else
            {
                this.onShow();
            }
        });
    }

    public void onClickForge()
    {
        if (!CitySC.get().isUnlockedOpeningUI)
        {
            return;
        }
        ForgeBuildingUI panel = CitySC.get().openForge();
        panel.openTab(0);
        panel.setDelegateWithReturn((dialogId, dialog, returnObj) => {
            if (dialog == TORVORODialogButtonType.Yes)
            {
                this.onClickPlayerCard((int)returnObj);
            }
            else
            {
                this.onShow();
            }
        });
    }

    public void onClickRewardsAds()
    {
        TORVOROAnalytics.onEvent("open reward ads");
        btnGameAds.SetActive(false);
        bool wasTaken = false;
        CitySC.get().hideAllUI();

        GameAds.get().delegateEndRewardAds = delegate(bool success){
            GC.get().refreshCounters();

            if (wasTaken)
            {
                return;
            }

            wasTaken = true;

            if (success)
            {
                AdvertiseUtils.incrementRewardsAds();
                long value = GC.Data.getInt("diamondsPerRewardAds", 0);
                GUtils.changeValueFor(GameIds.Ico_Diamonds, value);
                GC.get().refreshCounters();

                FactorySound.factory().playClaimRewards();
                GlobalRewardAchieveGUI.create().onShowWithItem(GlobalRewardItems.create(value, GlobalSprites.factory().getDiamond()))
                      .setDelegate((dialogId, dialog) => { this.onShow(); });
            }
            else
            {
                this.onHide();
                this.onShow();
            }
        };

        GameAds.get().openRewardAds();
    }

    public void onClickOurGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}

    public override TORVOROGuiPanelInterface onShow()
    {
        TORVORO.clearUI();
        Time.timeScale = 1;
        CitySC.get().updateHudsVisibility(true);
        return base.onShow();
    }

    public override void onHide()
    {
        CitySC.get().updateHudsVisibility(false);
        base.onHide();
    }
}
