using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through audio sources of its own: one-shot effects, looping "static"
/// channels (a new clip on a channel replaces the one playing there) and the music.
/// </summary>
public class RGSSoundManager : MonoBehaviour
{
    private static RGSSoundManager manager = null;

    private AudioSource dynamicSource;
    private AudioSource musicSource;
    private Dictionary<int, AudioSource> staticSources = new Dictionary<int, AudioSource>();

    /// <summary>
    /// The manager, made on first use and kept across scene loads.
    /// </summary>
    public static RGSSoundManager sound()
    {
        if (manager == null)
        {
            GameObject holder = new GameObject("RGSSoundManager");
            DontDestroyOnLoad(holder);
            manager = holder.AddComponent<RGSSoundManager>();
        }
        return manager;
    }

    private void Awake()
    {
        manager = this;
        dynamicSource = gameObject.AddComponent<AudioSource>();
        musicSource = gameObject.AddComponent<AudioSource>();
        musicSource.loop = true;
    }

    public void playDynamic(AudioClip clip, float volume)
    {
        dynamicSource.PlayOneShot(clip, volume);
    }

    public void playStatic(int channel, AudioClip clip, float volume, bool loop)
    {
        AudioSource source;
        if (!staticSources.TryGetValue(channel, out source))
        {
            source = gameObject.AddComponent<AudioSource>();
            staticSources[channel] = source;
        }
        // A looping clip asked for again keeps playing.
        if (source.clip == clip && source.loop && loop && source.isPlaying)
        {
            source.volume = volume;
            return;
        }
        source.Stop();
        source.clip = clip;
        source.volume = volume;
        source.loop = loop;
        source.Play();
    }

    public void stopStatic(int channel)
    {
        AudioSource source;
        if (staticSources.TryGetValue(channel, out source))
        {
            source.Stop();
        }
    }

    /// <summary>
    /// The music already playing is left alone when asked for again.
    /// </summary>
    public void playMusic(AudioClip clip, float volume)
    {
        if (musicSource.clip == clip && musicSource.isPlaying)
        {
            return;
        }
        musicSource.clip = clip;
        musicSource.volume = volume;
        musicSource.Play();
    }
}
