using System.IO;
using UnityEngine;

/// <summary>
/// Panel that exports the save files (config and game save) to the export folder under the
/// persistent data path, and imports them back from there; its delegate fires when it closes.
/// </summary>
public class RGSExportImportScript : TORVOROGuiPanelInterface
{
    public UILabel lStatus;

    private static readonly string[] saveFiles = { "gameConfigSave.save", "saves/gameSave.save" };

    public static RGSExportImportScript create()
    {
        return TORVOROGuiPanelInterface.create<RGSExportImportScript>("Prefab/Dialogs/ExportImportUI", "ExportImportUI");
    }

    public static string getExportPath()
    {
        return Application.persistentDataPath + "/export/";
    }

    public override void onShowUpdate()
    {
        lStatus.text = getExportPath();
    }

    public void onClickedExport()
    {
        copySaves(TORVOROConst.gameSavePath, getExportPath());
        lStatus.text = getExportPath();
    }

    /// <summary>
    /// Without an exported config nothing is imported; otherwise the saves are replaced and loaded
    /// again, and the panel closes.
    /// </summary>
    public void onClickedImport()
    {
        if (!File.Exists(getExportPath() + saveFiles[0]))
        {
            lStatus.text = "-";
            return;
        }
        copySaves(getExportPath(), TORVOROConst.gameSavePath);
        TORVORO.instance().loadConfig();
        TORVORO.instance().loadGame();
        onClickClose();
    }

    private void copySaves(string fromPath, string toPath)
    {
        for (int i = 0; i < saveFiles.Length; i++)
        {
            if (File.Exists(fromPath + saveFiles[i]))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(toPath + saveFiles[i]));
                File.Copy(fromPath + saveFiles[i], toPath + saveFiles[i], true);
            }
        }
    }
}
