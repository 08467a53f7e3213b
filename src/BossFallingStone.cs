using UnityEngine;

/// <summary>
/// One of the cage's pooled falling stones (Bosses/fallingStone; its collider is tagged
/// "boss_attack_field"). go drops it from where the cage put it; it is put away again when it hits
/// the player or the ground.
/// </summary>
public class BossFallingStone : MonoBehaviour
{
	public SpriteRenderer stoneSprite;

	private Rigidbody2D body;
	private int fieldTag = "field".GetHashCode ();

	private void Awake ()
	{
		body = GetComponent<Rigidbody2D> ();
		body.isKinematic = true;
	}

	public void go ()
	{
		gameObject.SetActive (true);
		body.velocity = Vector2.zero;
		body.isKinematic = false;
	}

	public void destroyStone ()
	{
		body.isKinematic = true;
		body.velocity = Vector2.zero;
		gameObject.SetActive (false);
	}

	public void setZOrder (int z)
	{
		stoneSprite.sortingOrder = z;
	}

	private void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag.GetHashCode () == fieldTag) {
			destroyStone ();
		}
	}
}
