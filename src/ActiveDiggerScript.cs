using UnityEngine;

/// <summary>
/// The digger of the saved game on the city HUD; hidden while there is no saved game.
/// </summary>
public class ActiveDiggerScript : MonoBehaviour
{
    public UI2DSprite icoDigger;
    public UILabel lName;
    public GameObject objDigger;

    public void refreshDigger()
    {
        if (PlayerController.world() == null)
        {
            objDigger.SetActive(false);
            return;
        }
        objDigger.SetActive(true);
        int diggerID = PlayerController.world().diggerSettingsId;
        icoDigger.sprite2D = FactorySprite.factory().getDigger(diggerID);
        lName.text = TextsUtils.getDiggerName(diggerID);
    }
}
