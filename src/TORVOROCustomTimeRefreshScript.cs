using UnityEngine;

/// <summary>
/// Calls customUpdate updateNumberPerSecond times a second, at most once a frame. It counts
/// unscaled time, so it keeps ticking while the game has stopped time. stopTimer stops the ticking
/// until the object is enabled again.
/// </summary>
public abstract class TORVOROCustomTimeRefreshScript : MonoBehaviour
{
    protected float updateNumberPerSecond = 1f;

    private float timeSinceUpdate = 0f;
    private bool isTicking = true;

    private void OnEnable()
    {
        isTicking = true;
    }

    private void Update()
    {
        if (!isTicking)
        {
            return;
        }

        timeSinceUpdate += Time.unscaledDeltaTime;
        float step = 1f / updateNumberPerSecond;
        // A small tolerance keeps a step of exactly one frame from slipping by rounding.
        if (timeSinceUpdate + 0.0001f < step)
        {
            return;
        }
        timeSinceUpdate = Mathf.Max(0f, timeSinceUpdate - step);
        customUpdate();
    }

    protected void stopTimer()
    {
        isTicking = false;
    }

    public abstract void customUpdate();
}
