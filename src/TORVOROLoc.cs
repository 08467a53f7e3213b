/// <summary>
/// Short name for the localized texts (TORVOROLocalization).
/// </summary>
public static class TORVOROLoc
{
	public static string Get(string key) {
		return TORVOROLocalization.Get(key);
	}
}
