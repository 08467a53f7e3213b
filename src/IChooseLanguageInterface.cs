/*
 * Callback for a language choice that passes the new language id string.
 */
using System;

public interface IChooseLanguageInterface
{
	void onChoosedLanguage(String newLangID);
}
