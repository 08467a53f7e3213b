/*
 * Reveals comic panels one at a time on each Next click. After the last panel, it loads scene 1,
 * just as the skip button does.
 */
using UnityEngine;

public class StartUI : TORVOROGuiPanelInterface
{
	public GameObject[] comicsTable;
	int activeComics ;

	void Awake ()
	{
		activeComics = 0;
		hideAll ();
	}

	void hideAll ()
	{
		for (int i = 0; i < comicsTable.Length; i++) {
			comicsTable [i].SetActive (false);
		}
	}

	public void showNext ()
	{
		// With three panels, clicks one to three activate indices 0 to 2 while earlier panels stay
		// visible, and the fourth click loads the scene.
		if (activeComics >= comicsTable.Length) {
			showGameOrMenu ();
			return;
		}

		comicsTable [activeComics].SetActive (true);
		activeComics++;
	}

	public void onClickedSkipStory ()
	{
		GC.get ().saveConfig ();
		showGameOrMenu ();
	}

	public void showGameOrMenu ()
	{
		GC.get ().needToOpenInCity = ToOpenInCityIds.OPEN_ADS;
		GC.get ().onLoadScene (1, true);
	}

	public void onClickedNext ()
	{
		showNext ();
	}
}
