using System.Collections;
using UnityEngine;

/// <summary>
/// A blast cell (MineralExplosion from mines and bombs, MineralExplosion2 when a death, teleport or
/// holder cell collapses): plays the blast particle of the tile, whose trigger hurts the player,
/// then empties the cell. A blast in the boss cage may hit the boss.
/// </summary>
public class ExplosionFieldComponent : BaseFieldComponent
{
	/// <summary>
	/// Index of the blast particle in the tile's FieldParticleEmiterScript.
	/// </summary>
	public int particleId = 4;
	public int msToEmpty = 400;

	private TORVOROSyncThread emptyThread;

	protected override void onCreateAs (MineralType minType, ArrayList prevData)
	{
		activeMinType = minType;
		mainParent.getEmitter ().playParticles (particleId);
		if (minType == MineralType.MineralExplosion && BossCageController.isBossMode ()) {
			BossCageController.getBossController ().hitByBlastAt (parentField.transform.position);
		}
		if (emptyThread != null) {
			emptyThread.destroy ();
		}
		int fieldX = getFieldX ();
		int fieldY = getFieldY ();
		emptyThread = TORVOROSyncThread.onPostStart (msToEmpty, delegate () {
			emptyThread = null;
			if (GameWorldHelper.getWorld (fieldX, fieldY) == activeMinType) {
				GameWorldHelper.updateWorld (MineralType.MineralEmpty, fieldX, fieldY);
			}
		});
	}

	protected override void onDie ()
	{
		if (emptyThread != null) {
			emptyThread.destroy ();
			emptyThread = null;
		}
	}
}
