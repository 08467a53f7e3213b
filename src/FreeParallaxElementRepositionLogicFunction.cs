/// <summary>
/// Callback that repositions one parallax element, using an amount, its object and its renderer.
/// </summary>
public delegate void FreeParallaxElementRepositionLogicFunction(FreeParallax p, FreeParallaxElement element, float amount, UnityEngine.GameObject obj, UnityEngine.Renderer r);
