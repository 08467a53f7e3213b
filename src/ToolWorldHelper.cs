/// <summary>
/// The map viewer's read of a cell: the run shown by ToolsMap, with GameWorldHelper's coordinates.
/// </summary>
public static class ToolWorldHelper {
	public static MineralType getMapWorldField(int x, int y) {
		return GameWorldHelper.getWorldField(ToolsMap.getMap().activeWorld, x, y);
	}
}
