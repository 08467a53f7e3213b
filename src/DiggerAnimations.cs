/*
 * Wraps the digger's Animator parameters and its Spine SkeletonAnimation. Movement code sets
 * speeds, flags and triggers through these methods, and reset clears the Spine state.
 */
using System;
using Spine.Unity;
using UnityEngine;

public class DiggerAnimations : MonoBehaviour {

	private Animator mainAnimator;
	private SkeletonAnimation skeletonAnim;
	
	void Awake() {
		mainAnimator = GetComponent<Animator>();
		skeletonAnim = GetComponent<SkeletonAnimation>();
	}

	public void playDigHorizontal() {
		// Speeds are zeroed and the flags set to digging before the trigger, so it fires with the
		// movement parameters already cleared.
		mainAnimator.SetFloat("speedY", 0);
		mainAnimator.SetFloat("speedX", 0);
		mainAnimator.SetBool("isDigging", true);
		mainAnimator.SetBool("isFlying", false);
		mainAnimator.SetTrigger("digHorizontal");
	}
	
	public void playDigDown() {
		mainAnimator.SetFloat("speedY", 0);
		mainAnimator.SetFloat("speedX", 0);
		mainAnimator.SetBool("isDigging", true);
		mainAnimator.SetBool("isFlying", false);
		mainAnimator.SetTrigger("digDown");
	}


	public void updateIsDead(bool isDead) {
		mainAnimator.SetBool("isDead", isDead);
	}

	public void updateSleep(bool isSleeping) {
		mainAnimator.SetBool("sleep", isSleeping);
	}
	
	public void updateSpeed(float speedX, float speedY, float velX, float velY) {
		mainAnimator.SetFloat("speedY", speedY);
		mainAnimator.SetFloat("speedX", speedX);
		mainAnimator.SetFloat("velX", velX);
		mainAnimator.SetFloat("velY", velY);
	}

	public void setTrigger(String trigger) {
		mainAnimator.SetTrigger(trigger);
	}
	
	public void updateBools(bool isDigging, bool isFlying) {
		mainAnimator.SetBool("isDigging", isDigging);
		mainAnimator.SetBool("isFlying", isFlying);
	}

	public void reset() {
		// Clears the Spine state, then puts an empty animation with zero mix time on track 0.
		skeletonAnim.ClearState();  
		skeletonAnim.state.SetEmptyAnimation(0, 0);
	}
}
