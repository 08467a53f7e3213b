using UnityEngine;

/// <summary>
/// A panel with a countdown. The countdown runs on unscaled time, since panels are shown while the
/// game has stopped time; the subclass drives it by calling updateTimer from its Update.
/// </summary>
public class RapidPanel : TORVOROGuiPanelInterface
{
    private bool isTimerWorking = false;
    private float secondsLeft = 0f;

    #region Timer
    /// <summary>
    /// Starts the countdown again from the given milliseconds.
    /// </summary>
    protected void startTimer(float milliseconds)
    {
        secondsLeft = milliseconds / 1000f;
        isTimerWorking = true;
    }

    /// <summary>
    /// Counts down one frame: onTimerUpdate with the seconds left, or onTimerEnd once at zero.
    /// </summary>
    protected void updateTimer()
    {
        if (!isTimerWorking)
        {
            return;
        }

        secondsLeft -= Time.unscaledDeltaTime;
        if (secondsLeft <= 0f)
        {
            secondsLeft = 0f;
            isTimerWorking = false;
            onTimerEnd();
            return;
        }
        onTimerUpdate(secondsLeft);
    }

    /// <summary>
    /// Stops the countdown without calling onTimerEnd.
    /// </summary>
    protected void stopTimer()
    {
        isTimerWorking = false;
    }

    protected virtual void onTimerEnd()
    {
    }

    protected virtual void onTimerUpdate(float secondsLeft)
    {
    }
    #endregion
}
