using UnityEngine;

public class ParalaxForeground : MonoBehaviour
{
    public FreeParallax parallax;
    public GameObject[] movableClouds = null;
    GameObject movableObject;

    public void initForeground(GameObject movableObj, Camera mainCam)
    {
        // Aligns the foreground horizontally with the followed object while keeping its own
        // height.
        transform.position = new Vector2(movableObj.transform.position.x, transform.position.y);
        parallax.parallaxCamera = mainCam;
        movableObject = movableObj;

        // Called only after the camera is assigned, so element setup sees the camera in use.
        parallax.SetupElements();
        if (movableClouds != null)
        {
            for (int c = 0; c < movableClouds.Length; c++)
            {
                Rigidbody2D cloudBody = movableClouds[c].GetComponent<Rigidbody2D>();
                if(cloudBody != null)
                    cloudBody.velocity = new Vector2(0.15f, 0);
            }
        }
    }

    private void Update()
    {
        if (parallax == null)
            return;

        // Speed is the negated horizontal velocity, so the layer scrolls against the player's
        // movement.
        // While the digger is gone (destroyed on death, until the respawn) the layer stands still.
        Rigidbody2D body = movableObject.GetComponent<Player>().getRigidbody();
        parallax.Speed = body == null ? 0f : -body.velocity.x;
    }
}
