using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The card of one digger in the city: its level, stars and upgrades. Each upgrade is bought for
/// coins up to what the digger's level allows; once all are bought the digger goes up a level for
/// diamonds. Unless only the active digger is shown, the arrows browse the player's diggers.
/// </summary>
public class PlayerCardGUI : TORVOROGuiPanelInterface
{
    public LevelPanelScript diggerPanel;
    public LevelsGridScript levelsGrid;
    public UIGrid upgradesGrid;
    public BtnUserItemStatsScript oneUpgradeObj;
    public GameObject leftPos;
    public GameObject rightPos;
    public GameObject btnLevelUp;
    public IcoValueScript icoValueLevelUp;

    private List<GameObject> upgradeRows = new List<GameObject>();
    private int diggerID;
    private bool onlyActiveDigger;

    public static PlayerCardGUI create()
    {
        return TORVOROGuiPanelInterface.create<PlayerCardGUI>("Panels/City/PlayerCardUI", "PlayerCardUI");
    }

    public void setShowDiggerWithID(int diggerId)
    {
        diggerID = diggerId;
    }

    public void setShowOnlyActiveDigger(bool onlyActive)
    {
        onlyActiveDigger = onlyActive;
    }

    public override void onShowUpdate()
    {
        PlayerDiggerSettings digger = GC.digger(diggerID);
        diggerPanel.showLevel(diggerID);
        levelsGrid.showLevel(digger.getCurrentLevel(), digger.getMaxLevel() + 1);

        TORVOROGridGuiPanelInterface.createGridWith(upgradesGrid, oneUpgradeObj.gameObject, ref upgradeRows, GameData.NumberOfDiggersUpdates);
        TORVOROGridGuiPanelInterface.updateGrid(upgradesGrid, ref upgradeRows, delegate (GameObject row, int position)
        {
            if (!digger.getData().isDiggerUpgradeAvailableFor(position))
            {
                row.SetActive(false);
                return;
            }
            row.SetActive(true);
            BtnUserItemStatsScript upgrade = row.GetComponent<BtnUserItemStatsScript>();
            upgrade.diggerID = diggerID;
            upgrade.isMaxUpdate = false;
            upgrade.initAs(position, this);
        });

        btnLevelUp.SetActive(digger.canLevelUp());
        icoValueLevelUp.initAs(GameIds.Ico_Diamonds, digger.getLevelUpCost());
        leftPos.SetActive(!onlyActiveDigger);
        rightPos.SetActive(!onlyActiveDigger);
        updateCounters();
    }

    public void onClickedLeft()
    {
        showNextDigger(-1);
    }

    public void onClickedRight()
    {
        showNextDigger(1);
    }

    /// <summary>
    /// Steps to the next unlocked digger.
    /// </summary>
    private void showNextDigger(int step)
    {
        int count = GameData.getAllDiggersCount();
        int position = 0;
        for (int i = 0; i < count; i++)
        {
            if (GC.game().diggersData[i].diggerID == diggerID)
            {
                position = i;
            }
        }
        do
        {
            position = (position + step + count) % count;
        } while (!GC.game().diggersData[position].isUnlocked());
        diggerID = GC.game().diggersData[position].diggerID;
        onShowUpdate();
    }

    /// <summary>
    /// An upgrade row sends -1 when tapped: that upgrade is bought for coins.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID)
    {
        int digger = diggerID;
        GameIds upgrade = (GameIds)btnID;
        if (!GC.digger(digger).canUpgradeFor(upgrade))
        {
            return;
        }
        if (GUtils.tryToBuyForMoney(GC.digger(digger).getUpgradeCostFor(upgrade), delegate (bool success) { if (success) buyUpgrade(digger, upgrade); }))
        {
            buyUpgrade(digger, upgrade);
        }
    }

    private void buyUpgrade(int digger, GameIds upgrade)
    {
        GC.digger(digger).upgradeFor(upgrade);
        FactorySound.factory().playBuyButton();
        GC.get().saveConfig();
        GC.get().refreshCounters();
        onShowUpdate();
    }

    /// <summary>
    /// Once the digger has every upgrade its level allows, it goes up a level for diamonds; the
    /// comparison of the old and the new level is shown.
    /// </summary>
    public void onClickedLevelUp()
    {
        int digger = diggerID;
        if (!GC.digger(digger).canLevelUp())
        {
            return;
        }
        if (GUtils.tryToBuyForDiamonds(GC.digger(digger).getLevelUpCost(), delegate (bool success) { if (success) levelUp(digger); }))
        {
            levelUp(digger);
        }
    }

    private void levelUp(int digger)
    {
        GC.digger(digger).levelUp();
        FactorySound.factory().playUpgradeDiggerOnNewTier();
        GC.get().saveConfig();
        GC.get().refreshCounters();
        onShowUpdate();
        DialogShowUpdatesDataGUI.create().showFor(digger);
    }
}
