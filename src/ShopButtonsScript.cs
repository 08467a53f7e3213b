using UnityEngine;

/// <summary>
/// The HUD area for the base and teleport buttons of GameGUI: at most one of build base, enter
/// base and teleport shows at a time.
/// </summary>
public class ShopButtonsScript : MonoBehaviour
{
    public GameObject btnBuildBase;
    public GameObject btnEnterBase;
    public GameObject btnTeleport;

    public void showBuildBase()
    {
        btnBuildBase.SetActive(true);
        btnEnterBase.SetActive(false);
        btnTeleport.SetActive(false);
    }

    public void showEnterBase()
    {
        btnBuildBase.SetActive(false);
        btnEnterBase.SetActive(true);
        btnTeleport.SetActive(false);
    }

    public void hide()
    {
        btnBuildBase.SetActive(false);
        btnEnterBase.SetActive(false);
        btnTeleport.SetActive(false);
    }

    public void showTeleport(bool show)
    {
        btnTeleport.SetActive(show);
    }
}
