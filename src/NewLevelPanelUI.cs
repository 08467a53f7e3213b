/*
 * Builds a level-up popup from a prefab that is destroyed on hide, fills its level and
 * diamond-reward labels, and plays pulses, a sprite animation, a sound and confetti. onAwake
 * resets every effect through hidePopup so that showPopup starts from a known state. The
 * tap-to-hide button appears only after a 500 ms delay, and clicking it resets the effects again
 * before closing.
 */
using UnityEngine;

public class NewLevelPanelUI : TORVOROGuiPanelInterface
{
	public RapidStartStopParticleScript confetiParticle;
	public GameObject expPanel;
	public RGSShowScript btnTapToHide;
	public RGSShowScript rewardPanel;
	public RGSShowScript pulseOne;
	public RGSShowScript pulseTwo;
	public Animator animatorSprite;

	public UILabel lNewLevel;
	public UILabel lDiamondsToAdd;

	public static NewLevelPanelUI create ()
	{
		NewLevelPanelUI gui = TORVOROGuiPanelInterface.create<NewLevelPanelUI> (
			"Panels/NewLevelPanelUI", "NewLevelPanelUI");
		gui.destroyOnHide = true;
		return gui;
	}

	public override void onAwake (TORVOROData data)
	{
		hidePopup ();
	}

	public NewLevelPanelUI showWithLevel (int newLevel)
	{
		// The reward comes from the diamondsPerLevel data value and falls back to 0.
		lDiamondsToAdd.text = TORVOROUtils.emptyString + GC.Data.getInt ("diamondsPerLevel", 0);
		lNewLevel.text = TORVOROLoc.Get ("newlevelpanelui_reached_new_level") + " " + newLevel;
		onShow ();
		// showed popup
		showPopup ();

		// reward player for 1 level
		GC.get ().refreshCounters ();

		return this;
	}

	protected void showPopup ()
	{
		gameObject.SetActive (true);
		btnTapToHide.reset ();
		if (rewardPanel != null) {
			rewardPanel.reset ();
		}
		btnTapToHide.gameObject.SetActive (false);

		pulseOne.playBouncing (new Vector3 (0.9f, 0.9f, 1f), Vector3.one, 2f);
		pulseTwo.playBouncing (new Vector3 (0.87f, 0.87f, 1f), Vector3.one, 1.7f);
		// This call comes before onPostStart schedules the reveal, so it does not cancel that
		// reveal.
		StopAllCoroutines ();

		// Restarts the clip from normalized time 0 on layer 0, even if it is already playing.
		animatorSprite.Play ("showNewUnlockedSpriteAnim", 0, 0f);

		// After 500 ms the hide button is switched on and faded in, then bounces between full
		// scale and 0.9. The reward panel is optional and null-checked here, as in the resets.
		TORVOROThread.onPostStart (this, 500, delegate {
			btnTapToHide.gameObject.SetActive (true);
			btnTapToHide.playFadeIn (delegate {
				// play bouncing
				btnTapToHide.playBouncing (Vector3.one, new Vector3(0.9f, 0.9f, 1f), 2f);
			});

			if (rewardPanel != null) {
				rewardPanel.playFadeIn (null);
			}
		});
		// play sound
		FactorySound.factory ().playFoundNewItem ();
		// play confeti particle
		confetiParticle.playParticles (null);
	}

	protected void hidePopup ()
	{
		// stop emmiting new particle
		confetiParticle.stopParticles ();
		// Collapses the experience panel to zero scale as part of the reset.
		expPanel.transform.localScale = Vector3.zero;
		btnTapToHide.reset ();
		if (rewardPanel != null) {
			rewardPanel.reset ();
		}
		pulseOne.reset ();
		pulseTwo.reset ();
	}

	public void onClickedHidePopup ()
	{
		hidePopup ();
		onClickClose ();
	}
}
