/*
 * Turns the digger's physics collisions into damage. Hard landings on field blocks become fall
 * damage, and boss contact deals boss damage at most once per 300 ms. Boss attack fields are
 * passed straight on. The Player is looked up from InGameController the first time it is needed.
 */
using UnityEngine;

public class PlayerCheckCollision : MonoBehaviour {

	private bool isWaiting;

	private Player parentPlayer;
	private int fieldTag = "field".GetHashCode ();
	private int bossTag = "boss".GetHashCode ();
	private int bossFieldTag = "boss_attack_field".GetHashCode ();
	
	void OnCollisionEnter2D(Collision2D coll) {
		if (parentPlayer == null) {
			parentPlayer = InGameController.getPlayer();
			if (parentPlayer == null) {
				return;
			}
		}
		
		int tagCode = coll.gameObject.tag.GetHashCode();
		
		if (tagCode == fieldTag ) {
			if (isWaiting) {
				return;
			}
			float velocityY = coll.relativeVelocity.y;
			
			// Only impacts with a relative vertical speed of 7 or more count; for example, 12
			// gives a velMod of 8.
			if (velocityY < 7) {
				return;
			}
			
			checkHitCollition ((int)Mathf.Abs (velocityY - 4));
		} else if (tagCode == bossTag) {
			// Boss contact on enter goes through the stay handler, so its 300 ms limit applies
			// there too.
			OnCollisionStay2D (coll);
		} else if (tagCode == bossFieldTag) {
			parentPlayer.hitToBossField (coll.gameObject);
		}
	}
	
	private bool isWaitingBossHit;
	
	void OnCollisionStay2D(Collision2D coll) {
		if (isWaitingBossHit) {
			return;
		}
		
		int tagCode = coll.gameObject.tag.GetHashCode();
		
		if (tagCode == bossTag ) {
			if (parentPlayer == null) {
				parentPlayer = InGameController.getPlayer();
				if (parentPlayer == null) {
					return;
				}
			}
			isWaitingBossHit = true;
			
			parentPlayer.hitToBoss (coll.gameObject);
			
			TORVOROSyncThread.onPostStart(300, delegate() {
				isWaitingBossHit = false;
			});
		}
	}
	
    /// <summary>
    /// Checks the hit collition.
    /// </summary>
    /// <param name="velMod">Velocity of collision. Relative.</param>
    private void checkHitCollition (float velMod) {
 		int velModInt = (int)(velMod);

        if (velModInt < 0 || isWaiting) {
            return;
        }
		isWaiting = true;
		// Starts a 400 ms cooldown in which further landings are ignored and GC's
		// blockControllAfterHit flag stays raised.
		GC.get().blockControllAfterHit  = true;
		
		if (parentPlayer == null) {
			parentPlayer = InGameController.getPlayer();
			if (parentPlayer == null) {
				return;
			}
		}
		
        //If we going slow. Velocity is less that 7 points.
		float damageMultiply = 1.5f;
		
        // velMod under 7 gives a multiplier of 0.1, 7 to 10 gives 0.3, 11 to 14 gives 0.6, and 15
        // or more gives 1.5. For example, 8 gives 8 × -playerSpeedY × 0.3 before hitToGround's own
        // 70% cut.
        if (velModInt < 7) {
			damageMultiply = 0.1f;
        } else if (velModInt < 11) {
			damageMultiply = 0.3f;
        }
        else if (velModInt < 15) {
			damageMultiply = 0.6f;
        }

        parentPlayer.hitToGround(((velModInt) * -Player.playerSpeedY) * damageMultiply);

		TORVOROSyncThread.onPostStart(400, delegate() {
			isWaiting = false;
			GC.get().blockControllAfterHit  = false;
		});
    }

}
