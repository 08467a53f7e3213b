using UnityEngine;

/// <summary>
/// Calls customUpdate updateNumberPerSecond times a second by the real-time clock, at most once a
/// frame, whatever the game's time scale.
/// </summary>
public abstract class TORVOROCustomRealTimeRefreshScript : MonoBehaviour
{
    protected float updateNumberPerSecond = 1f;

    private float lastUpdateTime = -1f;

    private void Update()
    {
        float now = Time.realtimeSinceStartup;
        if (lastUpdateTime < 0f)
        {
            lastUpdateTime = now;
        }
        if (now - lastUpdateTime + 0.0001f < 1f / updateNumberPerSecond)
        {
            return;
        }
        lastUpdateTime = now;
        customUpdate();
    }

    public abstract void customUpdate();
}
