using UnityEngine;

/// <summary>
/// One base or teleport of TeleportGUI; btnID indexes the world's baseBuildings (0-4 bases, 5 and
/// up teleports).
/// </summary>
public class BtnTeleportScript : TORVOROButtonBaseScript
{
    public UI2DSprite icoSprite;
    public UILabel lName;
    public GameObject objLocked;

    protected override void initButton()
    {
        BuildData data = PlayerController.world().baseBuildings[btnID];
        TeleportGUI parent = (TeleportGUI)parentUI;
        icoSprite.sprite2D = btnID < 5 ? parent.baseSprite : parent.teleportSprite;
        // Bases and teleports are numbered from 1 each, told apart by the icon.
        lName.text = TORVOROUtils.emptyString + (btnID < 5 ? btnID + 1 : btnID - 4);
        // An unbuilt building stays listed but locked; the panel only travels to built ones.
        objLocked.SetActive(!data.isBuild);
    }

    public override void onClickedButton()
    {
        notifyParentWithId(-1);
    }
}
