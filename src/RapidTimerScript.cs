using UnityEngine;

/// <summary>
/// A countdown in whole seconds shown as HH:MM:SS on the label of its object; it calls its finish
/// callback once when the time is up.
/// </summary>
public class RapidTimerScript : TORVOROCustomTimeRefreshScript
{
    private UILabel lTimer;
    private long secondsLeft;
    private bool isTimerWorking = false;
    private OnEndParticleSystemDelegate finishDelegate;

    /// <summary>
    /// Starts the countdown from seconds, replacing any countdown running.
    /// </summary>
    public void startTimerFrom(long seconds, OnEndParticleSystemDelegate onFinished)
    {
        updateNumberPerSecond = 1;
        if (lTimer == null)
        {
            lTimer = GetComponent<UILabel>();
        }
        secondsLeft = seconds;
        finishDelegate = onFinished;
        isTimerWorking = true;
        showTime();
    }

    /// <summary>
    /// Stops the countdown without calling the finish callback.
    /// </summary>
    public void finishTimer()
    {
        isTimerWorking = false;
        finishDelegate = null;
    }

    public override void customUpdate()
    {
        if (!isTimerWorking)
        {
            return;
        }
        secondsLeft--;
        if (secondsLeft <= 0)
        {
            secondsLeft = 0;
            showTime();
            OnEndParticleSystemDelegate del = finishDelegate;
            finishTimer();
            if (del != null)
            {
                del();
            }
            return;
        }
        showTime();
    }

    private void showTime()
    {
        lTimer.text = string.Format("{0:00}:{1:00}:{2:00}", secondsLeft / 3600, (secondsLeft / 60) % 60, secondsLeft % 60);
    }
}
