/// <summary>
/// State of one day of the daily reward calendar. 0 is a day not reached yet.
/// </summary>
public enum RewardTypes : byte
{
	RewardLocked = 0,
	RewardAvailable = 1,
	RewardClaimed = 2
}
