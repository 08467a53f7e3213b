using UnityEngine;

public class TutorialAnimatorScript : MonoBehaviour
{
	UITweener[] twennAnim;

	void Awake ()
	{
		twennAnim = GetComponents<UITweener> ();
	}

	public void restartTweens ()
	{
		// If restartTweens runs before Awake, it does nothing.
		if (twennAnim == null) {
			return;
		}
		for (int i = 0; i < twennAnim.Length; i++) {
			// Every tween is rewound before it plays, so it always plays from its start.
			twennAnim [i].ResetToBeginning ();
			twennAnim [i].PlayForward ();
		}
	}
}
