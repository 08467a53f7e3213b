/*
 * Counts down a mini-game time on a progress bar and calls the parent UI's onEnd once the time
 * drops below zero.
 */
using UnityEngine;

public class MineTimerScript : TORVOROCustomTimeRefreshScript {
    private float startTimeInSeconds = 10;
    private float timerMax = 10;
    private float onePercent = 1;
    private UIProgressBar lProgressBar;
    private bool isTimerWorking = false;

    [HideInInspector]
    public TouchableAreaScript parentUI;

    private void Awake() {
        updateNumberPerSecond = 30;
        if (lProgressBar == null) {
            lProgressBar = GetComponent<UIProgressBar>();
        }
    }

    /// <summary>
    /// A negative time stops the timer and empties the bar. Otherwise the bar shows the time as a
    /// share of maxTime: startTimerFrom(5, 10) gives onePercent 0.1 and a bar value of 0.5.
    /// </summary>
    public void startTimerFrom(float timeInSeconds, float maxTime) {
        updateNumberPerSecond = 30;
        if (lProgressBar == null) {
            lProgressBar = GetComponent<UIProgressBar>();
        }
        if (timeInSeconds < 0) {
            isTimerWorking = false;
            lProgressBar.value = 0;
            return;
        }
        isTimerWorking = true;
        startTimeInSeconds = timeInSeconds;
        timerMax = maxTime;
        onePercent = (1.0f / timerMax);

        lProgressBar.value = (startTimeInSeconds * onePercent);
        TORVORO.i("Start Timer: " + timeInSeconds);
    }


    public override void customUpdate() {
        if (!isTimerWorking) {
            lProgressBar.value = 0;
            return;
        }

        // Unscaled delta, so the countdown keeps running when the time scale is changed or set to
        // zero.
        startTimeInSeconds -= Time.unscaledDeltaTime;
        lProgressBar.value = (startTimeInSeconds * onePercent);

        if (startTimeInSeconds < 0) {
            // Pinned to -1 so getLeftTime reports a negative value after the end.
            startTimeInSeconds = -1;
            isTimerWorking = false;
            finishTimer();
        }
    }

    private void finishTimer() {
        stopTimer();
        parentUI.onEnd();
    }

    public void stopWorkingTimer() {
        isTimerWorking = false;
    }

    public float getLeftTime() {
        return startTimeInSeconds;
    }


}
