/// <summary>
/// The same grid panel as the vertical one; the NGUI grid of its view sets the direction.
/// </summary>
public abstract class TORVOROHorizontalGridGuiPanelInterface : TORVOROVerticalGridGuiPanelInterface
{
}
