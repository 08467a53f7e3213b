/*
 * Represents one cell of the tool map with a back, ground and special layer. initAsField sets its
 * grid coordinates and refreshField reads the cell's mineral type from ToolWorldHelper, then shows
 * the layers and ground sprite for that type, handing other types to the ToolFieldSpecial child,
 * which may change the ground back through updateGroundSprite.
 */
using UnityEngine;

public class ToolField : FieldInterface
{
	public MineralType fieldType;

	public int fieldX;

	public int fieldY;

	public GameObject groundObj;

	public GameObject specialObj;

	public GameObject backObj;

	public SpriteRenderer fieldSprite;

	public ToolFieldSpecial specialMapField;

	public override void initAsField(int x, int y, bool canFinish)
	{
		// Set first, as the special child calls back into this field for some types.
		specialMapField.parentField = this;
		fieldX = x;
		fieldY = y;
		refreshField();
	}

	public override void refreshField()
	{
		// Only rows below zero hold map content; cells at y 0 or above hide all three layers.
		if (fieldY < 0)
		{
			fieldType = ToolWorldHelper.getMapWorldField(fieldX, fieldY);
			specialMapField.resetFieldSpecial();
			updateFieldForNewType();
		}
		else
		{
			setBack(false);
			setGround(false);
			setSpecial(false);
		}
	}

	private void updateFieldForNewType()
	{
		setBack(true);
		// Each branch must call setGround before picking a sprite, since setGround resets it to
		// ground sprite 2.
		if (fieldType == MineralType.MineralEmpty || fieldType == MineralType.MineralDigging || fieldType == MineralType.MineralBaseEmpty)
		{
			setGround(false);
			setSpecial(false);
		}
		else if (fieldType == MineralType.MineralImmortal)
		{
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(1);
		}
		else if (fieldType == MineralType.MineralGroundOnly)
		{
			setGround(true);
			setSpecial(false);
		}
		else if (fieldType == MineralType.MineralTeleport)
		{
			setGround(false);
			setSpecial(true);
			specialMapField.teleport.SetActive(true);
		}
		else if (fieldType == MineralType.MineralHardToDestroy_1)
		{
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(4);
		}
		else if (fieldType == MineralType.MineralHardToDestroy_2)
		{
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(6);
		}
		else if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1)
		{
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(5);
		}
		else if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2)
		{
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(7);
		}
		else
		{
			setGround(true);
			// Ground is enabled before the child decides, so its updateGroundSprite calls, such as
			// clearing ground for a death cell, win over it.
			if (specialMapField.updateSpecialFieldForNewType(fieldType))
			{
				setSpecial(true);
			}
			else
			{
				setSpecial(false);
			}
		}
	}

	private void setGround(bool isEnabled)
	{
		groundObj.SetActive(isEnabled);
		fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
	}

	public void updateGroundSprite(Sprite newSprite)
	{
		// A null sprite hides the ground instead of showing nothing.
		if (newSprite == null)
		{
			setGround(false);
			return;
		}
		groundObj.SetActive(true);
		fieldSprite.sprite = newSprite;
	}

	private void setSpecial(bool isEnabled)
	{
		specialObj.SetActive(isEnabled);
	}

	private void setBack(bool isEnabled)
	{
		backObj.SetActive(isEnabled);
	}

	public Vector2 getFieldPos()
	{
		return new Vector2(fieldX, fieldY);
	}

	public int getFieldX()
	{
		return fieldX;
	}

	public int getFieldY()
	{
		return fieldY;
	}
}
