/// <summary>
/// Set on iOS when a new game starts (true) or a saved one continues (false).
/// </summary>
public static class HeightData {
	public static bool useNewHeightData = false;
}
