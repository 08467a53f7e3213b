/// <summary>
/// The game's global data: the GLOBAL section of the data file, filled by CSVDataLoader and read
/// through TORVORO.data() (GC.Data).
/// </summary>
public class TORVOROData : TORVOROInterfaceData
{
	public TORVOROData() : base() { }
}
