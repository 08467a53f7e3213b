/*
 * Starts the mine through TestGame.play and checks the built scene against the SaveWorld map. It
 * also drives game time with Engine.RunSeconds to test digging, fuel loss and the boss fight. Map
 * rows are negative, while teleportPlayerTo takes positive depth. The last test loads the city and
 * follows the panels it opens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The mine as the game joins it: "Play" loads the game scene (2), which loads its world scene and
/// builds the grid around the saved digger, which then digs, burns fuel and meets the boss.
/// </summary>
public class GameScenesTests
{
    /// <summary>
    /// Cell size in world units: position / box gives a cell index, and index * box gives a
    /// transform position.
    /// </summary>
    private static readonly float box = GC.worldBoxSize.x;

    [Fact]
    public void playBuildsTheGridAroundTheSavedDigger()
    {
        SaveWorld w = TestGame.play(0);

        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Player player = InGameController.getPlayer();
        Assert.True(player.isReadyToPlay());
        // Casting truncates the saved position to the digger's cell.
        int px = (int)(w.diggerPosX / box);
        int py = (int)(w.diggerPosY / box);
        Assert.Equal(px, player.getPlayerFieldX());
        GameWorld grid = InGameController.getGameWorld();
        // An 11 x 9 block of fields around the digger must exist, match the map and sit at its
        // world position.
        for (int dx = -5; dx <= 5; dx++)
        {
            for (int dy = -4; dy <= 4; dy++)
            {
                Field field = grid.getFieldAt(px + dx, py + dy);
                Assert.NotNull(field);
                Assert.Equal(GameWorldHelper.getWorld(px + dx, py + dy), field.fieldType);
                Assert.Equal((px + dx) * box, field.transform.position.x, 3);
                Assert.Equal((py + dy) * box, field.transform.position.y, 3);
            }
        }
    }

    [Fact]
    public void diggingTheFieldBelowEmptiesItAndFillsTheBackpack()
    {
        MineralType mineral = (MineralType)5;
        TestGame.newRun(0);
        TestGame.placeDigger(50, -10, mineral);
        int before = PlayerController.get().getMineralCountFor(5);

        TestGame.digBelow();

        // Digging below empties (50, -11), adds one mineral 5, and moves the digger into that
        // cell.
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(50, -11));
        Assert.Equal(before + 1, PlayerController.get().getMineralCountFor(5));
        Assert.Equal(-11, InGameController.getPlayer().getPlayerFieldY());
    }

    [Fact]
    public void noFuelCostsLifeOutsideABaseOnly()
    {
        SaveWorld w = TestGame.play(0);
        w.activeFuel = 0;
        float life = w.activeLife;
        Engine.RunSeconds(7f);
        // Seven seconds without fuel cost no life while the digger is in base 0.
        Assert.Equal(life, w.activeLife);

        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 50, -9);
        GameWorldHelper.updateWorld(MineralType.MineralEmpty, 50, -10);
        GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, 50, -11);
        // The empty cells with ground below give the digger a place outside the base at depth 10.
        InGameController.get().teleportPlayerTo(50, 10);
        Engine.RunSeconds(7f);
        Assert.True(w.activeLife < life);
        // Fuel stays at 0 and does not go negative.
        Assert.Equal(0, w.activeFuel);
    }

    [Fact]
    public void enteringTheBossCageStartsTheBoss()
    {
        TestGame.play(10);
        BossController boss = BossCageController.getBossController();
        Assert.False(BossCageController.isBossMode());
        Assert.False(boss.isFighting());

        InGameController.get().teleportPlayerTo(10, 105);
        Engine.RunSeconds(2f);

        Assert.True(BossCageController.isBossMode());
        Assert.True(boss.isFighting());
        // Starting the fight opens the ground-only cell beside the cage.
        Assert.Equal(MineralType.MineralEmpty, GameWorldHelper.getWorld(5, -99));

        // A dynamite blast on the boss's cell hurts it.
        Player.lastUsedAction = GameIds.ActionDynamite;
        Vector3 at = boss.transform.position;
        GameWorldHelper.updateWorld(MineralType.MineralExplosion, (int)(at.x / box), (int)(at.y / box));
        Assert.True(boss.getCurrentBossLifeValue() < 1f);
        // The HUD shows the boss's life.
        BossLifeScript bossLife = GameGUI.create().bossLife;
        Assert.True(bossLife.gameObject.activeInHierarchy);
        // The HUD bar holds the same fraction as the boss's life.
        Assert.Equal(boss.getCurrentBossLifeValue(), bossLife.lifeBar.value);
    }

    [Fact]
    public void theCityOpensTheQueuedCardAndEachTappedBuildingsPanel()
    {
        TestGame.start();
        TestGame.skipTutorials();
        PlayerController.get().newGame((World)0, 0, MapWorldType.single_normal, 4);
        GC.get().needToOpenInCity = ToOpenInCityIds.ACTIVE_PLAYER_CARD;
        TestGame.loadCity();

        // Loading the city consumes the queued panel and resets the request to DEFAULT.
        Assert.Equal(ToOpenInCityIds.DEFAULT, GC.get().needToOpenInCity);
        Assert.True(PlayerCardGUI.create().isActiveAndEnabled);
        PlayerCardGUI.create().onClickClose();
        Assert.True(CityGUI.create().isActiveAndEnabled);
        Assert.True(CitySC.get().canMoveCamera());

        CitySC.get().openFromCity(BuildingInMapType.BuildingMarketplace);
        Assert.True(PlayerListGUI.create().isActiveAndEnabled);
        Assert.False(CityGUI.create().isActiveAndEnabled);
        // While a building's panel is open the city GUI hides and the camera stays locked; closing
        // the panel restores the GUI.
        Assert.False(CitySC.get().canMoveCamera());
        PlayerListGUI.create().onClickClose();
        Assert.True(CityGUI.create().isActiveAndEnabled);
    }
}
