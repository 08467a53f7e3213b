using UnityEngine;

/// <summary>
/// A button of a panel's list or grid: it knows its id and its parent, and reports clicks to the
/// parent with that id.
/// </summary>
public abstract class TORVOROButtonBaseScript : MonoBehaviour
{
    protected int btnID;
    protected IButtonToParentNotifier parentUI;

    private bool wasAwaken = false;

    #region Unity
    private void Awake()
    {
        awakeOnce();
    }

    /// <summary>
    /// Grid clones may still be inactive when they are first set up, so onAwake also runs from
    /// initAs; either way only once.
    /// </summary>
    private void awakeOnce()
    {
        if (wasAwaken)
        {
            return;
        }
        wasAwaken = true;
        onAwake();
    }

    public virtual void onAwake()
    {
    }
    #endregion

    #region Init
    public void initAs(int id, IButtonToParentNotifier parent)
    {
        awakeOnce();
        btnID = id;
        parentUI = parent;
        initButton();
    }

    protected abstract void initButton();

    public virtual void refresh()
    {
        initButton();
    }

    public virtual void refreshAs(int position)
    {
        btnID = position;
        initButton();
    }

    public int getBtnId()
    {
        return btnID;
    }
    #endregion

    #region Clicks
    public virtual void onClickedButton()
    {
        if (RGSFactorySound.instance != null)
        {
            RGSFactorySound.instance.playClickButton();
        }
        notifyParentWithId(-1);
    }

    public virtual void onShowTooltip()
    {
    }

    protected void notifyParentWithId(int actionID)
    {
        if (parentUI != null)
        {
            parentUI.onNotifyFromButton(btnID, actionID);
        }
    }
    #endregion
}
