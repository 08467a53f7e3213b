/*
 * Language picker dialog built from a prefab and destroyed on hide; choosing a new language simply
 * closes it.
 */
using UnityEngine;

public class LanguageDialog : TORVOROLanguagePanel
{
    

    #region reference
	public static LanguageDialog showLanguageDialog()
    {
			LanguageDialog dialog = TORVORODialog.CreateViewAsDialog<LanguageDialog>("Prefab/Dialogs/DialogLanguages");

			dialog.destroyOnHide = true;
			dialog.onShow ();
			return dialog;
	}
	#endregion


    protected override void onChoosedNewLanguage(string newLangID) {
        onClickClose();
    }
}
