// Stand-in for UnityEngine.AudioClip and AudioSource: nothing is heard. A source keeps its clip, volume
// and loop; a blank clip has no length, so only a looping one counts as playing once played.
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        bool started;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => started && clip != null && loop;

        public void Play() { started = true; }

        public void Stop() { started = false; }

        /// <summary>A one-shot plays beside the source's clip and is not tracked.</summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
    }
}
