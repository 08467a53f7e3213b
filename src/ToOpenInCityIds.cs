/// <summary>
/// One-shot request to the city scene, read and reset to DEFAULT by CitySC when the city starts.
/// </summary>
public enum ToOpenInCityIds
{
	DEFAULT = 0,
	OPEN_ADS,
	ACTIVE_PLAYER_CARD
};
