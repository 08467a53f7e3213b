/// <summary>
/// The boss of a boss world: the cell (column, positive row) the digger restarts at in the cage,
/// and whether the boss was beaten.
/// </summary>
[System.Serializable]
public class BossData {
	public int diggerRestartX;
	public int diggerRestartY;
	public bool wasBossKilled;
}
