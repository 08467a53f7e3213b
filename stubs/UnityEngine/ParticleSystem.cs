// Stand-in for UnityEngine.ParticleSystem: nothing is drawn. A played system is alive for its duration
// plus the particles' lifetime, 1.5 s of scaled time here (no view or code sets them, and none loops),
// or until it is stopped.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        const float lifetime = 1.5f;

        float playedAt;
        bool playing;

        public void Play()
        {
            playing = true;
            playedAt = Time.time;
        }

        public void Stop() { playing = false; }

        public bool IsAlive() => playing && Time.time - playedAt < lifetime;
    }
}
