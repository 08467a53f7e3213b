/*
 * Runs a field object through a timed fall: idle, then shaking, then falling, then a final action.
 * onCheckActions watches the cell below. When that cell is empty, startShakingStone shows the
 * shake and startFallingPost schedules the switch to falling after a random delay. startFallTimer
 * then runs finishAction 250 ms later. Subclasses fill in the four abstract hooks for each stage,
 * and the integer returned by createFalling reaches finishAction unchanged. onCreateAs and onDie
 * destroy both pending callbacks, so a reset or removed object does not finish an earlier fall.
 */
using UnityEngine;
using System;
using System.Collections;

public abstract class BaseTimerComponent : BaseFieldComponent {
    /// <summary>
    /// Set when shaking starts and kept through the fall; only onCreateAs and startShakingStone
    /// write false to it.
    /// </summary>
    public volatile bool isActivated = false;
    public volatile bool isFalling = false;
    /// <summary>
    /// Pending callback that runs finishAction, while shakeThread holds the earlier one that starts
    /// the fall; each is destroyed before being replaced.
    /// </summary>
    protected TORVOROSyncThread fallingThread;
    protected TORVOROSyncThread shakeThread;
    protected bool wasFinished = false;

    /// <summary>
    /// Call order: createFirst on reset, createShaking when the shake starts, createFalling when
    /// the delay ends, and finishAction with createFalling's result 250 ms after that.
    /// </summary>
    protected abstract void createFirst();
    protected abstract void createShaking();
    protected abstract int createFalling();
    protected abstract void finishAction(int value);

    /// <summary>
    /// Returns the object to idle; destroying both callbacks here keeps a fall scheduled before the
    /// reset from completing.
    /// </summary>
    protected override void onCreateAs(MineralType minType, ArrayList prevData) {
        resetAnimator();
        activeMinType = minType;
        createFirst();
        isActivated = false;
        isFalling = false;

        if (shakeThread != null) {
            shakeThread.destroy();
            shakeThread = null;
        }
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
    }

    protected override void onCheckActions(MineralType minType, int fieldX, int fieldY) {
        if (isFalling) {
            return;
        }

        bool isEmptyBelow = GameWorldHelper.isEmptyForStones(fieldX, fieldY - 1);
        // Support is present, so a stone that was shaking is rebuilt idle instead of falling.
        if (!isEmptyBelow) {
            if (isActivated || isFalling) {
                onCreateAs(activeMinType, null);
            }
            return;
        }
        if (isActivated) {
            return;
        }
        // Delay before the fall in ms; Random.Range with ints excludes the maximum, so this is
        // 1000 to 2999 ms, or 200 to 599 ms when the cell two below is also empty.
        int minTimeMs = 1000;
        int maxTimeMs = 3000;

        bool isEmptyTwoBelow = GameWorldHelper.isEmptyForStones(fieldX, fieldY - 2);
        if (isEmptyTwoBelow) {
            minTimeMs = 200;
            maxTimeMs = 600;
        }
        // Read from the world map on first use so the fall writes the real type back.
        if (activeMinType == MineralType.MineralUnknown) {
            activeMinType = GameWorldHelper.getWorld(fieldX, fieldY);
        }
        startShakingStone(minTimeMs, maxTimeMs);
    }

    protected void startShakingStone(int minTimeMs, int maxTimeMs) {
        if (shakeThread != null) {
            shakeThread.destroy();
            shakeThread = null;
        }
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
        isActivated = true;
        isFalling = false;
        createShaking();
        startFallingPost(minTimeMs, maxTimeMs);
    }

    protected void startFallingPost(int timeToFallMin, int timeToFallMax) {
        shakeThread = TORVOROSyncThread.onPostStart(UnityEngine.Random.Range(timeToFallMin, timeToFallMax), delegate () {
            // Unity's overloaded == is true once the component is destroyed, so a late callback
            // does nothing.
            if (this == null) {
                TORVORO.e("startFallingPost - obj is null - destroy?");
                return;
            }
            // A reset during the delay cleared the flag, so the object is rebuilt idle instead of
            // falling.
            if (!isActivated) {
                onCreateAs(activeMinType, null);
                return;
            }
            isFalling = true;
            isActivated = true;

            int value = createFalling();
            startFallTimer(value);
        });
    }

    protected void startFallTimer(int value) {
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
        // wasFinished is set just before finishAction receives createFalling's value.
        fallingThread = TORVOROSyncThread.onPostStart(250, delegate () {
            if (this == null) {
                return;
            }
            wasFinished = true;
            finishAction(value);

        });

    }

    private void startFastFallTimer() {
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
        FactorySound.factory().playStoneFalling();
        fallingThread = TORVOROSyncThread.onPostStart(50, delegate () {
            if (this == null) {
                return;
            }
            wasFinished = true;

            finishAction(100);

        });
    }

    /// <summary>
    /// Stops coroutines and drops both callbacks so nothing fires after death.
    /// </summary>
    protected override void onDie() {
        StopAllCoroutines();
        if (shakeThread != null) {
            shakeThread.destroy();
            shakeThread = null;
        }
        if (fallingThread != null) {
            fallingThread.destroy();
            fallingThread = null;
        }
    }

}
