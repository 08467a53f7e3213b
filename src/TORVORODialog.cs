using UnityEngine;

/// <summary>
/// Base of dialogs and tooltips. Unlike create, its factories make a new panel from the view on
/// every call; the caller shows it.
/// </summary>
public class TORVORODialog : TORVOROGuiPanelInterface
{
    #region reference
    public static T CreateViewAsDialog<T>(string prefabPath) where T : TORVOROGuiPanelInterface
    {
        return createFromView<T>(prefabPath, prefabPath.Substring(prefabPath.LastIndexOf('/') + 1));
    }

    /// <summary>
    /// A tooltip is destroyed once hidden.
    /// </summary>
    public static T CreateViewAsTooltip<T>(string prefabPath) where T : TORVOROGuiPanelInterface
    {
        T tooltip = CreateViewAsDialog<T>(prefabPath);
        tooltip.destroyOnHide = true;
        return tooltip;
    }
    #endregion
}
