using UnityEngine;

/// <summary>
/// Base of each scene's controller. The subclass's own Awake sets CtrlID and runs its setup; the
/// framework and the game drive the scene through startGame, pauseGame and resumeGame, and the
/// scene's end comes with the controller's destruction.
/// </summary>
public abstract class TORVOROGameSceneController : MonoBehaviour
{
    protected string CtrlID;

    private static TORVOROGameSceneController current = null;

    /// <summary>
    /// The controller of the scene now running.
    /// </summary>
    public static TORVOROGameSceneController get()
    {
        return current;
    }

    #region Unity
    private void OnEnable()
    {
        current = this;
    }

    private void OnDestroy()
    {
        end();
        if (current == this)
        {
            current = null;
        }
    }
    #endregion

    #region Game
    public void startGame()
    {
        start();
    }

    public void pauseGame()
    {
        pause();
    }

    public void resumeGame()
    {
        resume();
    }
    #endregion

    #region Hooks
    protected abstract void onAwake();

    protected abstract void enableAllUIForCreate();

    public abstract void hideAllUI();

    protected abstract void start();

    protected abstract void pause();

    protected abstract void restart();

    protected abstract void resume();

    protected abstract void end();
    #endregion
}
