/*
 * Decides whether an ad may start loading. Reward ads always load and forced ads skip the checks.
 * Other ads load only after enough game sessions and enough time since the last show.
 */
using UnityEngine;

public class GameAds : TORVOROAds {

    #region Unity
    protected override void onAwake() {
        
    }
    #endregion

    #region Open ADS

    protected override bool onPreOpenAds(bool isForceShow, bool isReward)
    {
        // Returning true leaves loading unstarted; every path that starts loading returns false.
        if (isReward) {
            TORVORO.instance().startLoadingADS();

            return false;
        }

        TORVORO.d(">> GAME PLAYS: " + gameSessions);
        /// Check how many sessions was already, from last show 
        if (isForceShow==false)
        {
            if (gameSessions < TORVOROConst.gameSessionToNextAds)
            {
                return true;
            }

            /// Check if user was waiting for enought time 
            long timeInMs = getTimeInMsSinceLastShow();
            if (timeInMs < TORVOROConst.timeBetweenAdsInMs)
            {
                return true;
            }
      
        }
        TORVORO.instance().startLoadingADS();

        return false;
    }

    protected override void onCloseAds() {
        // Closing an ad stops the loading state started in onPreOpenAds.
        TORVORO.instance().stopLoadingADS();

    }

    #endregion

    #region Click 
    public void onClickClosedAds() {
        closeAdsAndCallDelegates();
    }


    #endregion

    #region Access 
    public static new GameAds get() {
	        return (GameAds)_ads;
    }
    #endregion
}
