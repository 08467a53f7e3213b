/// <summary>
/// Tween loop modes: restart from the beginning, or ping-pong back and forth.
/// </summary>
public enum LoopType{loop,pingPong}
