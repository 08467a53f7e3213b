/// <summary>
/// Static tables of leaderboard and achievement id strings: three leaderboard ids, seven digger
/// achievement ids, three bones achievement ids and one boss achievement id. Every member is a
/// static, non-readonly field, so the struct carries no instance data and any code can replace an
/// entry.
/// </summary>
internal struct GameCenter
{
    public static string[] skiLeaderboardsTable = new string[] {"LEADERBOARD_ID_1", "LEADERBOARD_ID_2", "LEADERBOARD_ID_3"};
	public static string[] diggerUnlockingTable = new string[] { "ACHIEVEMENT_DIGGER_ID_1", "ACHIEVEMENT_DIGGER_ID_2", "ACHIEVEMENT_DIGGER_ID_3", "ACHIEVEMENT_DIGGER_ID_4", "ACHIEVEMENT_DIGGER_ID_5", "ACHIEVEMENT_DIGGER_ID_6", "ACHIEVEMENT_DIGGER_ID_7"};
	public static string[] bonesUnlockingTable = new string[] { "ACHIEVEMENT_BONES_ID_1", "ACHIEVEMENT_BONES_ID_2", "ACHIEVEMENT_BONES_ID_3"};

	public static string killedMamutBoss = "ACHIEVEMENT_BOSS_ID";
}
