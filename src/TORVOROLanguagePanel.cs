using System;
using UnityEngine;

/// <summary>
/// The dialog that chooses the game's language: each of its language buttons calls
/// onChoosedLanguage with its language id.
/// </summary>
public class TORVOROLanguagePanel : TORVORODialogBase, IChooseLanguageInterface
{
    public void onChoosedLanguage(String newLangID)
    {
        TORVOROLocalization.setLanguage(newLangID);
        onChoosedNewLanguage(newLangID);
    }

    protected virtual void onChoosedNewLanguage(string newLangID)
    {
    }
}
