using UnityEngine;

/// <summary>
/// A panel that can share a text with a picture through the device's share sheet.
/// </summary>
public class RGSShareInterface : TORVOROGuiPanelInterface
{
	public void shareMediaWithPhoto(string text, Texture2D image) {
		TORVOROAnalytics.onEvent("share");
		TORVORO.i("Share: " + text + (image != null ? " [" + image.name + "]" : TORVOROUtils.emptyString));
	}
}
