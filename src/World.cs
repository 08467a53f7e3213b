/// <summary>
/// World ids 0..3 (0 is the ice world); stored as a byte in SaveWorld.world.
/// </summary>
public enum World : byte
{
};
