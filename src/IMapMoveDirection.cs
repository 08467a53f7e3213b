/// <summary>
/// Map move directions: none, up, down, left and right.
/// </summary>
public enum IMapMoveDirection{MoveNone, MoveUp, MoveDown, MoveLeft, MoveRight}
