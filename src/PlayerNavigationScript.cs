/*
 * Drives the compass arrow. initPlayerNavigation hides the arrow, sets the GPS and base ranges
 * from the active digger's GPS level, and collects the world's treasure types. updateNavigation
 * either hides everything when no compass mode is set or runs countCompas. countCompas finds a
 * target for the mode, either a base by straight distance or a mineral by ring search on the field
 * grid, and points the arrow at it. It ends the mode on arrival or when nothing is found.
 * lastDistance is shared state set by each search and read to decide arrival.
 */
using UnityEngine;

public class PlayerNavigationScript : MonoBehaviour 
{
    public UILabel tvDistance;
    public GameObject childWithArrow;

    /// <summary>
    /// These defaults hold until an active digger is found. maxRangeOfGPS counts rings of field
    /// cells, while maxRangeOfBase is a world distance.
    /// </summary>
    private int maxRangeOfGPS = 20;
    private float maxRangeOfBase = 20f;

    private MineralType[] GEMS =
    {
        MineralType.Mineral_Special_Treasure_1,
        MineralType.Mineral_Special_Treasure_2,
        MineralType.Mineral_Special_Treasure_3,
    };
    private MineralType[] TREASURE = { };
    private MineralType[] PUZZLE =
    {
        MineralType.Mineral_Special_Treasure_6,
    };

    /// <summary>
    /// Not-found marker, used both as a distance and as a coordinate.
    /// </summary>
    static float UNKNOWN = 9999999f;
    private Vector2 searchingPosition;
    private Vector2 searchingFieldXY;
    private float lastDistance;

	public void initPlayerNavigation()
	{
        childWithArrow.SetActive(false);
        WorldData world = GameData.getWorldPartFor(PlayerController.world().worldPart);
        int diggerId = PlayerController.world().diggerSettingsId;

        PlayerDiggerSettings digger = GC.game().getActiveDigger();
        if (digger != null)
        {
            int gpsLevel = GC.game().getActiveDigger().getLevelFor(GameIds.Ico_GPS_Range);
            maxRangeOfGPS = GC.diggerData(diggerId).level_gps_range[gpsLevel];
            // The base search reaches three times the GPS range, so GPS 20 allows bases within 60.
            maxRangeOfBase = maxRangeOfGPS * 3;
        }

        // Sized by getAvailableTreasuresCount, which must equal the number of available minerals
        // in the chest to bag-of-gold range below; otherwise j runs past the array or leaves
        // default entries.
        TREASURE = new MineralType[world.getAvailableTreasuresCount()];
        int j = 0;
        for (int i = 0; i < world.availableMinerals.Length; i++)
        {
            RandomizerData rd = world.availableMinerals[i];
            if (rd.typeOfDataForMap >= (byte)MineralType.MineralChest && rd.typeOfDataForMap <= (byte)MineralType.MineralBagOfGold2)
            {
                TREASURE[j++] = (MineralType)((byte)rd.typeOfDataForMap);
            }
        }
	}

    public void updateNavigation(Player playerToRec)
    {
        if (PlayerController.world().compasType == CompasType.compasNone)
        {
            // Hides the arrow and label only while the arrow is still showing, and resets
            // lastDistance then.
            if (childWithArrow.activeSelf)
            {
                lastDistance = 0f;
                childWithArrow.SetActive(false);
                tvDistance.gameObject.SetActive(false);
            }
            return;
        }

        countCompas(playerToRec);
    }

    private void countCompas(Player playerToRec)
    {
        int minimalDistanceForHide = 2;
        CompasType compasType = PlayerController.world().compasType;
        // The base modes keep the default threshold of 2; each mode sets searchingPosition and
        // lastDistance through its search.
        if (compasType == CompasType.compasBuildBase)
        {
            searchingPosition = getNearestBase(playerToRec, this.tvDistance, false);
        }
        else if (compasType == CompasType.compasFindNearBase)
        {
            searchingPosition = getNearestBase(playerToRec, this.tvDistance, true);
        }
        else if (compasType == CompasType.compasTeleport)
        {
            searchingPosition = getNearestBase(playerToRec, this.tvDistance, true, true);
        }
        else if (compasType == CompasType.compasFindTreasure)
        {
            searchingPosition = getNearestItem(TREASURE, playerToRec, this.tvDistance);
            minimalDistanceForHide = 2;
        }
        else if (compasType == CompasType.compasFindGems)
        {
            searchingPosition = getNearestItem(GEMS, playerToRec, this.tvDistance);
            minimalDistanceForHide = 2;
        }
        else if (compasType == CompasType.compasFindPuzzle)
        {
            searchingPosition = getNearestItem(PUZZLE, playerToRec, this.tvDistance);
            minimalDistanceForHide = 2;
        }
            
        // Angle in degrees from the player to the target, with 0 pointing along +x. It is set even
        // for a not-found target, before the checks below.
        float angle = Mathf.Atan2(searchingPosition.y - playerToRec.transform.position.y, searchingPosition.x - playerToRec.transform.position.x) * 180 / Mathf.PI;
        childWithArrow.transform.eulerAngles = new Vector3(0, 0, angle);
        // Checked before not-found. A failed search leaves lastDistance at UNKNOWN, so only a real
        // target closer than 2 counts as arrival. Either outcome turns the compass off, clears the
        // label and posts a delayed console message.
        if (Mathf.Abs(lastDistance) < minimalDistanceForHide)
        {
            PlayerController.world().compasType = CompasType.compasNone;
            tvDistance.text = TORVOROUtils.emptyString;
            TORVOROSyncThread.onPostStart(100, () => { ConsoleUtils.onPlayNavigationArrived(); });
        }
        else if ((int)searchingPosition.x == (int)UNKNOWN)
        {
            PlayerController.world().compasType = CompasType.compasNone;
            tvDistance.text = TORVOROUtils.emptyString;
            TORVOROSyncThread.onPostStart(200, () => { ConsoleUtils.onPlayNavigationCantFind(); });
        }
        else
        {
            // turnOnArrow acts only while the arrow is hidden, resetting lastDistance to 0 as it
            // shows it.
            this.turnOnArrow();
        }
    }
    //PRIVATE
    /// <summary>
    /// Get nearest base for compas
    /// </summary>
    private Vector2 getNearestBase(Player playerObj, UILabel tvDistance, bool shouldBeBuilded, bool isTeleport = false)
    {
        // Keeps the closest base whose teleport and built flags match the request and that lies
        // within maxRangeOfBase. With none, both position and lastDistance stay UNKNOWN, and the
        // label briefly prints the marker until countCompas clears it.
        this.lastDistance = UNKNOWN;
        Vector2 nearestPosition = new Vector2(UNKNOWN, UNKNOWN);
        BuildData[] bases = PlayerController.world().getBases();
        if (bases == null)
        {
            return nearestPosition;
        }

        for (int i = 0; i < bases.Length; i++)
        {
            BuildData bd = bases[i];
            // Null entries are skipped. compasBuildBase looks for unbuilt non-teleport bases,
            // compasFindNearBase for built ones, and compasTeleport for built teleports.
            if (bd == null || bd.isTeleport != isTeleport || bd.isBuild != shouldBeBuilded)
            {
                continue;
            }
            Vector2 newPosibleBase = bd.getWorldPosition();
            float nearestDistance = Vector2.Distance(playerObj.transform.position, newPosibleBase);
            if (nearestDistance > this.maxRangeOfBase)
            {
                continue;
            }
            if (nearestDistance < this.lastDistance)
            {
                this.lastDistance = nearestDistance;
                nearestPosition = newPosibleBase;
            }
        }
        if (tvDistance != null)
        {
            tvDistance.text = TORVOROUtils.emptyString + ((int)lastDistance);
        }
        return nearestPosition;
    }

    private Vector2 getNearestItem(MineralType[] minTypeToFind, Player playerObj, UILabel tvDistance)
    {
        this.lastDistance = UNKNOWN;
        Vector2 nearestPosition = new Vector2(UNKNOWN, UNKNOWN);

        // An empty list, as TREASURE is before initPlayerNavigation or in a world without
        // treasures, returns UNKNOWN at once.
        if (minTypeToFind == null || minTypeToFind.Length == 0)
        {
            return nearestPosition;
        }

        int pX = playerObj.getPlayerFieldX();
        int pY = playerObj.getPlayerFieldY();

        // Rings grow outward from radius 1 up to maxRangeOfGPS - 1, so the first hit lies on the
        // nearest square ring, and the player's own cell is never checked. With no hit the label
        // shows the marker.
        for (int r = 1; r < maxRangeOfGPS; r++)
        {
            int[] founded = checkRange(pX, pY, r, minTypeToFind);
            if (founded != null)
            {
                // Cell indices are scaled by worldBoxSize into a world position for the distance
                // and the arrow.
                nearestPosition = new Vector2(GC.worldBoxSize.x * founded[0], GC.worldBoxSize.y * founded[1]);
                lastDistance = Vector2.Distance(playerObj.transform.position, nearestPosition);
                break;
            }
        }
        if (tvDistance != null)
        {
            tvDistance.text = TORVOROUtils.emptyString + ((int)lastDistance);
        }
        return nearestPosition;
    }
    private void turnOnArrow()
    {
        if (childWithArrow.activeSelf)
        {
            return;
        }
        this.lastDistance = 0;
        this.childWithArrow.SetActive(true);
        this.tvDistance.gameObject.SetActive(true);
    }

    /// <summary>
    /// Scans the square ring at distance range around (pX, pY): rows startY and maxY including
    /// corners, then columns startX and maxX without corners. For example, range 1 at (5,5) covers
    /// x 4 to 6 on rows 4 and 6, then (4,5) and (6,5). Returns the first match as {x, y}, or null.
    /// </summary>
    private int[] checkRange(int pX, int pY, int range, MineralType[] MINERAL_TYPE_TO_CHECK)
    {
        int startX = pX - range;
        int startY = pY - range;
        int maxDiameter = range * 2;

        int maxX = maxDiameter + startX;
        int maxY = maxDiameter + startY;

        for (int i = startX; i <= maxX; i++)
        {
            MineralType pType = GameWorldHelper.getWorld(i, startY);
            if (checkIfContains(pType, MINERAL_TYPE_TO_CHECK))
            {
                return new int[] { i, startY };
            }
            pType = GameWorldHelper.getWorld(i, maxY);
            if (checkIfContains(pType, MINERAL_TYPE_TO_CHECK))
            {
                return new int[] { i, maxY };
            }
        }
        for (int i = startY + 1; i < maxY; i++)
        {
            MineralType pType = GameWorldHelper.getWorld(startX, i);
            if (checkIfContains(pType, MINERAL_TYPE_TO_CHECK))
            {
                return new int[] { startX, i };
            }
            pType = GameWorldHelper.getWorld(maxX, i);
            if (checkIfContains(pType, MINERAL_TYPE_TO_CHECK))
            {
                return new int[] { maxX, i };
            }
        }
        return null;
    }

    private bool checkIfContains(MineralType checkingItem, MineralType[] minTypeToFind)
    {
        for (int i = 0; i < minTypeToFind.Length; i++)
        {
            if (checkingItem == minTypeToFind[i])
            {
                return true;
            }
        }
        return false;
    }
}
