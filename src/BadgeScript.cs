using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notification dot on a city button (this object). It shows while its condition holds and the player has not
/// opened that button since the game started.
/// </summary>
public class BadgeScript : MonoBehaviour
{
	public BadgeType badgeType;

	private static HashSet<BadgeType> seenBadges = new HashSet<BadgeType>();

	public void checkBadge() {
		gameObject.SetActive(!seenBadges.Contains(badgeType) && isConditionMet());
	}

	/// <summary>The player opened the button: the dot goes away until the next start.</summary>
	public void selectedBadge() {
		seenBadges.Add(badgeType);
		gameObject.SetActive(false);
	}

	/// <summary>A new start: every dot may show again.</summary>
	public static void clearAllBadges() {
		seenBadges.Clear();
	}

	private bool isConditionMet() {
		if(badgeType == BadgeType.BadgeFreeMoney) {
			return GC.game().isFreeRewardAvailableFor(0);
		}
		if(badgeType == BadgeType.BadgeRewards) {
			return GC.game().isRewardAvailable();
		}
		return true;
	}
}
