/*
 * Keeps serializable counters inside the game config: how often each action was bought and used,
 * and how many of each mineral were counted in each of four worlds. Each array holds 50 longs,
 * indexed by an action offset or by a mineral's byte value. GC's static helpers pass gameplay
 * events in through the update methods, and getMineralFor reads the counts back.
 */
using System;

[Serializable]
public class ConfigWithStats : TORVOROSavableGameConfig {

	public long[] actionStats = new long[50];
    public long[] actionUsedStats = new long[50];

	public long[] worldMineralStats0 = new long[50];
    public long[] worldMineralStats1 = new long[50];
    public long[] worldMineralStats2 = new long[50];
    public long[] worldMineralStats3 = new long[50];

    public ConfigWithStats() {
        restartConfigWithStats();
    }

    /// <summary>
    /// Replaces all six arrays with fresh zeroed ones, so a call clears the action counts as well
    /// as the mineral counts.
    /// </summary>
    public void restartConfigWithStats() {
		// ZERo mine
		worldMineralStats0 = new long[50];
        worldMineralStats1 = new long[50];
        worldMineralStats2 = new long[50];
        worldMineralStats3 = new long[50];

        for (int i=0; i<worldMineralStats0.Length; i++){
            worldMineralStats0[i] = 0;
            worldMineralStats1[i] = 0;
            worldMineralStats2[i] = 0;
            worldMineralStats3[i] = 0;
        }

        actionStats = new long[50];
        actionUsedStats = new long[50];

        for (int i=0; i<actionStats.Length; i++){
            actionStats[i] = 0;
            actionUsedStats[i] = 0;
        }
    }

    public void updateBoughtActionFor(int actionType) {
        // A missing array or an out-of-range index makes the call a no-op; e.g. actionType 50 is
        // ignored.
        if(actionType < 0 || actionStats == null || actionType >= actionStats.Length) return;
        actionStats[actionType] += 1;
    }

    public void updateUsedActionFor(int actionType) {
        if(actionType < 0 || actionUsedStats == null || actionType >= actionUsedStats.Length) return;
        actionUsedStats[actionType] += 1;
    }

    public void updateMineralFor(MineralType minType, int world) {
        if( (byte)minType < 0 || (byte)minType > 51) return;
        try {
            // A null or empty world 0 array triggers a full reset before counting, which also
            // wipes the action statistics.
            if(worldMineralStats0 == null || worldMineralStats0.Length == 0) restartConfigWithStats();
            int min = (byte)minType;
            // Worlds other than 0 to 3 are ignored, and any exception in the block is swallowed,
            // so a failed update leaves the counts unchanged.
            if(world == 0) worldMineralStats0[min] +=1;
            else if(world == 1) worldMineralStats1[min] +=1;
            else if(world == 2) worldMineralStats2[min] +=1;
            else if(world == 3) worldMineralStats3[min] +=1;
        } catch { }
    }

    public long getMineralFor(MineralType minType, int world) {
        if( (byte)minType < 0 || (byte)minType > 51) return -1;
        if(worldMineralStats0 == null || worldMineralStats0.Length == 0) restartConfigWithStats();
        int min = (byte)minType;
        if(world == 0) return GameData.getLong(worldMineralStats0, min);
        else if(world == 1) return GameData.getLong(worldMineralStats1, min);
        else if(world == 2) return GameData.getLong(worldMineralStats2, min);
        else if(world == 3) return GameData.getLong(worldMineralStats3, min);
        // Reached only for a world outside 0 to 3; -1 marks that case, as it does a mineral above
        // 51, so callers can't tell the two apart.
        return -1;
    }

    /// <summary>
    /// Logs only world 0, one line per index, with the index cast back to MineralType and followed
    /// by its count.
    /// </summary>
    public void logStatistics() {
        string info = TORVOROUtils.emptyString;
        for(int i=0; i < worldMineralStats0.Length; i++) {
            info += TORVOROUtils.emptyString + (MineralType)(byte)i + " " + worldMineralStats0[i] + "\n";
        }
        TORVORO.d(info);
    }
}
