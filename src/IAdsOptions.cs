/// <summary>
/// Callbacks for ad endings. The rewarded form reports whether it succeeded.
/// </summary>
public delegate void AdsDelegateEndAds();
public delegate void AdsDelegateEndRewardAds(bool success);
