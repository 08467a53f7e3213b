using UnityEngine;

/// <summary>
/// Типы добавленых на карту зданий.
/// </summary>
public enum BuildingInMapType
{
    /// <summary>
    /// BuildingNone is 0, the value of an unset field, and the others count up from it.
    /// </summary>
    BuildingNone = 0,
	BuildingUnavalable, 
	BuildingGemsStore,
	BuildingWorkshop,
	BuildingTeleport,
	BuildingBlacksmith,
	BuildingMarketplace,
	BuildingActionsUpgrades,
    BuildingMine
};
