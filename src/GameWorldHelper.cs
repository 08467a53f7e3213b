/// <summary>
/// Reads and writes the cells of the active run's map. Field coordinates: x is the column, y is
/// minus the row (0 at the surface, lower is deeper). Above the surface is open air; beside and
/// under the map is rock that cannot be dug.
/// </summary>
public static class GameWorldHelper {

	/// <summary>
	/// The cell (x, y) of a map; MineralEmpty above the surface or without a map, MineralImmortal
	/// outside it.
	/// </summary>
	public static MineralType getWorldField(SaveWorld w, int x, int y) {
		if(y >= 0 || w == null || w.worldArray == null) {
			return MineralType.MineralEmpty;
		}
		int row = -y;
		if(x < 0 || x >= w.xSize || row >= w.ySize) {
			return MineralType.MineralImmortal;
		}
		return (MineralType)w.worldArray[row * w.xSize + x];
	}

	public static MineralType getWorld(int x, int y) {
		return getWorldField(PlayerController.world(), x, y);
	}

	/// <summary>
	/// The map scene reads the same map.
	/// </summary>
	public static MineralType getMapWorldField(int x, int y) {
		return getWorldField(PlayerController.world(), x, y);
	}

	/// <summary>
	/// Writes the cell and redraws the mine's tile on it, if the mine is shown. Cells outside the
	/// map are left alone.
	/// </summary>
	public static void updateWorld(MineralType t, int x, int y) {
		SaveWorld w = PlayerController.world();
		if(w == null || w.worldArray == null || y > 0 || x < 0 || x >= w.xSize || -y >= w.ySize) {
			return;
		}
		w.worldArray[-y * w.xSize + x] = (byte)t;
		GameWorld gameWorld = InGameController.getGameWorld();
		if(gameWorld != null) {
			gameWorld.refreshFieldAt(x, y);
		}
	}

	/// <summary>
	/// As updateWorld, but blasts do not touch rock that cannot be destroyed (the cage wall
	/// included).
	/// </summary>
	public static void updateWorldIfNotImmortal(MineralType t, int x, int y) {
		if(isImmortal(getWorld(x, y))) {
			return;
		}
		updateWorld(t, x, y);
	}

	/// <summary>
	/// Rock that neither digging nor blasts remove: the map's edge, base floors, the cage wall.
	/// </summary>
	public static bool isImmortal(MineralType t) {
		return t == MineralType.MineralImmortal || t == MineralType.MineralImmortal_Base || t == MineralType.MineralImmortal2;
	}

	/// <summary>
	/// Nothing solid in the cell: empty, a base room, or a blast that is about to clear.
	/// </summary>
	public static bool isEmptyInWorld(int x, int y) {
		MineralType t = getWorld(x, y);
		return t == MineralType.MineralEmpty || t == MineralType.MineralBaseEmpty || isBlast(t);
	}

	/// <summary>
	/// A stone may fall into the cell: as isEmptyInWorld, but never into a base room.
	/// </summary>
	public static bool isEmptyForStones(int x, int y) {
		MineralType t = getWorld(x, y);
		return t == MineralType.MineralEmpty || isBlast(t);
	}

	private static bool isBlast(MineralType t) {
		return t >= MineralType.MineralExplosion && t <= MineralType.MineralWaterExplosion;
	}

	/// <summary>
	/// Writes one cell while a new map is made; row is positive here.
	/// </summary>
	public static void mapPreparationUpdate(SaveWorld w, MineralType t, int x, int row) {
		if(x < 0 || x >= w.xSize || row < 0 || row >= w.ySize) {
			return;
		}
		w.worldArray[row * w.xSize + x] = (byte)t;
	}
}
