// Stand-in for the Free Parallax asset (FreeParallax, FreeParallaxElement; its delegate is in src): the
// layers it scrolls are art, and there is none here (the world scene's foreground has no layers), so it
// keeps the camera and speed the game sets and moves nothing.
using UnityEngine;

public class FreeParallaxElement
{
}

public class FreeParallax : MonoBehaviour
{
    public Camera parallaxCamera;

    /// <summary>World units a second; negative moves the layers left.</summary>
    public float Speed;

    /// <summary>Measures the layers for wrapping; there are no layers here.</summary>
    public void SetupElements()
    {
    }
}
