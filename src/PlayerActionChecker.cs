/*
 * Forwards trigger contacts to the owning Player. Entering a hazard trigger calls the matching hit
 * method, with a hit sound for gas, electricity, lava and boss attack areas. Staying in or leaving
 * a teleport trigger switches the teleport UI on or off. Tags are compared as string hash codes
 * computed once per instance.
 */
using UnityEngine;

public class PlayerActionChecker : MonoBehaviour {

	private Player parentPlayer;
	
	/// <summary>
	/// The codes come from the same strings as the collider tags, so equal tags give equal codes
	/// and each contact needs only integer comparisons.
	/// </summary>
	private int explosionTag = "explosion".GetHashCode ();
	private int gasTag = "gas_explosion".GetHashCode ();
	private int lawaTag = "lawa_explosion".GetHashCode ();
	private int waterTag = "water_explosion".GetHashCode ();
	private int stoneTag = "stone".GetHashCode ();
	private int teleportTag = "teleport".GetHashCode ();
	private int lightingTag = "lightings_explosion".GetHashCode();
	private int bossAttackPlaceTag = "boss_attack_place".GetHashCode();

	
	/// <summary>
	/// Sets the parent player.
	/// </summary>
	/// <param name="parPlayer">Par player.</param>
	public void setParentPlayer (Player parPlayer) {
	 	parentPlayer = parPlayer;
	}
	
	/// <summary>
	/// Executed if we trigger something
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerEnter2D(Collider2D coll) {
		// Nothing happens until setParentPlayer has been called.
		if (parentPlayer == null) {
			return;
		}
		
		// Only the first matching tag is handled; any other tag, teleport included, is ignored on
		// enter.
		int tagCode = coll.gameObject.tag.GetHashCode();
		
		if (tagCode == explosionTag) {
			parentPlayer.hitToExplosion ();
		} else if (tagCode == stoneTag) {
			parentPlayer.hitToStone (coll.gameObject);
		} else if (tagCode == gasTag) {
			FactorySound.factory().playGasHit();
			parentPlayer.hitToGas ();
		} else  if (lightingTag == tagCode) {
			FactorySound.factory().playElectricityHit();
			parentPlayer.hitToElectricity ();
		} else if (tagCode == lawaTag) {
			FactorySound.factory().playLawaHit();
			parentPlayer.hitToLawa ();
		}  else  if (tagCode == waterTag) {
			parentPlayer.hitToWater();
		} else  if (tagCode == bossAttackPlaceTag) {
			FactorySound.factory().playFallHit();
			parentPlayer.hitToBossAttackPlace(coll.gameObject);
		} 
	}
	
	/// <summary>
	/// Executed if we still triger something
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerStay2D(Collider2D coll) {
		int tagCode = coll.gameObject.tag.GetHashCode();
		if (tagCode == teleportTag ) {
			UIController.updateVisibilityForTeleport (true);
		}
	}
	
	/// <summary>
	/// Executed if we still triger something
	/// </summary>
	/// <param name="coll">Coll.</param>
	void OnTriggerExit2D(Collider2D coll) {
		int tagCode = coll.gameObject.tag.GetHashCode();
		
		if (tagCode == teleportTag ) {
			UIController.updateVisibilityForTeleport (false);
		}
	}
	
}
