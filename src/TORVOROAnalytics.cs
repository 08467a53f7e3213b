/// <summary>
/// Game analytics: every event is written to the log.
/// </summary>
public static class TORVOROAnalytics
{
	public static void init() {
		TORVORO.i("Analytics: session started");
	}

	public static void onEvent(string eventName) {
		TORVORO.i("Analytics: " + eventName);
	}

	public static void onEvent(string eventName, long value) {
		TORVORO.i("Analytics: " + eventName + " = " + value);
	}

	public static void onPurchaseEvent(string sku, string kind) {
		TORVORO.i("Analytics: purchase " + sku + " (" + kind + ")");
	}
}
