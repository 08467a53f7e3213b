/// <summary>
/// Типы отображения компаса.
/// </summary>
public enum CompasType : byte
{
    /// <summary>
    /// Byte-backed enum, and compasNone is the value of an unset field.
    /// </summary>
    compasNone = 0, compasBuildBase, compasFindNearBase, compasTeleport, compasFindTreasure, compasFindGems, compasFindPuzzle
};
