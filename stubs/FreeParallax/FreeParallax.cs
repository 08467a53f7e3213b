// Stand-in for the Free Parallax asset (FreeParallax, FreeParallaxElement; its delegate is in src): each
// element's objects scroll by Speed times the element's ratio and wrap around the camera. Nothing is sized
// to the screen here: the objects keep the spacing they have.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class FreeParallaxElement
{
    /// <summary>The copies of one layer, side by side.</summary>
    public List<GameObject> GameObjects = new List<GameObject>();

    /// <summary>The layer's share of the parallax speed.</summary>
    public float SpeedRatio = 1f;

    /// <summary>The width the copies span together, found by SetupElements; 0 means no wrapping.</summary>
    [System.NonSerialized]
    internal float span;
}

public class FreeParallax : MonoBehaviour
{
    public Camera parallaxCamera;

    /// <summary>World units a second; negative moves the layers left.</summary>
    public float Speed;

    public List<FreeParallaxElement> Elements = new List<FreeParallaxElement>();

    /// <summary>Takes the main camera when none is set and measures each layer for wrapping.</summary>
    public void SetupElements()
    {
        if (parallaxCamera == null)
        {
            parallaxCamera = Camera.main;
        }
        foreach (FreeParallaxElement e in Elements)
        {
            e.span = 0f;
            if (e.GameObjects.Count > 1)
            {
                float step = Mathf.Abs(e.GameObjects[1].transform.position.x - e.GameObjects[0].transform.position.x);
                e.span = step * e.GameObjects.Count;
            }
        }
    }

    void Update()
    {
        float move = Time.deltaTime * Speed;
        float centre = parallaxCamera != null ? parallaxCamera.transform.position.x : 0f;
        foreach (FreeParallaxElement e in Elements)
        {
            foreach (GameObject o in e.GameObjects)
            {
                Vector3 p = o.transform.position;
                p.x += move * e.SpeedRatio;
                // A copy that has gone half a span past the camera goes round to the other end.
                if (e.span > 0f && p.x < centre - e.span * 0.5f)
                {
                    p.x += e.span;
                }
                else if (e.span > 0f && p.x > centre + e.span * 0.5f)
                {
                    p.x -= e.span;
                }
                o.transform.position = p;
            }
        }
    }
}
