/*
 * Plays a group of particle systems with their colliders briefly enabled, then polls in Update
 * until none is alive, calls the stored callback once and stops everything.
 */
using System;
using UnityEngine;

public class StartStopParticleScript : MonoBehaviour
{
	public ParticleSystem[] particles;

	public BoxCollider2D boxCollider;

	public CircleCollider2D circleCollider;

	protected OnEndParticleSystemDelegate endDelegate;

	private void Awake()
	{
		stopParticles();
	}

	public virtual void playParticles(OnEndParticleSystemDelegate del)
	{
		endDelegate = del;
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Play();
		}
		if (boxCollider != null)
		{
			boxCollider.enabled = true;
		}
		if (circleCollider != null)
		{
			circleCollider.enabled = true;
		}
		// The colliders are switched off after a delay of 30 given to TORVOROThread; the null
		// check skips that once this component is destroyed.
		TORVOROThread.onPostStart(GC.get(), 30, delegate
		{
			if (!(this == null))
			{
				if (boxCollider != null)
				{
					boxCollider.enabled = false;
				}
				if (circleCollider != null)
				{
					circleCollider.enabled = false;
				}
			}
		});
	}

	public virtual void stopParticles()
	{
		if (boxCollider != null)
		{
			boxCollider.enabled = false;
		}
		if (circleCollider != null)
		{
			circleCollider.enabled = false;
		}
		for (int i = 0; i < particles.Length; i++)
		{
			particles[i].Stop();
		}
	}

	private void Update()
	{
		if (endDelegate == null)
		{
			return;
		}
		int aliveCount = 0;
		for (int i = 0; i < particles.Length; i++)
		{
			if (particles[i].IsAlive())
			{
				aliveCount++;
			}
		}
		// With no particle alive, or an empty array, the callback runs on the next Update.
		if (aliveCount == 0)
		{
			if (endDelegate != null)
			{
				endDelegate();
			}
			stopParticles();
			endDelegate = null;
		}
	}
}
