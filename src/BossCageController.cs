/*
 * Detects when the player has dug below a fixed depth into the boss area, starts the boss fight
 * there, and resets the boss and the cage entrance cell once the player climbs back out. Awake
 * runs first: on maps without a beat-boss goal it destroys its object, otherwise it registers the
 * static instance, places the platform, and loads the boss and six falling stones from Resources.
 * customUpdate compares the player's field Y with startDeepY and flips isPlayerInCage, which the
 * static isBossMode exposes to other code. isBossAlreadyReset stops resetBoss from running again
 * until playBoss clears it. showRandomFallingFields drops the stones around a column, and
 * restartFallingFields rewinds them.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossCageController : TORVOROCustomTimeRefreshScript
{
    /// <summary>
    /// Set only in Awake after the map check passes; get, isBossMode and getBossController read it,
    /// and the last two return false or null while it is still null.
    /// </summary>
    protected static BossCageController instance = null;
    /// <summary>
    /// Holds BossFallingStone components. Index 0 is always the stone dropped straight at the
    /// target column. It is a non-generic list, so each read needs a cast.
    /// </summary>
    ArrayList fallingStone = new ArrayList();

    /// <summary>
    /// True while the player is below startDeepY. setAsInCageMode can force it true, and then the
    /// next deep tick skips the music change and playBoss.
    /// </summary>
    bool isPlayerInCage;
    Player playerRef;

    BossController bossCtrl;
    public Transform bossStartPos;
    public Transform fallingStoneStartPos;
    public GameObject bossPlatform;
    bool isBossAlreadyReset;
    /// <summary>
    /// Set to -98 in Awake. A player field Y strictly below it counts as being inside the cage.
    /// </summary>
    int startDeepY;

    public void setAsInCageMode()
    {
        isPlayerInCage = true;
    }

    public override void customUpdate()
    {
        // While no player exists yet, fetch it again and treat the player as outside the cage;
        // nothing else runs on that tick.
        if (playerRef == null)
        {
            playerRef = InGameController.getPlayer();
            isPlayerInCage = false;
            return;
        }

        if (playerRef.getPlayerFieldY() < startDeepY)
        {
            // The cell one column right of and one row below the digger restart point is cleared
            // on every tick inside the cage unless it is already digging or empty; resetBoss's
            // delayed callback later fills the same cell. Example: restartX 10 and restartY 98
            // give x 11 and y -99.
            int x = PlayerController.boss().diggerRestartX + 1;
            int y = -PlayerController.boss().diggerRestartY - 1;

            MineralType oldType = GameWorldHelper.getWorld(x, y);
            if (oldType != MineralType.MineralDigging && oldType != MineralType.MineralEmpty)
            {
                GameWorldHelper.updateWorld(MineralType.MineralEmpty, x, y);
            }

            // Only the first deep tick switches to music -10 and starts the boss; later ticks just
            // keep the entrance cell clear.
            if (!isPlayerInCage)
            {
                isPlayerInCage = true;
                FactorySound.factory().playMusic(-10);

                playBoss();
            }
        }
        else
        {
            // Runs on every tick above the threshold. resetBoss returns early after the first
            // call, but the scene music is requested again on each tick.
            isPlayerInCage = false;
            resetBoss();
            FactorySound.factory().playMusic(SceneManager.GetActiveScene().buildIndex);
        }
    }

    private void resetBoss()
    {
        if (isBossAlreadyReset)
        {   // if boss was already reset, there is no need to reset again
            return;
        }
        TORVORO.i("Outside boss cage");
        isBossAlreadyReset = true;

        bossCtrl.restartBoss(bossStartPos);
        // After a delay of 150, the entrance cell is sealed again unless the player is back in the
        // cage. It becomes an immortal base cell if the boss was killed, otherwise ground only.
        TORVOROThread.onPostStart(GC.get(), 150, () =>
        {
            if(isBossMode())
            {// if some new player go into cage during death animation or he is in, lets not reset cage map
                return;
            }

            int x = PlayerController.boss().diggerRestartX + 1;
            int y = -PlayerController.boss().diggerRestartY - 1;

            if(PlayerController.world().getBossData().wasBossKilled)
            {
                GameWorldHelper.updateWorld(MineralType.MineralImmortal_Base, x, y);
            } else
            {
                GameWorldHelper.updateWorld(MineralType.MineralGroundOnly, x, y);
            }
            
        });
    }   

    private void playBoss()
    {
        // Clearing the flag lets the next exit from the cage perform a full reset again.
        isBossAlreadyReset = false;
        
        bossCtrl.startBoss();
    }

    public static BossCageController get()
    {
        return BossCageController.instance;
    }

    void Awake()
    {
        // The object is destroyed before instance is set, so instance stays null and isBossMode
        // reports false on maps without the beat-boss goal.
        if (!checkIfThisIsCorrectMap())
        {
            Destroy(this.gameObject);
            return;
        }
        BossCageController.instance = this;
        TORVORO.d("====== Creating " + this.GetType().Name + " instance =====");

        startDeepY = -98;
        updateNumberPerSecond = 1;

        Vector2 vec = WorldRandomizerUtils.getBossCagePosition();
        vec = GameWorld.getRecountedFieldPos((int)(vec.x), (int)(vec.y));

        // The platform goes 5 units to the left of the recounted cage field position.
        bossPlatform.transform.position = new Vector3(vec.x - 5,vec.y , 0);
        bossPlatform.SetActive(true);

        createBossFromResources();
        createFallingFields();
    }

    void Start()
    {
        playerRef = InGameController.getPlayer();

        // Start runs after Awake has created bossCtrl, so this first reset can restart the boss
        // and seal the entrance cell at scene start.
        resetBoss();
    }

    private bool checkIfThisIsCorrectMap()
    {
        WorldData wd = GameData.getWorldPartFor(PlayerController.world().worldPart);
        if (wd == null || wd.availableGoals == null)
        {
            return false;
        }

        // Returns true as soon as any goal has type Goal_Beat_Boss. A world with no data or no
        // goals is not a boss map.
        for (int i = 0; i < wd.availableGoals.Length; i++)
        {
            if (wd.getGoalFor(i).type == GameIds.Goal_Beat_Boss)
            {
                return true;
            }
        }

        return false;
    }

    private void createBossFromResources()
    {
        try
        {
            // The prefab path is built from the world number. If no prefab is found, Instantiate
            // throws, the catch logs the world, and bossCtrl stays null.
            GameObject bossObj = Instantiate(Resources.Load("Bosses/boss_world_" + PlayerController.world().world, typeof(GameObject))) as GameObject;
            bossObj.transform.SetParent(this.transform);
            bossObj.transform.localScale = new Vector3(1, 1, 1);

            // The local position is taken from bossStartPos's world position.
            bossObj.transform.localPosition = bossStartPos.position;
            bossObj.SetActive(true);
            bossObj.name = "Boss";

            bossCtrl = bossObj.GetComponent<BossController>();
            bossCtrl.setParentController(this);
        }
        catch
        {
            TORVORO.e( "createBossFromResources - Boss doesn't exist! - " + PlayerController.world().world );
        }
    }

    private void createFallingFields()
    {
        try
        {
            // Creates six stones, each parked at local (10, 0, 1) under fallingStoneStartPos. If
            // loading fails partway, the stones already added stay in the list.
            for (int i = 0; i < 6; i++)
            {
                GameObject fallingStoneObj = Instantiate(Resources.Load("Bosses/fallingStone", typeof(GameObject))) as GameObject;

                fallingStoneObj.transform.SetParent(fallingStoneStartPos);
                fallingStoneObj.transform.localScale = new Vector3(1, 1, 1);
                fallingStoneObj.transform.localPosition = new Vector3(10, 0, 1);
                fallingStoneObj.SetActive(true);

                BossFallingStone fallingStoneObjScript = fallingStoneObj.GetComponent<BossFallingStone>();
                fallingStone.Add(fallingStoneObjScript);
            }
        }
        catch{
            TORVORO.e("createFallingFields - wrong path to falling stone resources");
        }
    }

    public void restartFallingFields()
    {
        for (int i = 0; i < fallingStone.Count; i++)
        {
            BossFallingStone fallingStoneObj = (BossFallingStone)fallingStone[i];
            // Each stone returns to the local origin and gets z order i+1, so the stones use
            // orders 1 to 6 before being destroyed.
            fallingStoneObj.transform.localPosition = new Vector3(0, 0, 1);
            fallingStoneObj.setZOrder(i+1);
            fallingStoneObj.destroyStone();
        }
    }

    public void showRandomFallingFields(int pX)
    {
        // The first stone falls at once at pX. An empty list makes this index throw
        // ArgumentOutOfRangeException.
        BossFallingStone firstFallingStoneObj = (BossFallingStone)fallingStone[0];
        firstFallingStoneObj.transform.localPosition = new Vector3(pX, 0, 1);
        firstFallingStoneObj.go();

        for (int i = 1; i < fallingStone.Count; i++)
        {
            BossFallingStone fallingStoneObj = (BossFallingStone)fallingStone[i];

            // Random.Range with ints excludes the maximum, so each stone lands between pX-6 and
            // pX+5. Stone i falls after 10+10*i, for example stone 1 at 20 and stone 5 at 60.
            int newPlayerX = Random.Range(pX - 6, pX + 6);
            fallingStoneObj.transform.localPosition = new Vector3(newPlayerX, 0, 1);
            TORVOROSyncThread.onPostStart(10 + 10 * i, () =>
            {
                fallingStoneObj.go();
            });

        }
    }

    public static bool isBossMode()
    {
        if (instance == null)
        {
            return false;
        }
        return instance.isPlayerInCage;
    }

    public static BossController getBossController()
    {
        if (instance == null)
        {
            return null;
        }
        return instance.bossCtrl;
    }
}
