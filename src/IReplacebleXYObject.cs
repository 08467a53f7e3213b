using UnityEngine;

/// <summary>
/// A tile that an IMapXYReplaceable grid moves from cell to cell.
/// </summary>
public abstract class IReplacebleXYObject : MonoBehaviour
{
	/// <summary>
	/// Throws away the tile's cached state, so its next refresh rebuilds it.
	/// </summary>
	public virtual void clearObject ()
	{
	}
}
