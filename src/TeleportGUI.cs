/*
 * Teleport picker with a fixed row of base buttons and a grid that has one button per built
 * teleport. Base buttons use their array index as id, and grid buttons are offset by
 * NUMBER_OF_BASES, so every id indexes baseBuildings directly. Pressing any button teleports the
 * player to that building's stored coordinates if it is built, then reports DialogOK with id 0 and
 * hides.
 */
using UnityEngine;

public class TeleportGUI : TORVOROGridGuiPanelInterface
{
    public Sprite baseSprite;
    public Sprite teleportSprite;
    public BtnTeleportScript[] basesTeleports;
    public GameObject lNoTeleports;
    public GameObject gridScrollView;

    public static TeleportGUI create(DelegateOnDialogClicked del)
    {
        TeleportGUI gui = TORVOROGuiPanelInterface.create<TeleportGUI>("Prefab/Dialogs/DialogTeleportUI", "DialogTeleportUI");
        gui.setDelegate(del);
        return gui;
    }

    public override void onShowUpdate()
    {
        // Runs before the built teleports are counted, which decide the grid size on the next
        // lines.
        PlayerController.world().checkIfWeCanBuildTeleport();

        for (int i = 0; i < basesTeleports.Length; i++)
        {
            basesTeleports[i].initAs(i, this);
        }

        createGridWith(PlayerController.world().getNumberOfBuildedTeleports(), false);
        updateGridToCount(PlayerController.world().getNumberOfBuildedTeleports());
        
        updateBases();

        if (checkIfTeleportExist())
        {
            lNoTeleports.SetActive(false);
            gridScrollView.SetActive(true);
        }
        else
        {
            lNoTeleports.SetActive(true);
            gridScrollView.SetActive(false);
        }
    }

    protected override void OnCreateButton(GameObject newButton, int position)
    {
        BtnTeleportScript buttonScript = newButton.GetComponent<BtnTeleportScript>();
        // Grid position 0 maps to baseBuildings index NUMBER_OF_BASES, so the bases are never
        // repeated in the grid.
        buttonScript.initAs(position + SaveWorld.NUMBER_OF_BASES, this);
    }

    protected override void OnUpdateButton(GameObject updateButton, int position )
    {
        BtnTeleportScript buttonScript = updateButton.GetComponent<BtnTeleportScript>();
        buttonScript.refresh();
    }

    private bool checkIfTeleportExist()
    {
        // Only entries at or past NUMBER_OF_BASES count, so a player with bases but no teleports
        // sees the no-teleports label.
        for (int i = SaveWorld.NUMBER_OF_BASES; i < PlayerController.world().baseBuildings.Length; i++)
        {
            if(PlayerController.world().baseBuildings[i].isBuild)
            {
                return true;
            }
        }
        return false;
    }

    private void updateBases()
    {
        for (int i = 0; i < basesTeleports.Length; i++)
        {
            basesTeleports[i].refresh();
        }
    }

    public override void onNotifyFromButton(int btnID, int actionID)
    {
        BuildData data = PlayerController.world().baseBuildings[btnID];

        // A press on an unbuilt entry does not teleport, but it still closes the dialog below.
        if (data.isBuild == true)
        {
            float x = data.baseTeleportX;
            float y = data.baseTeleportY;

            InGameController.get().teleportPlayerTo(x, y);
        }

        if (delegateDialog != null)
        {
            delegateDialog(0, TORVORODialogButtonType.DialogOK);
        }
        onHide();
    }

    /// <summary>
    /// This overload with a sender ignores the press entirely.
    /// </summary>
    public override void onNotifyFromButton(int btnID, int actionID, GameObject sender)
    {
    }
}
