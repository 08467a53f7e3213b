using System.Globalization;

/// <summary>
/// The player's currencies and the prices: changing a value by its id, affordability, buying
/// (with the convert dialog or the shop when short), number formats, and the world parts.
/// </summary>
public static class GUtils {

	#region Values
	/// <summary>
	/// Adds value (negative to take) to what the id names: coins, diamonds, pills, wood, experience,
	/// the run's fuel or life, an item (GameIds 200..) or a backpack mineral (ids below 50). None and
	/// 0 change nothing. The counters on screen follow the amounts; callers save.
	/// </summary>
	public static void changeValueFor(GameIds type, long value) {
		if(type == GameIds.None || value == 0) {
			return;
		}
		SaveWorld world = PlayerController.world();
		switch(type) {
		case GameIds.Ico_Coins:
			GC.game().money += value;
			GC.get().refreshCounters();
			return;
		case GameIds.Ico_Diamonds:
			GC.game().diamonds += value;
			GC.get().refreshCounters();
			return;
		case GameIds.Ico_Pills:
			GC.game().pills += value;
			GC.get().refreshCounters();
			return;
		case GameIds.Ico_Wood:
			GC.game().wood += value;
			GC.get().refreshCounters();
			return;
		case GameIds.Ico_Exp:
			if(value > 0) {
				GC.game().increaseUserExperience((int)value);
			}
			return;
		case GameIds.Ico_Fuel:
			if(world != null) {
				world.activeFuel = UnityEngine.Mathf.Clamp(world.activeFuel + value, 0f, PlayerController.get().getMaxFuel());
			}
			return;
		case GameIds.Ico_Life:
			if(world != null) {
				world.activeLife = UnityEngine.Mathf.Clamp(world.activeLife + value, 0f, PlayerController.get().getMaxLife());
			}
			return;
		}
		if(world == null) {
			return;
		}
		if(type >= GameIds.ActionMine) {
			PlayerController.get().addActionNumberForId(type, (int)value);
		} else if((int)type >= 0 && (int)type < 50) {
			if(value > 0) {
				for(long i = 0; i < value; i++) {
					PlayerController.get().addMineralToBackpack((MineralType)(byte)type);
				}
			} else {
				PlayerController.get().removeMineralFromBackpack((int)type, (int)-value);
			}
		}
	}

	public static bool isAwailableForPlayerMoney(long value) {
		return GC.game().money >= value;
	}

	public static bool isAwailableForPlayerDiamonds(long value) {
		return GC.game().diamonds >= value;
	}

	public static bool isAwailableForPlayerWood(long value) {
		return GC.game().wood >= value;
	}

	public static bool isAwailableForPlayerPills(long value) {
		return GC.game().pills >= value;
	}
	#endregion

	#region Buying
	/// <summary>
	/// Pays in coins and returns true. Short of coins, the convert dialog offers the rest in
	/// diamonds and reports to onFinish; false is returned and nothing is spent yet.
	/// </summary>
	public static bool tryToBuyForMoney(long cost, DelegateOnFinishBuying onFinish) {
		if(isAwailableForPlayerMoney(cost)) {
			GC.game().money -= cost;
			return true;
		}
		ConvertDialogUI.create().onShowAs(cost, onFinish);
		return false;
	}

	/// <summary>
	/// Pays in diamonds and returns true; short of diamonds the diamonds shop opens.
	/// </summary>
	public static bool tryToBuyForDiamonds(long cost, DelegateOnFinishBuying onFinish) {
		if(isAwailableForPlayerDiamonds(cost)) {
			GC.game().diamonds -= cost;
			return true;
		}
		openShopTab(0, onFinish);
		return false;
	}

	/// <summary>
	/// Pays in wood and returns true; short of wood the packs shop opens.
	/// </summary>
	public static bool tryToBuyForWoods(long cost, DelegateOnFinishBuying onFinish) {
		if(isAwailableForPlayerWood(cost)) {
			GC.game().wood -= cost;
			return true;
		}
		openShopTab(1, onFinish);
		return false;
	}

	/// <summary>
	/// The shop stands in for the missing amount; the purchase itself is not made, so onFinish
	/// hears false when the shop closes.
	/// </summary>
	private static void openShopTab(int tab, DelegateOnFinishBuying onFinish) {
		GemsGUI.create().onShow().openTab(tab).setDelegate(delegate (int dialogId, TORVORODialogButtonType dialogReturnType) {
			GC.get().refreshCounters();
			if(onFinish != null) {
				onFinish(false);
			}
		});
	}
	#endregion

	#region Formats
	/// <summary>
	/// Thousands grouped with commas: 1234567 gives "1,234,567".
	/// </summary>
	public static string formatMoney(long value) {
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Compact: 9999 stays, 15300 gives "15.3K", 2500000 gives "2.5M".
	/// </summary>
	public static string formatMoneyShort(long value) {
		long abs = System.Math.Abs(value);
		if(abs >= 1000000000L) {
			return (value / 1000000000d).ToString("0.#", CultureInfo.InvariantCulture) + "B";
		}
		if(abs >= 1000000L) {
			return (value / 1000000d).ToString("0.#", CultureInfo.InvariantCulture) + "M";
		}
		if(abs >= 10000L) {
			return (value / 1000d).ToString("0.#", CultureInfo.InvariantCulture) + "K";
		}
		return value.ToString(CultureInfo.InvariantCulture);
	}
	#endregion

	#region Prices
	/// <summary>
	/// Coins for one unit of a mineral or treasure in a world (GLOBAL mineralPrices_&lt;world&gt;),
	/// raised by the active digger's better-mineral-price percent.
	/// </summary>
	public static ulong getMineralValueFor(int mineralId, int world) {
		long price = GC.Data.getIArrayValue("mineralPrices_" + world, mineralId, 0);
		PlayerDiggerSettings digger = GC.digger();
		int percent = GameData.getInt(digger.getData().level_better_mieral_price, digger.getLevelFor(GameIds.Ico_Better_Mineral_Price));
		return (ulong)(price + price * percent / 100);
	}

	/// <summary>
	/// An item's price less the active digger's lower-items-price percent.
	/// </summary>
	public static long getRecountedUpdatePrice(long price) {
		PlayerDiggerSettings digger = GC.digger();
		int percent = GameData.getInt(digger.getData().level_lower_items_price, digger.getLevelFor(GameIds.Ico_Better_Prices));
		return price - price * percent / 100;
	}

	/// <summary>
	/// Coins for the missing fuel (GLOBAL fuelPrice a unit), rounded up.
	/// </summary>
	public static long recountFuelPrice(float missing) {
		return (long)System.Math.Ceiling(missing * GC.Data.getInt("fuelPrice", 1));
	}

	/// <summary>
	/// Coins for the missing life (GLOBAL lifePrice a unit), rounded up.
	/// </summary>
	public static long recountLifePrice(float missing) {
		return (long)System.Math.Ceiling(missing * GC.Data.getInt("lifePrice", 1));
	}
	#endregion

	#region World parts
	public static WorldData getWorldDataFor(int part) {
		return GameData.getWorldPartFor(part);
	}

	public static int getWorldDataSize() {
		return GameData.worldPartArray.Count;
	}

	public static bool isAvailableWorldDataFor(int part) {
		return GameData.getWorldPartFor(part) != null;
	}
	#endregion
}
