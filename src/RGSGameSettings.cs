using UnityEngine;

/// <summary>
/// Holder of the game's global settings; the game sets them up in onAwake.
/// </summary>
public abstract class RGSGameSettings : MonoBehaviour
{
	private void Awake() {
		onAwake();
	}

	protected abstract void onAwake();
}
