/*
 * Caches this object's UITweener components in Awake, then on request rewinds each one to its
 * start and plays it forward. Before Awake runs, restartTweens does nothing.
 */
using UnityEngine;

public class TutorialAnimatorScript : MonoBehaviour
{
	UITweener[] tweens;

	void Awake ()
	{
		tweens = GetComponents<UITweener> ();
	}

	public void restartTweens ()
	{
		if (tweens == null) {
			return;
		}
		for (int i = 0; i < tweens.Length; i++) {
			tweens [i].ResetToBeginning ();
			tweens [i].PlayForward ();
		}
	}
}
