/*
 * Map version of a player. createPlayerAs loads the digger_<diggerID> prefab under this transform
 * at 95% scale. It removes its collision, action-check and movement components plus the digger
 * child's Animator and animation driver, then attaches PlayerForUI to drive the Spine skeleton.
 * The other Player overrides do nothing here.
 */
using UnityEngine;
using Spine.Unity;

public class PlayerInMap : Player
{
    /// <summary>
    /// create player
    /// </summary>
    public override void createPlayerAs(int playerIDNew, int diggerID)
    {
        try
        {
            GameObject player = Instantiate(Resources.Load("Players/digger_" + diggerID, typeof(GameObject))) as GameObject;
            player.transform.SetParent(this.transform);
            player.transform.localPosition = Vector3.zero;
            player.transform.localScale = new Vector3(0.95f, 0.95f, 1f);
            player.SetActive(true);
            this.playerID = playerIDNew;
            Destroy(player.GetComponent<PlayerCheckCollision>());
            Destroy(player.GetComponent<PlayerActionChecker>());
            Destroy(player.GetComponent<DiggerMove>());
            GameObject digger = player.transform.Find("digger").gameObject;
            Destroy(digger.GetComponent<Animator>());
            Destroy(digger.GetComponent<DiggerAnimations>());

            PlayerForUI playerForUi = player.AddComponent<PlayerForUI>();
            playerForUi.createPlayer(digger.GetComponent<SkeletonAnimation>());
        }
        catch
        {
            // Any failure, such as a missing prefab or a missing child named digger, is only
            // logged with the player id.
            TORVORO.e("createPlayerAs for map - Player doesn't exist! - " + playerIDNew);
        }
    }

    public override void startPlayerWithParticle(PlayerParticleTypes id)
    {
    }
    public override void initializePlayer()
    {
    }

    public override void restartPlayer(SaveWorld worldSave, Vector2 playerNewPosition)
    {

    }
}
