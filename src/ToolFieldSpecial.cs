/*
 * Shows the overlay for a cell's special mineral type and reports whether the cell should display
 * its special layer. Every check first clears all overlays, then ranges of the MineralType enum
 * choose a mineral or treasure sprite, and single values switch on hazard objects or bomb and mine
 * sprites; some types reach back into parentField to change or hide its ground.
 */
using UnityEngine;

public class ToolFieldSpecial : MonoBehaviour
{
	[HideInInspector]
	public ToolField parentField;

	public GameObject gas;

	public GameObject lawa;

	public GameObject water;

	public GameObject undestructiveBase;

	public GameObject death;

	public GameObject teleport;

	public GameObject holder;

	public GameObject lighting;

	public SpriteRenderer mineralSprite;

	public SpriteRenderer mineSprite;

	public SpriteRenderer bombSprite;

	public bool updateSpecialFieldForNewType(MineralType fieldType)
	{
		resetFieldSpecial();
		// Ranges rely on the declared order of MineralType, so reordering the enum changes which
		// types fall in them.
		if (fieldType >= MineralType.MineralHard && fieldType <= MineralType.MineralSilver)
		{
			mineralSprite.gameObject.SetActive(true);
			mineralSprite.sprite = FactoryWorldEarthSprite.factory().getMineral((byte)fieldType);
			// A missing sprite returns false so the parent hides the special layer.
			if (mineralSprite.sprite == null)
			{
				return false;
			}
			return true;
		}
		if (fieldType >= MineralType.MineralCoin && fieldType <= MineralType.MineralPots2)
		{
			mineralSprite.gameObject.SetActive(true);
			// Treasure lookups use the enum value shifted down by 31.
			mineralSprite.sprite = FactoryWorldEarthSprite.factory().getTreasure((byte)(fieldType - 31));
			if (mineralSprite.sprite == null)
			{
				return false;
			}
			return true;
		}
		if (fieldType == MineralType.MineralWater_0)
		{
			water.SetActive(true);
			return true;
		}
		if (fieldType == MineralType.MineralThunder)
		{
			lighting.SetActive(true);
			return true;
		}
		if (fieldType >= MineralType.MineralLava && fieldType <= MineralType.MineralLavaBg)
		{
			lawa.SetActive(true);
			return true;
		}
		if (fieldType >= MineralType.MineralPoisonGas && fieldType <= MineralType.MineralPoisonGasBg)
		{
			gas.SetActive(true);
			return true;
		}
		if (fieldType == MineralType.MineralImmortal_Base || fieldType == MineralType.MineralImmortal2)
		{
			undestructiveBase.SetActive(true);
			return true;
		}
		if (fieldType == MineralType.MineralDeath)
		{
			// Death hides the parent's ground; this and the stone and bomb branches below need
			// parentField, set in ToolField.initAsField.
			parentField.updateGroundSprite(null);
			death.SetActive(true);
			return true;
		}
		if (fieldType == MineralType.MineralStone_0)
		{
			// Stone only swaps the ground sprite, yet still returns true, so an empty special
			// layer is shown.
			parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
			return true;
		}
		if (fieldType == MineralType.MineralMine_0)
		{
			mineSprite.gameObject.SetActive(true);
			mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(0);
			return true;
		}
		if (fieldType == MineralType.MineralMine_1)
		{
			mineSprite.gameObject.SetActive(true);
			mineSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(1);
			return true;
		}
		if (fieldType == MineralType.MineralExplosionStone_0)
		{
			parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
			bombSprite.gameObject.SetActive(true);
			bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(2);
			return true;
		}
		if (fieldType == MineralType.MineralExplosionStone_1)
		{
			parentField.updateGroundSprite(FactoryWorldEarthSprite.factory().getGround(1));
			bombSprite.gameObject.SetActive(true);
			bombSprite.sprite = FactoryWorldEarthSprite.factory().getSpecial(3);
			return true;
		}
		return false;
	}

	private bool setAsUnknownObstacle(int mapLvl)
	{
		// Only map levels below 1 get the obstacle sprite; others return false and change nothing.
		if (mapLvl >= 1)
		{
			return false;
		}
		mineralSprite.gameObject.SetActive(true);
		mineralSprite.sprite = FactoryWorldEarthSprite.factory().getSprite(2);
		return true;
	}

	public void resetFieldSpecial()
	{
		// Switches every overlay off but leaves the assigned sprites in place.
		teleport.SetActive(false);
		death.SetActive(false);
		gas.SetActive(false);
		lawa.SetActive(false);
		water.SetActive(false);
		undestructiveBase.SetActive(false);
		holder.SetActive(false);
		lighting.SetActive(false);
		mineSprite.gameObject.SetActive(false);
		mineralSprite.gameObject.SetActive(false);
		bombSprite.gameObject.SetActive(false);
	}
}
