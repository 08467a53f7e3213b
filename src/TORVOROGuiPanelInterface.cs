using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every panel: created once from its view under a name, set up once with the global data,
/// shown and hidden by its callers, and reporting back through its delegates when it closes.
/// </summary>
public abstract class TORVOROGuiPanelInterface : MonoBehaviour, IButtonToParentNotifier
{
    #region Fields
    /// <summary>
    /// When true, hiding destroys the panel, so the next create builds a new one.
    /// </summary>
    public bool destroyOnHide = false;
    /// <summary>
    /// When true, hiding forgets the delegates.
    /// </summary>
    public bool removeDelegatesOnHide = true;
    /// <summary>
    /// Tab panels of this panel; openTab shows one of them and hides the others.
    /// </summary>
    public TORVOROGuiPanelInterface[] tabs;
    public GameObject btnClose;

    protected DelegateOnDialogClicked delegateDialog;
    protected DelegateOnDialogClickedWithReturn delegateReturnDialog;

    private bool wasAwaken = false;
    private bool isLateUpdatePending = false;
    private string panelName;

    /// <summary>
    /// Panels made from views by name, and every view made into a panel (dialogs and tooltips too).
    /// </summary>
    private static Dictionary<string, TORVOROGuiPanelInterface> panelsByName = new Dictionary<string, TORVOROGuiPanelInterface>();
    private static List<TORVOROGuiPanelInterface> createdPanels = new List<TORVOROGuiPanelInterface>();
    /// <summary>
    /// Shown panels in the order they were shown; the last one still up is the active panel.
    /// </summary>
    private static List<TORVOROGuiPanelInterface> shownPanels = new List<TORVOROGuiPanelInterface>();
    #endregion

    #region Create
    /// <summary>
    /// Gives back the panel made under this name while it exists; otherwise makes it from the view at
    /// prefabPath. A new panel starts hidden.
    /// </summary>
    public static T create<T>(string prefabPath, string name) where T : TORVOROGuiPanelInterface
    {
        TORVOROGuiPanelInterface existing;
        if (panelsByName.TryGetValue(name, out existing) && existing != null)
        {
            return (T)existing;
        }

        T panel = createFromView<T>(prefabPath, name);
        panelsByName[name] = panel;
        return panel;
    }

    /// <summary>
    /// Makes a new panel from the view at prefabPath, set up and hidden.
    /// </summary>
    protected static T createFromView<T>(string prefabPath, string name) where T : TORVOROGuiPanelInterface
    {
        GameObject view = Instantiate(Resources.Load<GameObject>(prefabPath));
        view.name = name;
        T panel = view.GetComponent<T>();
        panel.panelName = name;
        panel.awakeOnce();
        view.SetActive(false);

        createdPanels.RemoveAll(p => p == null);
        createdPanels.Add(panel);
        return panel;
    }

    /// <summary>
    /// Hides every panel made from a view that is up.
    /// </summary>
    public static void hideAllIfExist()
    {
        List<TORVOROGuiPanelInterface> panels = new List<TORVOROGuiPanelInterface>(createdPanels);
        for (int i = 0; i < panels.Count; i++)
        {
            if (panels[i] != null && panels[i].gameObject.activeSelf)
            {
                panels[i].onHide();
            }
        }
    }

    public static void hideIfExist(string name)
    {
        TORVOROGuiPanelInterface panel;
        if (panelsByName.TryGetValue(name, out panel) && panel != null)
        {
            panel.onHide();
        }
    }

    /// <summary>
    /// The shown panels, in the order they were shown; one hidden by SetActive alone stays listed.
    /// </summary>
    public static List<TORVOROGuiPanelInterface> getShownPanels()
    {
        shownPanels.RemoveAll(p => p == null);
        return shownPanels;
    }

    /// <summary>
    /// Tells the controller the panel shown last that is still up, or null.
    /// </summary>
    private static void updateActivePanel()
    {
        TORVORO.setActivePanel(getShownPanels().FindLast(p => p.gameObject.activeInHierarchy));
    }
    #endregion

    #region Unity
    private void Awake()
    {
        awakeOnce();
    }

    /// <summary>
    /// onShowLateUpdate runs once per show, after the frame's updates, while the panel is still up.
    /// </summary>
    private void LateUpdate()
    {
        if (isLateUpdatePending)
        {
            isLateUpdatePending = false;
            onShowLateUpdate();
        }
    }

    private void awakeOnce()
    {
        if (wasAwaken)
        {
            return;
        }
        wasAwaken = true;
        onAwake(TORVORO.data());
    }
    #endregion

    #region Show and hide
    public virtual void onAwake(TORVOROData data)
    {
    }

    public virtual TORVOROGuiPanelInterface onShow()
    {
        gameObject.SetActive(true);
        awakeOnce();

        shownPanels.Remove(this);
        shownPanels.Add(this);
        // The open tab shows with its panel, through its own onShow, as onHide hides it.
        for (int i = 0; tabs != null && i < tabs.Length; i++)
        {
            if (tabs[i] != this && tabs[i].gameObject.activeSelf)
            {
                tabs[i].onShow();
            }
        }
        updateActivePanel();

        onShowUpdate();
        isLateUpdatePending = true;
        return this;
    }

    public virtual void onShowUpdate()
    {
    }

    public virtual void onShowLateUpdate()
    {
    }

    public virtual void onHide()
    {
        isLateUpdatePending = false;
        if (removeDelegatesOnHide)
        {
            delegateDialog = null;
            delegateReturnDialog = null;
        }
        shownPanels.Remove(this);
        gameObject.SetActive(false);
        // An open tab hides with its panel, through its own onHide, and is the open tab again when
        // the panel shows.
        for (int i = 0; tabs != null && i < tabs.Length; i++)
        {
            if (tabs[i] != this && tabs[i].gameObject.activeSelf)
            {
                tabs[i].onHide();
                tabs[i].gameObject.SetActive(true);
            }
        }
        updateActivePanel();

        if (destroyOnHide)
        {
            if (panelName != null && panelsByName.ContainsKey(panelName) && panelsByName[panelName] == this)
            {
                panelsByName.Remove(panelName);
            }
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The generic close: hides the panel, then tells its delegates it was closed without success.
    /// </summary>
    public virtual void onClickClose()
    {
        DelegateOnDialogClicked del = delegateDialog;
        DelegateOnDialogClickedWithReturn delReturn = delegateReturnDialog;

        if (RGSFactorySound.instance != null)
        {
            RGSFactorySound.instance.playCloseButton();
        }
        onHide();

        if (del != null)
        {
            del(-1, TORVORODialogButtonType.Cancel);
        }
        if (delReturn != null)
        {
            delReturn(-1, TORVORODialogButtonType.Cancel, null);
        }
    }

    public void setDelegate(DelegateOnDialogClicked del)
    {
        delegateDialog = del;
    }

    public void setDelegateWithReturn(DelegateOnDialogClickedWithReturn del)
    {
        delegateReturnDialog = del;
    }
    #endregion

    #region Tabs
    /// <summary>
    /// Shows tab index and hides the others; returns this panel, not the tab.
    /// </summary>
    public TORVOROGuiPanelInterface openTab(int index)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            if (i != index && tabs[i].gameObject.activeSelf)
            {
                tabs[i].onHide();
            }
        }
        if (RGSFactorySound.instance != null)
        {
            RGSFactorySound.instance.playChangeTab();
        }
        tabs[index].onShow();
        return this;
    }

    public TORVOROGuiPanelInterface getTab(int index)
    {
        return tabs[index];
    }
    #endregion

    /// <summary>
    /// Refreshes the counters shown in this panel.
    /// </summary>
    public void updateCounters()
    {
        TORVOROCounterScript[] counters = GetComponentsInChildren<TORVOROCounterScript>(true);
        for (int i = 0; i < counters.Length; i++)
        {
            counters[i].updateValue();
        }
    }

    #region IButtonToParentNotifier
    public virtual void onNotifyFromButton(int btnID, int actionID)
    {
    }

    public virtual void onNotifyFromButton(int btnID, int actionID, GameObject sender)
    {
    }
    #endregion
}
