/// <summary>
/// Registers itself as the global map in onAwake, which the base Awake calls before building
/// fields, and refreshes each reused cell by casting it to ToolField.
/// </summary>
public class ToolsMap : ToolsWorldXY
{
	private static ToolsMap mapWorldObjGlobal;

	public SaveWorld activeWorld;

	public override void onRefreshWorldItems()
	{
	}

	protected override void refreshReplacableField(IReplacebleXYObject ro)
	{
		if (ro != null)
		{
			((ToolField)ro).refreshField();
		}
	}

	protected override void updateActionForReplacableField(IReplacebleXYObject ro)
	{
	}

	private void Start()
	{
	}

	public static ToolsMap getMap()
	{
		return mapWorldObjGlobal;
	}

	public override void onAwake()
	{
		mapWorldObjGlobal = this;
	}
}
