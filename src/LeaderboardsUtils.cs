/// <summary>
/// Sends the player's scores to the leaderboards (GameCenter.skiLeaderboardsTable): level,
/// minerals found, treasures found.
/// </summary>
public static class LeaderboardsUtils
{
	public static void update() {
		if(!GC.get().isPlayerConnected()) {
			return;
		}
		PlayServices.submitScore(GameCenter.skiLeaderboardsTable[0], GC.game().getUserLevel() + 1);
		PlayServices.submitScore(GameCenter.skiLeaderboardsTable[1], GC.game().foundMinerals);
		PlayServices.submitScore(GameCenter.skiLeaderboardsTable[2], GC.game().foundTreasures);
	}
}
