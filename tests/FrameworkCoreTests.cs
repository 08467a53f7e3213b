/*
 * Drives the framework core through GC and checks what ends up in the save files, in PlayerPrefs
 * and in the live GameConfig. Each test begins with TestGame.start. Several tests then call
 * TestGame.restart to show that what saveConfig, a purchase or a download wrote is read back by a
 * new launch from the same save folder. The cloud tests upload by sending OnApplicationPause true
 * and then false. They then change the local state and let loadOnlineGameState decide, reporting
 * through delLoadAction. Delayed work is advanced with Engine.RunFrames instead of real waiting.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The framework core as GC joins it: config save and load, cloud save, store purchases, gifts
/// and data from the game's server, ads, delayed calls.
/// </summary>
public class FrameworkCoreTests
{
    /// <summary>
    /// Appends the file name to TORVOROConst.gameSavePath with no separator added, so nested names
    /// such as "saves/gameSave.save" point at the files the game itself writes.
    /// </summary>
    private static string savePath(string file)
    {
        return TORVOROConst.gameSavePath + file;
    }

    [Fact]
    public void FirstStartCreatesConfigAndSavedConfigLoadsBackWithSaveSyncRaised()
    {
        GC gc = TestGame.start();
        Assert.True(File.Exists(savePath("gameConfigSave.save")));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, GC.game().userID);

        GameConfig before = GC.game();
        long sync = before.saveSync;
        before.diamonds = 1234;
        before.userLevel = 3;
        gc.saveConfig();

        // The test expects false from loadConfig when it reads an existing file. Loading replaces
        // the GameConfig object rather than updating it, so a reference held from before the load,
        // such as before, no longer reflects the game's state.
        Assert.False(gc.loadConfig());
        Assert.NotSame(before, GC.game());
        // Each load raises saveSync by one: the file was saved with sync, and the loaded config
        // holds sync + 1.
        Assert.Equal(sync + 1, GC.game().saveSync);
        Assert.Equal(1234, GC.game().diamonds);
        Assert.Equal(3, GC.game().userLevel);
        // TORVORO.conf() must hand out the same object as GC.game() after a reload.
        Assert.Same(GC.game(), TORVORO.conf());

        // Stored versions below the game's start version are raised, with no downloaded data yet.
        gc.startVersionOfData = 2;
        // With startVersionOfData set to 2 and lower versions stored, this load lifts both
        // apiSaveVersion and apiTranslationVersion to 2.
        gc.loadConfig();
        Assert.Equal(2, GC.game().apiSaveVersion);
        Assert.Equal(2, GC.game().apiTranslationVersion);

        // A new launch reads the same file.
        TestGame.restart();
        Assert.Equal(1234, GC.game().diamonds);
    }

    [Fact]
    public void CloudSaveFromBackgroundIsRestoredByLoadFromCloud()
    {
        GC gc = TestGame.start();
        GC.game().diamonds = 50;
        // A new game gives forceSaveGame a world to write, so saves/gameSave.save exists and its
        // bytes can be compared after the restore.
        PlayerController.get().newGame((World)0, 0, MapWorldType.single_normal, 4);
        gc.forceSaveGame();
        byte[] gameSave = File.ReadAllBytes(savePath("saves/gameSave.save"));

        // Going to the background uploads the save.
        gc.SendMessage("OnApplicationPause", true);
        gc.SendMessage("OnApplicationPause", false);

        // The local state is made to differ from the upload: diamonds drop to 5, the world file is
        // deleted and the world is cleared. Only the cloud copy can bring back 50, the file and
        // the world.
        GC.game().diamonds = 5;
        File.Delete(savePath("saves/gameSave.save"));
        PlayerController.get().clearWorld();
        bool? loaded = null;
        // As the settings' "load from cloud" does: the cloud copy wins over saveSync 1.
        gc.delLoadAction = delegate(bool wasSuccess) { loaded = wasSuccess; };
        GC.game().saveSync = 1;
        // The result is checked straight after the call, so in this setup loadOnlineGameState
        // reports through delLoadAction before it returns.
        gc.loadOnlineGameState();

        Assert.True(loaded);
        Assert.Equal(50, GC.game().diamonds);
        // The restored world save must match the uploaded bytes exactly.
        Assert.Equal(gameSave, File.ReadAllBytes(savePath("saves/gameSave.save")));
        Assert.NotNull(PlayerController.world());
    }

    [Fact]
    public void CloudSaveOlderThanLocalSaveIsNotTaken()
    {
        GC gc = TestGame.start();
        GC.game().diamonds = 50;
        gc.saveConfig();
        gc.SendMessage("OnApplicationPause", true);
        gc.SendMessage("OnApplicationPause", false);

        GC.game().diamonds = 7;
        // This save comes after the upload, so the local copy is the newer one.
        // loadOnlineGameState answers false and leaves the 7 in memory.
        gc.saveConfig();
        bool? loaded = null;
        gc.delLoadAction = delegate(bool wasSuccess) { loaded = wasSuccess; };
        gc.loadOnlineGameState();

        Assert.False(loaded);
        Assert.Equal(7, GC.game().diamonds);
        // After a relaunch the refused cloud copy has not been written to disk either.
        TestGame.restart();
        Assert.Equal(7, GC.game().diamonds);
    }

    [Fact]
    public void PurchaseCreditsThePackOnlyWhenTheStoreSaysPaid()
    {
        GC gc = TestGame.start();
        // Index 1 of skiDiamondsPacks pairs with index 1 of the diamondsPacks data read after the
        // paid purchase.
        string sku = GameData.skiDiamondsPacks[1];
        long diamonds = GC.game().diamonds;
        bool? paid = null;

        // Until the store marks the sku paid, the callback gets false and nothing is credited.
        gc.onPurchaseItem(sku, delegate(bool success) { paid = success; });
        Assert.False(paid);
        Assert.Equal(diamonds, GC.game().diamonds);

        Store.setPaidForTest(sku);
        gc.onPurchaseItem(sku, delegate(bool success) { paid = success; });
        Assert.True(paid);
        int pack = GC.Data.getIArrayValue("diamondsPacks", 1);
        Assert.True(pack > 0);
        Assert.Equal(diamonds + pack, GC.game().diamonds);

        // Credited and saved: a new launch still has it; restore finds nothing to credit again.
        TestGame.restart().restorePurchase();
        Assert.Equal(diamonds + pack, GC.game().diamonds);
    }

    [Fact]
    public void GiftOnTheServerCreditsCoinsAndTurnsOnExportOnce()
    {
        GC gc = TestGame.start();
        // checkGifts reads this response: coins go to money, and exportSaves 1 sets the
        // showExportImportSaves pref.
        TestGame.putGift("{\"response\": {\"coins\": 300, \"exportSaves\": 1}}");
        long money = GC.game().money;

        gc.checkGifts();
        Assert.Equal(money + 300, GC.game().money);
        Assert.Equal(1, PlayerPrefs.GetInt("showExportImportSaves", 0));

        // A second check credits nothing, so the gift is consumed once and money stays at money +
        // 300.
        gc.checkGifts();
        Assert.Equal(money + 300, GC.game().money);
    }

    [Fact]
    public void NewerDataOnTheServerIsDownloadedAndUndecryptableDataFallsBackToTheBundledData()
    {
        TestGame.start();
        // The server now offers data version 1 and localization 0. Two of the served files are
        // overwritten with plain text, so they cannot be decrypted.
        string data = TestGame.serverData("{\"data\": 1, \"localization\": 0}");
        File.WriteAllText(Path.Combine(data, "Digger2 - Diggers.txt"), "not encrypted");
        File.WriteAllText(Path.Combine(data, "Digger2 - World0.txt"), "not encrypted");

        TestGame.restart();
        // The restart downloads because version 1 is above the stored one. The files land under
        // data/, the version is recorded, and diamondsPacks still reads even though the downloaded
        // text is unusable.
        Assert.True(TORVOROFilesUtils.ExistSave("Digger2 - Diggers", "data/"));
        Assert.Equal(1, GC.game().apiSaveVersion);
        Assert.Equal(0, GC.game().apiTranslationVersion);
        Assert.NotNull(GC.Data.getIArray("diamondsPacks"));

        // Up to date now: the next launch downloads nothing.
        TestGame.restart();
        // The stored version now equals the server's, so this launch keeps version 1.
        Assert.Equal(1, GC.game().apiSaveVersion);
    }

    [Fact]
    public void EveryAdCallsItsEndDelegateWhetherShownOrSkipped()
    {
        GC gc = TestGame.start();
        int ended = 0;
        // Too early for an interstitial: skipped, yet the caller is told and may ask again.
        gc.showGameAds(delegate { ended++; });
        gc.showGameAds(delegate { ended++; });
        // Two calls give two end calls, so a skipped interstitial still reports each time.
        Assert.Equal(2, ended);

        bool? rewarded = null;
        GameAds.get().delegateEndRewardAds = delegate(bool success) { rewarded = success; };
        // With the reward set up as in this test, openRewardAds reports true through
        // delegateEndRewardAds.
        GameAds.get().openRewardAds();
        Assert.True(rewarded);
    }

    [Fact]
    public void DelayedCallsRunInRealTimeAndCanBeCancelled()
    {
        GC gc = TestGame.start();
        // With timeScale at 0 scaled time stands still, so calls that fire here show that they run
        // on real time.
        Time.timeScale = 0;
        bool posted = false, cancelledRan = false, synced = false, stopped = false;
        TORVOROThread.onPostStart(gc, 500, delegate { posted = true; });
        TORVOROSyncThread.onPostStart(500, delegate { synced = true; });
        // destroy on the returned handle cancels the call before its 500 ms pass, so cancelledRan
        // stays false.
        TORVOROSyncThread.onPostStart(500, delegate { cancelledRan = true; }).destroy();
        GameAds ads = GameAds.get();
        // This call is bound to the GameAds object, and StopAllCoroutines on it drops the call, so
        // stopped stays false.
        TORVOROThread.onPostStart(ads, 500, delegate { stopped = true; });
        ads.StopAllCoroutines();

        // Three frames are too few for 500 ms, while 33 frames in total are enough for the other
        // calls to fire.
        Engine.RunFrames(3);
        Assert.False(posted);
        Engine.RunFrames(30);
        Assert.True(posted);
        Assert.True(synced);
        Assert.False(cancelledRan);
        Assert.False(stopped);
    }

    [Fact]
    public void FreeRewardWaitsAfterAClaimAndTheWaitIsSaved()
    {
        GC gc = TestGame.start();
        Assert.True(GC.game().isFreeRewardAvailableFor(0));
        Assert.Equal(999999999L, GC.game().getFreeRewardTimeToRewardsInSecFor(0));

        // Claiming starts the wait. saveConfig followed by a relaunch shows the wait is stored,
        // with at most 5 seconds of it gone.
        GC.game().claimFreeRewardAndSetFor(0);
        gc.saveConfig();
        TestGame.restart();
        Assert.False(GC.game().isFreeRewardAvailableFor(0));
        long left = GC.game().getFreeRewardTimeToRewardsInSecFor(0);
        Assert.InRange(left, TORVOROConst.freeRewardTimeInSec - 5, TORVOROConst.freeRewardTimeInSec);
    }

    [Fact]
    public void DailyRewardCalendarClaimsOneDayPerDay()
    {
        TestGame.start();
        GameConfig config = GC.game();
        Assert.Equal(RewardTypes.RewardAvailable, config.getRewardsState(0));
        Assert.Equal(RewardTypes.RewardLocked, config.getRewardsState(1));

        // The first claim returns 0, the day it claimed. A second claim on the same day returns -1
        // and leaves day 1 locked.
        Assert.Equal(0, config.claimReward(18));
        Assert.Equal(RewardTypes.RewardClaimed, config.getRewardsState(0));
        Assert.Equal(RewardTypes.RewardLocked, config.getRewardsState(1));
        Assert.Equal(-1, config.claimReward(18));
        Assert.True(config.getTimeToNextRewardInSec() > 0);

        // The tutorial starts the calendar again from its first day.
        config.clearFirstRewardForTutorial();
        Assert.Equal(RewardTypes.RewardAvailable, config.getRewardsState(0));
    }

    [Fact]
    public void TextsComeFromTheLocalizationFileInTheChosenLanguage()
    {
        TestGame.start();
        string first = TORVOROLocalization.currentLanguage;
        Assert.Equal(TORVOROLocalization.languages[0], first);
        // A known key returns translated text, while an unknown key comes back as the key itself.
        Assert.NotEqual("global_warning", TORVOROLoc.Get("global_warning"));
        Assert.Equal("no_such_key", TORVOROLoc.Get("no_such_key"));

        // A language the sheet does not have falls back to its first one.
        TORVOROLocalization.setLanguage("xx");
        TestGame.restart();
        Assert.Equal(first, TORVOROLocalization.currentLanguage);
    }
}
