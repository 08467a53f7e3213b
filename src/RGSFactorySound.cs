using UnityEngine;

/// <summary>
/// Base of the sound factory: the clip tables and the sounds the framework plays itself (button
/// click, tab change, close, a scene's music). The first factory is kept across scene loads.
/// </summary>
public abstract class RGSFactorySound : MonoBehaviour
{
    public static RGSFactorySound instance = null;

    public AudioClip[] efxTable;
    public AudioClip[] musicTable;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        onAwake();
    }

    protected abstract void onAwake();

    public abstract void playClickButton();

    public abstract void playChangeTab();

    public abstract void playCloseButton();

    public abstract void playMusic(int sceneID);
}
