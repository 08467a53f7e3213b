/*
 * Builds a new single-player save. It fills a 100 by 1000 byte grid, stored row by row, with cell
 * codes. newGame creates the SaveWorld, then createLists sorts the world part's minerals and
 * obstacles into lists and loads five dice thresholds; both must be ready before
 * randomForPartWorld runs. Each cell below the top four rows gets one roll from 1 to 1000, and the
 * threshold band it falls in picks a list. getFromList then picks an entry and checks it against
 * chance and depth. After that the grid is changed in a fixed order: the base areas are cut out,
 * then the boss cage is built, then the puzzles are placed. Each later step overwrites what the
 * earlier ones wrote.
 */
using System;
using System.Collections;
using UnityEngine;

public class WorldRandomizerUtils
{
    /// <summary>
    /// Cell codes written straight into worldArray. FirstSpecialMapType splits non-mineral entries
    /// into special and treasure lists.
    /// </summary>
    private const byte FieldEmpty = 249;
    private const byte FieldGround = 251;
    private const byte FieldPuzzle = 51;
    private const byte FieldCageWall = 110;
    private const int FirstSpecialMapType = 46;

    ArrayList mineralList = null;
    ArrayList treasureList = null;
    ArrayList obstacleList = null;
    ArrayList specialList = null;

    /// <summary>
    /// Roll thresholds in descending order from createLists. A roll above one of them picks that
    /// band. If a later value is larger than an earlier one, its band can never be hit.
    /// </summary>
    private int specialMin;
    private int treasureMin;
    private int mineralMin;
    private int emptyMin;
    private int obstacleMin;

    /// <summary>
    /// The enum and int arguments are cast to byte, so values above 255 wrap around.
    /// </summary>
    public static SaveWorld newGame(World worldID, int worldPart, MapWorldType mapWorldType, int diggerID)
    {
        SaveWorld aWorld = new SaveWorld();
        aWorld.restartData();
        aWorld.world = (byte)worldID;
        aWorld.mapWorldType = (byte)mapWorldType;
        aWorld.diggerSettingsId = (byte)diggerID;
        aWorld.worldPart = (byte)worldPart;

        WorldRandomizerUtils worldRandomizer = new WorldRandomizerUtils();
        WorldData worldData = GameData.getWorldPartFor(worldPart);
        // Must come before randomForPartWorld, because the lists and thresholds it sets are read
        // for every cell.
        worldRandomizer.createLists(worldData);

        worldRandomizer.randomForPartWorld(aWorld);

        return aWorld;
    }

    private void randomForPartWorld(SaveWorld activeWorld)
    {
        // Fixed size of 100 columns by 1000 rows. randomBases is called before the grid exists, so
        // it can only set base data and not cells.
        activeWorld.xSize = 100;
        activeWorld.ySize = 1000;
        activeWorld.randomBases();

        activeWorld.worldArray = new byte[activeWorld.xSize * activeWorld.ySize];

        // x is a flat index and not a column. Row 0 is empty, rows 1 to 3 are solid ground, and
        // every cell from index 400 on is rolled.
        for (int x = 0; x < activeWorld.worldArray.Length; x++)
        {
            if (x < activeWorld.xSize)
            {
                activeWorld.worldArray[x] = FieldEmpty;
            }
            else if (x < activeWorld.xSize * 4)
            {
                activeWorld.worldArray[x] = FieldGround;
            }
            else
            {
                // Integer division gives the row number as depth, e.g. index 4250 is row 42.
                float t = x / activeWorld.xSize;
                int deep = (int)t;

                // With the default thresholds, a roll of 996–1000 picks special (5 in 1000),
                // 988–995 treasure, 821–987 mineral, 751–820 empty, 451–750 obstacle, and 1–450
                // ground. A roll of 900 therefore picks from the mineral list.
                int rnd = UnityEngine.Random.Range(1, 1001);

                if (rnd > specialMin)
                {
                    activeWorld.worldArray[x] = getFromList(deep, specialList);
                }
                else if (rnd > treasureMin)
                {
                    activeWorld.worldArray[x] = getFromList(deep, treasureList);
                }
                else if (rnd > mineralMin)
                {
                    activeWorld.worldArray[x] = getFromList(deep, mineralList);
                }
                else if (rnd > emptyMin)
                {
                    activeWorld.worldArray[x] = FieldEmpty;
                }
                else if (rnd > obstacleMin)
                {
                    activeWorld.worldArray[x] = getFromList(deep, obstacleList);
                }
                else
                {
                    activeWorld.worldArray[x] = FieldGround;
                }
            }
        }

        // Runs after the random fill so base areas overwrite it. The cage then overwrites rows 99
        // to 112, and puzzles are placed last.
        prepareBasePositions(activeWorld);
        createBossCage(activeWorld);
        randomPuzzles(activeWorld);
    }

    /// <summary>
    /// Places puzzle pieces at random positions of the map.
    /// </summary>
    private void randomPuzzles(SaveWorld activeWorld)
    {
        int puzzlesCount = GC.game().getNumberOfPuzzleToUnlock();

        // At most 25 pieces are placed, whatever count the game asks for.
        if (puzzlesCount > 25)
        {
            puzzlesCount = 25;
        }

        TORVORO.i("Number of puzzles to unlock " + puzzlesCount);

        for (int i = 0; i < puzzlesCount; i++)
        {
            // Columns 5 to 94 and rows 200 to 994, because the upper bound is excluded. These rows
            // lie below the boss cage rows. Two picks can land on the same cell, and that cell
            // then holds one piece.
            int px = UnityEngine.Random.Range(5, activeWorld.xSize - 5);
            int py = UnityEngine.Random.Range(200, activeWorld.ySize - 5);
            int index = activeWorld.xSize * py + px;
            activeWorld.worldArray[index] = FieldPuzzle;
        }
    }

    private void prepareBasePositions(SaveWorld activeWorld)
    {
        // baseBuildings is read at indexes 0 to 4. When worldPart is 10, the loop returns at i =
        // 1, but only after index 1 has been read, so only base 0 is prepared.
        for (int i = 0; i < 5; i++)
        {
            BuildData actBase = activeWorld.baseBuildings[i];

            int ppx = actBase.baseTeleportX;
            int ppy = actBase.baseTeleportY;

            if (activeWorld.worldPart == 10 && i > 0)
            {
                return;
            }

            // set bedrock under base

            if (i == 0)
            {
                GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralImmortal_Base, ppx - 1, ppy + 1);
            }
            // A row of four immortal cells, from ppx-2 to ppx+1, one row below the teleport row
            // ppy.
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralImmortal_Base, ppx - 2, ppy + 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralImmortal_Base, ppx - 1, ppy + 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralImmortal_Base, ppx, ppy + 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralImmortal_Base, ppx + 1, ppy + 1);

            // empty base
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 2, ppy);
            // Clears a 4 by 3 block, columns ppx-2 to ppx+1 and rows ppy-2 to ppy, above that
            // floor.
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 1, ppy);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx, ppy);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx + 1, ppy);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 2, ppy - 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 1, ppy - 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx, ppy - 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx + 1, ppy - 1);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 2, ppy - 2);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx - 1, ppy - 2);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx, ppy - 2);
            GameWorldHelper.mapPreparationUpdate(activeWorld, MineralType.MineralBaseEmpty, ppx + 1, ppy - 2);
        }

    }

    /// <summary>
    /// Returns mineral id.
    /// </summary>
    private byte getFromList(int deep, ArrayList list)
    {
        if (list == null || list.Count == 0)
        {
            return FieldGround;
        }

        // The int overload gives 0 to 99. A percent of 100 therefore always passes, and 0 never
        // does.
        float chance = UnityEngine.Random.Range(0, 100);

        if (list.Count == 1)
        {
            RandomizerData rdata = (RandomizerData)list[0];

            // Depth must lie strictly between fromDepth and toDepth, so entry rows equal to either
            // bound get ground.
            if (chance < rdata.avabilityPercent && rdata.fromDepth < deep && rdata.toDepth > deep)
            {
                return (byte)rdata.typeOfDataForMap;
            }

            return FieldGround;
            
        }

        // Picks one entry at random. If its chance or depth check fails, the cell becomes ground
        // and no other entry is tried.
        int index = UnityEngine.Random.Range(0, list.Count);
        
        RandomizerData data = (RandomizerData)list[index];

        if (chance < data.avabilityPercent && data.fromDepth < deep && data.toDepth > deep)
        {
            return (byte)data.typeOfDataForMap;
        }
        
        return FieldGround;
    }

    /// <summary>
    /// Creates and prepare all lists for random.
    /// </summary>
    private void createLists(WorldData wd)
    {
        mineralList = new ArrayList();
        treasureList = new ArrayList();
        specialList = new ArrayList();
        obstacleList = new ArrayList();

        for (int i = 0; i < wd.availableMinerals.Length; i++)
        {
            RandomizerData data = wd.availableMinerals[i];

            if (data.isMineral)
            {
                mineralList.Add(data);
            }
            else if (data.typeOfDataForMap >= FirstSpecialMapType)
            {
                specialList.Add(data);
            }
            else
            {
                treasureList.Add(data);
            }
        }

        for (int i = 0; i < wd.availableObstacles.Length; i++)
        {
            obstacleList.Add(wd.availableObstacles[i]);
        }

        // With no rangeOfTypes, the built-in thresholds 995, 987, 820, 750 and 450 are used.
        // Otherwise the first five entries are read in the same order.
        if (wd.rangeOfTypes == null)
        {
            specialMin = 995;
            treasureMin = 987;
            mineralMin = 820;
            emptyMin = 750;
            obstacleMin = 450;
        }
        else
        {
            specialMin = wd.rangeOfTypes[0];
            treasureMin = wd.rangeOfTypes[1];
            mineralMin = wd.rangeOfTypes[2];
            emptyMin = wd.rangeOfTypes[3];
            obstacleMin = wd.rangeOfTypes[4];
        }
    }

    /// <summary>
    /// Builds the boss cage in boss worlds.
    /// </summary>
    private void createBossCage(SaveWorld activeWorld)
    {
        if (!activeWorld.isBossWorld())
        {
            return;
        }

        // The cage's empty inside spans columns 5 to 35 and rows 100 to 106.
        int cageTop = 100;
        int cageBottom = cageTop + 6;
        int cageLeft = 5;
        int cageRight = 35;
        int startIndex = (cageTop - 1) * activeWorld.xSize;

        // Walks the grid from the start of row 99, the row just above the cage.
        for (int i = startIndex; i < activeWorld.worldArray.Length; i++)
        {
            float row = i / activeWorld.xSize;
            int column = i % activeWorld.xSize;

            // Row 99 becomes all wall except column 5, which is set to ground and makes the one
            // way in.
            if ((int)row <= cageTop - 1)
            {
                if (column == cageLeft)
                {
                    activeWorld.worldArray[i] = FieldGround;
                }
                else
                {
                    activeWorld.worldArray[i] = FieldCageWall;
                }
            }
            else
            {
                // In rows below 99, columns 5 to 35 are empty down to row 106 and wall after that.
                // Every other column is wall.
                if (column >= cageLeft && column <= cageRight)
                {
                    if (row <= cageBottom)
                    {
                        activeWorld.worldArray[i] = FieldEmpty;
                    }
                    else
                    {
                        activeWorld.worldArray[i] = FieldCageWall;
                    }
                }
                else
                {
                    activeWorld.worldArray[i] = FieldCageWall;
                }

                // Stops at the last column of row 112, so rows 107 to 112 form a full wall floor.
                if (row > cageBottom + 5 && column == activeWorld.xSize - 1)
                {
                    break;
                }
            }
        }

        // The boss data is placed at column 4, row 98, just left of and above the cage.
        activeWorld.createBossData(cageLeft - 1, cageTop - 2);
    }

    /// <summary>
    /// Repeats the cage constants from createBossCage and returns column 5 and bottom row 106. The
    /// two must be changed together.
    /// </summary>
    public static Vector2 getBossCagePosition()
    {
        int cageTop = 100;
        int cageBottom = cageTop + 6;
        return new Vector2(5f, cageBottom);
    }

    /// <summary>
    /// A fixed 30 by 6 size. It is not computed from the cage bounds used in createBossCage.
    /// </summary>
    public static Vector2 getBossCageSize()
    {
        return new Vector2(30f, 6f);
    }
}
