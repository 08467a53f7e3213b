using UnityEngine;

/// <summary>
/// UI Controller.
/// 
/// Has fast access to controll whole gui of the client. From this script can be called all panels.
/// </summary>
public class UIController : MonoBehaviour {

    /// <summary>
    /// Always routes to the phone controller, so it returns null in scenes where no PhoneSC has
    /// woken.
    /// </summary>
    public static PhoneSC getUI() {
        return PhoneSC.get();
    }

    #region Update Visibility
    public static void updateVisibilityForBaseButtons(bool buildBase , bool enterBase) {
        getUI().updateBaseBuildButton(buildBase, enterBase);
    }
    public static void updateVisibilityForTeleport(bool teleportBase)
    {
        // The base buttons are hidden first so the teleport button does not share the shop button
        // area with them.
        getUI().updateBaseBuildButton(false, false);
        getUI().updateTeleportButton(teleportBase);
    }
    #endregion
}
