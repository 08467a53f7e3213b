using UnityEngine;

/// <summary>
/// Vairants of badges.
/// </summary>
public enum BadgeType
{
    /// <summary>
    /// Values follow declaration order, so inserting a badge shifts every later one.
    /// </summary>
    BadgeRewards, BadgeDiggers, BadgeDiggerUpdates, BadgeItemsUpdates, BadgeFreeMoney, BadgeDailyMissions, BadgeDaily1, BadgeDaily2, BadgeDaily3, BadgeDaily4, BadgeDaily5
};
