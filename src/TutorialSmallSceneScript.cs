/*
 * Restarts the tweens of every animator in animTable when the object starts, doing nothing if the
 * table is unassigned.
 */
using UnityEngine;

public class TutorialSmallSceneScript : MonoBehaviour
{
		
		public TutorialAnimatorScript[] animTable;

		void Start ()
		{
				restartAnimations ();
		}

		public void restartAnimations ()
		{
				if (animTable == null) {
						return;
				}

				for (int i = 0; i < animTable.Length; i++) {
						animTable [i].restartTweens ();
				}
		}
}
