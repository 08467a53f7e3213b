// Stand-in for UnityEngine.ParticleSystem: nothing is drawn. A played system is alive for its duration
// plus the particles' lifetime (scaled time), or for ever when it loops, until it is stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        float playedAt;
        bool playing;

        public float duration = 1f;
        public float startLifetime = 0.5f;
        public bool loop;

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public bool IsAlive() => playing && (loop || Time.time - playedAt < duration + startLifetime);
    }
}
