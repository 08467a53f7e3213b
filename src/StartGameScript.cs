/*
 * Asks the city controller to start the game 100 ms after Start, and does nothing when no CitySC
 * instance exists.
 */
using UnityEngine;

public class StartGameScript : MonoBehaviour
{
	void Start ()
	{
		TORVORO.i ("StartGameScript");
		if (CitySC.get () == null) {
			return;
		}

		TORVOROThread.onPostStart (this, 100, delegate {
			CitySC.get ().startGame ();
		});
	}
}
