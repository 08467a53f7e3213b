/// <summary>
/// Типы материалов добавленных к земле.
/// </summary>
public enum GroundType : byte
{
    /// <summary>
    /// Byte-backed enum, and GroundUndestroyable is 0, the value of an unset field.
    /// </summary>
    GroundUndestroyable = 0, GroundStone, GroundNormal, GroundImmortal,
    GroundSolid1, GroundSolid1Broken, GroundSolid2, GroundSolid2Broken, GroundUndestroyable2
};
