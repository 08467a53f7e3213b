/// <summary>
/// Направление копанья.
/// </summary>
public enum DIG_DIRECTION { DIG_NONE = -1, DIG_DOWN = 0, DIG_LEFT = 1, DIG_RIGHT = 2 };

/// <summary>
/// Направление копанья.
/// </summary>
public enum DigDirection : byte { DigNone = 0, DigDown, DigLeft, DigRight };
