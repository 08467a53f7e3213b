/*
 * Keeps a set of particle children and lets only one of them play at a time. Each play call stops
 * and deactivates all of them, then activates and starts the requested index. Indexes at or past
 * the array length are ignored. Awake stops them all at startup. The delayed stop checks `this ==
 * null`, which uses Unity's destroyed-object comparison, so the callback does nothing once the
 * component is gone.
 */
using UnityEngine;

public class FieldParticleEmiterScript : MonoBehaviour
{
	public StartStopParticleScript[] particles;

	private void Awake () 
	{
        stopParticles();
	}

    public void playParticles(int i, OnEndParticleSystemDelegate del)
    {
        stopParticles();
        if (particles.Length <= i) { return; }

        TORVOROUtils.enable(particles[i].gameObject);
        particles[i].playParticles(del);
    }

    public void playParticles(int i)
    {
        stopParticles();
        if (particles.Length <= i) { return; }

        TORVOROUtils.enable(particles[i].gameObject);
        particles[i].playParticles(null);
    }

    public void stopParticles()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].stopParticles();
            TORVOROUtils.disable(particles[i].gameObject);
        }
    }

    public void delayStopParticles()
    {
        TORVOROSyncThread.onPostStart(200, delegate ()
        {
            if (this == null) { return; }
            stopParticles();
        });
    }

    public bool isParticleActive(int id)
    {
        if (particles.Length <= id) { return false; }
        return particles[id].isActiveAndEnabled;
    }

    public StartStopParticleScript getParticleEmiter(int pos)
    {
        if (particles.Length <= pos) { return null; }
        return particles[pos];
    }
}
