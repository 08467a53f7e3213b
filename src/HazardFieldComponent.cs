using System.Collections;
using UnityEngine;

/// <summary>
/// Gas, lava, water and thunder cells: they show their hazard object and, while a neighbouring cell
/// is being dug, release it: the tile's emitter plays (its trigger hurts the player), and thunder
/// also strikes from this cell to the dug one.
/// </summary>
public class HazardFieldComponent : BaseFieldComponent
{
	private bool isReleased;

	protected override void onCreateAs (MineralType minType, ArrayList prevData)
	{
		activeMinType = minType;
		isReleased = false;
		getHazardObject ().SetActive (true);
	}

	private GameObject getHazardObject ()
	{
		if (activeMinType == MineralType.MineralGas_0 || activeMinType == MineralType.MineralGas_1) {
			return mainParent.gas;
		} else if (activeMinType == MineralType.MineralLawa_0 || activeMinType == MineralType.MineralLawa_1) {
			return mainParent.lawa;
		} else if (activeMinType == MineralType.MineralWater_0) {
			return mainParent.water;
		}
		return mainParent.thunder;
	}

	private static readonly int[] dx = { -1, 1, 0, 0 };
	private static readonly int[] dy = { 0, 0, -1, 1 };

	/// <summary>
	/// Releases once per dig next to it; a new dig releases it again.
	/// </summary>
	protected override void onCheckActions (MineralType minType, int fieldX, int fieldY)
	{
		for (int i = 0; i < 4; i++) {
			if (GameWorldHelper.getWorld (fieldX + dx [i], fieldY + dy [i]) == MineralType.MineralDigging) {
				if (!isReleased) {
					isReleased = true;
					release (fieldX + dx [i], fieldY + dy [i]);
				}
				return;
			}
		}
		isReleased = false;
	}

	private void release (int dugX, int dugY)
	{
		parentField.checkEmiterForActions ();
		if (activeMinType != MineralType.MineralThunder) {
			return;
		}
		Field dug = InGameController.getGameWorld ().getFieldAt (dugX, dugY);
		if (dug == null) {
			return;
		}
		LightningsScript lightning = parentField.getLightningsEmiter ();
		lightning.addPoints (0, parentField);
		lightning.addPoints (1, dug);
		lightning.play ();
		FactorySound.factory ().playThunder ();
	}
}
