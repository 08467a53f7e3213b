/*
 * Plays a flying-resource animation. playAnimation maps a game id to a sprite and a slot index,
 * then tweens the sprite toward that slot's target transform and plays the matching end animation.
 * stopAnimations halts all of these and hides the object.
 */
using UnityEngine;

public class GemsFoundAnimScript : MonoBehaviour
{
	public void playAnimation(GameIds idGame)
	{
		// The slot index selects entries in both toGemAnimPos and endElemetAnimation (0 diamonds,
		// 1 pills, 2 coins, 3 wood), so both arrays need at least four entries.
		this.idForAnim = 0;
		if (idGame == GameIds.Ico_Diamonds || idGame == (GameIds)MineralType.Mineral_Special_Treasure_1)
		{
			this.animaterSprite.sprite2D = GlobalSprites.factory().getDiamond();
			this.idForAnim = 0;
		}
		else if (idGame == GameIds.Ico_Pills || idGame == (GameIds)MineralType.Mineral_Special_Treasure_2)
		{
			this.animaterSprite.sprite2D = GlobalSprites.factory().getPills();
			this.idForAnim = 1;
		}
		else if (idGame == GameIds.Ico_Coins)
		{
			this.animaterSprite.sprite2D = GlobalSprites.factory().getMoney();
			this.idForAnim = 2;
		}
		else if (idGame == GameIds.Ico_Wood || idGame == (GameIds)MineralType.Mineral_Special_Treasure_3)
		{
			this.animaterSprite.sprite2D = GlobalSprites.factory().getWood();
			this.idForAnim = 3;
		}
		else
		{
			// An unsupported id hides the object and logs an error instead of animating.
			this.stopAnimations();
			TORVORO.e("Wrong gameId for gems animation: " + idGame);
			return;
		}
		base.gameObject.SetActive(true);
		// The tween target is the slot's local position shifted by 20 on x and offsetY on y, e.g.
		// a slot at (100, 50) gives (120, 395).
		this.gemPositionAnim.to = new Vector3(this.toGemAnimPos[this.idForAnim].localPosition.x + 20f, this.toGemAnimPos[this.idForAnim].localPosition.y + this.offsetY, 0f);
		this.gemPositionAnim.enabled = true;
		this.mineralAnimation.wrapMode = WrapMode.Once;
		this.mineralAnimation.enabled = true;
		this.gemPositionAnim.ResetToBeginning();
		this.gemPositionAnim.PlayForward();
		this.mineralAnimation.Play();
		this.endElemetAnimation[this.idForAnim].Play();
	}

	public void stopAnimations()
	{
		for (int i = 0; i < this.endElemetAnimation.Length; i++)
		{
			this.endElemetAnimation[i].Stop();
		}
		this.mineralAnimation.Stop();
		this.gemPositionAnim.ResetToBeginning();
		this.mineralAnimation.enabled = false;
		this.gemPositionAnim.enabled = false;
		base.gameObject.SetActive(false);
	}

	public Animation[] endElemetAnimation;

	public Transform[] toGemAnimPos;

	private float offsetY = 345f;

	private int idForAnim;

	public TweenPosition gemPositionAnim;

	public Animation mineralAnimation;

	public UI2DSprite animaterSprite;
}
