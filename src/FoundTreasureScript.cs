/*
 * Shows one found-item popup. Each public play method picks a sprite for the item and passes the
 * caption to playAnimation, which activates the GameObject and plays its Animation. stopAnimations
 * stops it and hides the object again. InGameAnimControllerScript treats an inactive instance as
 * free for reuse.
 */
using UnityEngine;

public class FoundTreasureScript : MonoBehaviour
{
	public void playAnimationTreasure(MineralType treasureType, string textToShow)
	{
		// Treasure sprites are indexed by the type's byte value minus 31.
		this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getTreasure((byte)treasureType - 31);
		this.playAnimation(textToShow);
	}

	public void playAnimationMineral(MineralType mineralType, string textToShow)
	{
		this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getMineral((byte)mineralType);
		this.playAnimation(textToShow);
	}

	public void playAnimationSpecial(MineralType mineralType, string textToShow)
	{
		// Four special values get dedicated sprites (puzzle, diamond, pills, wood); any other
		// value falls through to getSpecial by its byte value.
		if (mineralType == MineralType.Mineral_Special_Treasure_6)
		{
			this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getPuzzle();
		}
		else if (mineralType == MineralType.Mineral_Special_Treasure_1)
		{
			this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getDiamond();
		}
		else if (mineralType == MineralType.Mineral_Special_Treasure_2)
		{
			this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getPills();
		}
		else if (mineralType == MineralType.Mineral_Special_Treasure_3)
		{
			this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getWood();
		}
		else
		{
			this.treasureSprite.sprite2D = FactoryWorldEarthSprite.factory().getSpecial((byte)mineralType);
		}
		this.playAnimation(textToShow);
	}

	private void playAnimation(string textToShow)
	{
		// The Animation component is fetched lazily here and in stopAnimations, so either may be
		// called first.
		if (this.treasureAnimation == null)
		{
			this.treasureAnimation = base.GetComponent<Animation>();
		}
		this.lText.text = textToShow;
		base.gameObject.SetActive(true);
		this.treasureAnimation.Play();
	}

	public void stopAnimations()
	{
		if (this.treasureAnimation == null)
		{
			this.treasureAnimation = base.GetComponent<Animation>();
		}
		this.treasureAnimation.Stop();
		base.gameObject.SetActive(false);
	}

	public UILabel lText;

	public UI2DSprite treasureSprite;

	private Animation treasureAnimation;
}
