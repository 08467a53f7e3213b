/*
 * Holds a two-part daily reward as id/count pairs and maps either part's id to a shared sprite for
 * display; create fills both pairs in one call.
 */
using UnityEngine;

public class DailyRewardObject
{
    public long rewardFirst;
    public long rewardSecond;
    public GameIds rewardIdsFirst;
    public GameIds rewardIdsSecond;


    public DailyRewardObject() {  }


    /// <summary>
    /// Stores counts exactly as passed, without checking them.
    /// </summary>
    public static DailyRewardObject create(GameIds idFirst, long countFirst, GameIds idSec, long countSec)
    {
        DailyRewardObject res = new DailyRewardObject();

        res.rewardFirst = countFirst;
        res.rewardIdsFirst = idFirst;

        res.rewardSecond = countSec;
        res.rewardIdsSecond = idSec;

        return res;
    }
    /// <summary>
    /// Any false flag selects the second pair.
    /// </summary>
    public Sprite getRewardImage(bool isFirst)
    {
        if ( isFirst )
        {
            return _getRewardImage(rewardIdsFirst);
        }
        return _getRewardImage(rewardIdsSecond);
    }
    private Sprite _getRewardImage(GameIds rewIds)
    {
        if (rewIds == GameIds.Ico_Diamonds)
        {
            return GlobalSprites.factory().getDiamond();
        }
        if (rewIds == GameIds.Ico_Wood)
        {
            return GlobalSprites.factory().getWood();
        }
        if (rewIds == GameIds.Ico_Coins )
        {
            return GlobalSprites.factory().getMoney();
        }

        // Any id other than the three icon ids yields null, so callers must allow for a missing
        // image.
        return null;
    }
}
