// Stand-in for UnityEngine.AudioClip and AudioSource: nothing is heard. A source keeps its clip, volume
// and loop; a played clip counts as playing for its length (scaled time), or for ever when it loops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        float playedAt;
        bool started;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => started && clip != null && (loop || Time.time - playedAt < clip.length);

        public void Play()
        {
            started = true;
            playedAt = Time.time;
        }

        public void Stop() { started = false; }

        /// <summary>A one-shot plays beside the source's clip and is not tracked.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }
}
