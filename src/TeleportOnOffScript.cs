/*
 * Loops a teleport effect: both animators play from the start, are stopped and their sprites
 * cleared after a 5000 delay, then restart after a further 8000, each step scheduled through
 * TORVOROThread.
 */
using UnityEngine;

public class TeleportOnOffScript : MonoBehaviour
{
	public Animator topAnimator;

	public Animator bottomAnimator;

	public SpriteRenderer topSprite;

	public SpriteRenderer bottomSprite;

	private void Awake()
	{
		startAnim();
	}

	private void startAnim()
	{
		topAnimator.enabled = true;
		topAnimator.Play("TeleportAnim", 0, 0f);
		bottomAnimator.enabled = true;
		bottomAnimator.Play("TeleportAnimator", 0, 0f);
		TORVOROThread.onPostStart(this, 5000, delegate
		{
			stopAnim();
		});
	}

	private void stopAnim()
	{
		topAnimator.enabled = false;
		topAnimator.StopPlayback();
		bottomAnimator.enabled = false;
		bottomAnimator.StopPlayback();
		topSprite.sprite = null;
		bottomSprite.sprite = null;
		TORVOROThread.onPostStart(this, 8000, delegate
		{
			startAnim();
		});
	}
}
