/*
 * Queues console texts and hands out found-item popups from fixed pools. playTextAnim pushes a
 * text onto a stack, and each customUpdate pops one and gives it to the first idle label. Mineral,
 * gem and treasure calls each take the first inactive FoundTreasureScript. reset stops every label
 * and popup.
 */
using System;
using System.Collections;
using UnityEngine;

public class InGameAnimControllerScript : TORVOROCustomRealTimeRefreshScript
{
	private void Awake()
	{
		// updateNumberPerSecond is set to 3 before reset, which hides all popups and labels at
		// start.
		this.updateNumberPerSecond = 3f;
		this.reset();
	}

	public void reset()
	{
		this.stopAnimations();
		this.stopLabels();
	}

	public override void customUpdate()
	{
		if (this.textToShow.Count <= 0)
		{
			return;
		}
		// The stack is last-in first-out, so the newest pending text is shown first; if every
		// label is busy, the popped text is dropped.
		this.playTextAnimFromStack((TextWithColorObject)this.textToShow.Pop());
	}

	private void stopLabels()
	{
		for (int i = 0; i < this.labelConsoleAnim.Length; i++)
		{
			this.labelConsoleAnim[i].stopAnimation();
		}
	}

	private void playTextAnimFromStack(TextWithColorObject objectData)
	{
		for (int i = 0; i < this.labelConsoleAnim.Length; i++)
		{
			if (!this.labelConsoleAnim[i].isPlaying())
			{
				this.labelConsoleAnim[i].playAnimation(objectData.textToShow, objectData.textColor);
				return;
			}
		}
	}

	public void playTextAnim(string text, Color color)
	{
		// Texts arriving while timeScale is below 0.1 are not queued at all.
		if (Time.timeScale < 0.1f)
		{
			return;
		}
		this.textToShow.Push(new TextWithColorObject(text, color));
	}

	public void clearAll()
	{
		// Only pending texts are discarded; labels already playing keep running.
		this.textToShow = new Stack();
	}

	private void stopAnimations()
	{
		for (int i = 0; i < this.treasureAnim.Length; i++)
		{
			this.treasureAnim[i].stopAnimations();
			this.treasureAnim[i].gameObject.SetActive(false);
		}
	}

	public void playMineralAnim(long mineralID)
	{
		// When every popup is active the request is ignored; the same holds for gems and
		// treasures.
		for (int i = 0; i < this.treasureAnim.Length; i++)
		{
			if (!this.treasureAnim[i].isActiveAndEnabled)
			{
				this.treasureAnim[i].playAnimationMineral((MineralType)(byte)mineralID, TORVOROLoc.Get("console_found_mineral"));
				return;
			}
		}
	}

	public void playGemsAnim(GameIds gemID)
	{
		for (int i = 0; i < this.treasureAnim.Length; i++)
		{
			if (!this.treasureAnim[i].isActiveAndEnabled)
			{
				// Coins and other unmatched ids still stop at the first free popup without showing
				// anything.
				if (gemID == GameIds.Ico_Diamonds || gemID == (GameIds)MineralType.Mineral_Special_Treasure_1)
				{
					this.treasureAnim[i].playAnimationSpecial(MineralType.Mineral_Special_Treasure_1, TORVOROLoc.Get("console_found_gems"));
				}
				else if (gemID == GameIds.Ico_Wood || gemID == (GameIds)MineralType.Mineral_Special_Treasure_3)
				{
					this.treasureAnim[i].playAnimationSpecial(MineralType.Mineral_Special_Treasure_3, TORVOROLoc.Get("console_found_wood"));
				}
				else if (gemID == GameIds.Ico_Pills || gemID == (GameIds)MineralType.Mineral_Special_Treasure_2)
				{
					this.treasureAnim[i].playAnimationSpecial(MineralType.Mineral_Special_Treasure_2, TORVOROLoc.Get("console_found_pills"));
				}
				return;
			}
		}
	}

	public void playTreasureAnim(MineralType treasureType)
	{
		for (int i = 0; i < this.treasureAnim.Length; i++)
		{
			if (!this.treasureAnim[i].isActiveAndEnabled)
			{
				this.treasureAnim[i].playAnimationTreasure(treasureType, TORVOROLoc.Get("console_found_treasure"));
				return;
			}
		}
	}

	public TextGameScript[] labelConsoleAnim;

	public FoundTreasureScript[] treasureAnim;

	private Stack textToShow = new Stack();
}
