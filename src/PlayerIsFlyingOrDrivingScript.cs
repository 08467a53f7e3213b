/*
 * Tracks contact with triggers tagged field. Staying in one sets isDriving, leaving any trigger
 * clears it, and the setter lets other code override the flag in between.
 */
using UnityEngine;

public class PlayerIsFlyingOrDrivingScript : MonoBehaviour 
{
    private bool isDriving;
    readonly int fieldTag = "field".GetHashCode();

    private void OnTriggerStay2D(Collider2D col)
	{
        // Tags are compared by their hash codes against the hash of field computed once per
        // instance.
        if (col.tag.GetHashCode() != fieldTag)
        {
            return;
        }
        this.isDriving = true;
	}

    private void OnTriggerExit2D(Collider2D col)
    {
        this.isDriving = false;
    }

    public bool getIsDriving()
    {
        return isDriving;
    }
    public void setIsDriving(bool isDrivingNew)
    {
        isDriving = isDrivingNew;
    }
}
