// Stand-in for the ads network (interstitial and rewarded video). An ad is always ready and
// finishes as soon as it is shown; a rewarded ad is watched to the end.
using UnityEngine;

public static class AdsService
{
    public static bool isReady(bool rewarded)
    {
        return true;
    }

    /// <summary>Shows the ad and returns when it has closed: true when it was watched to the end.</summary>
    public static bool show(bool rewarded)
    {
        Debug.Log("[ads] " + (rewarded ? "rewarded" : "interstitial") + " ad shown");
        return true;
    }
}
