using UnityEngine;

public class BossLifeScript : MonoBehaviour
{
	public UIProgressBar lifeBar;

	public Animator uiAnimator;

	private bool isBossLifeVisible;

	private void Awake()
	{
		uiAnimator.enabled = true;
		// Starts hidden. Hiding deactivates the whole GameObject.
		hideBossLife();
	}

	public void showBossLife()
	{
		// Acts only on the first call after a hide: it shows the panel, refills the bar and
		// replays the show animation.
		if (!isBossLifeVisible)
		{
			isBossLifeVisible = true;
			base.gameObject.SetActive(true);
			if (lifeBar != null)
			{
				lifeBar.value = 1f;
			}
			uiAnimator.enabled = true;
			uiAnimator.Play("ShowBossLifePanelAnim", 0, 0f);
		}
	}

	public void hideBossLife()
	{
		isBossLifeVisible = false;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// Outside boss mode this hides the panel, so it can be called on every life change.
	/// </summary>
	public void updateBossLife()
	{
		if (BossCageController.isBossMode())
		{
			showBossLife();
			if (lifeBar != null)
			{
				lifeBar.value = BossCageController.getBossController().getCurrentBossLifeValue();
			}
		}
		else
		{
			hideBossLife();
		}
	}
}
