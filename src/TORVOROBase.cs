using UnityEngine;

/// <summary>
/// Base of the game controller: the busy overlays. The game names their prefabs; each overlay is
/// made once, kept over scene loads, and shown or hidden.
/// </summary>
public abstract class TORVOROBase : MonoBehaviour
{
	private GameObject loadingScreen;
	private GameObject loadingIAP;
	private GameObject loadingADS;

	#region Prefabs of the overlays

	/// <summary>Resources path of the loading screen shown while scenes and data load.</summary>
	protected abstract string createLoadingScreenPanel();

	/// <summary>Resources path of the overlay shown while the store answers.</summary>
	protected abstract string createLoadingIAPPanel();

	/// <summary>Resources path of the overlay shown while an ad opens.</summary>
	protected abstract string createLoadingADSPanel();

	#endregion

	public void startLoadingScreen() {
		loadingScreen = showOverlay(loadingScreen, createLoadingScreenPanel());
	}

	public void stopLoadingScreen() {
		hideOverlay(loadingScreen);
	}

	public void startLoadingIAP() {
		loadingIAP = showOverlay(loadingIAP, createLoadingIAPPanel());
	}

	public void stopLoadingIAP() {
		hideOverlay(loadingIAP);
	}

	public void startLoadingADS() {
		loadingADS = showOverlay(loadingADS, createLoadingADSPanel());
	}

	public void stopLoadingADS() {
		hideOverlay(loadingADS);
	}

	/// <summary>Shows text on the loading screen.</summary>
	protected void updateStatus(string text) {
		TORVORO.i(text);
		if(loadingScreen == null) {
			return;
		}
		UILabel label = loadingScreen.GetComponentInChildren<UILabel>(true);
		if(label != null) {
			label.text = text;
		}
	}

	private GameObject showOverlay(GameObject overlay, string prefabPath) {
		if(overlay == null) {
			GameObject prefab = Resources.Load<GameObject>(prefabPath);
			if(prefab == null) {
				TORVORO.w("No prefab " + prefabPath);
				return null;
			}
			overlay = Instantiate(prefab);
			DontDestroyOnLoad(overlay);
		}
		overlay.SetActive(true);
		return overlay;
	}

	private void hideOverlay(GameObject overlay) {
		if(overlay != null) {
			overlay.SetActive(false);
		}
	}
}
