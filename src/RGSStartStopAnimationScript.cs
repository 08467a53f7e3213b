using UnityEngine;

/// <summary>
/// Starts and stops the legacy animations of its object and children together.
/// </summary>
public class RGSStartStopAnimationScript : MonoBehaviour
{
    private Animation[] animations;

    private void Awake()
    {
        animations = GetComponentsInChildren<Animation>(true);
    }

    /// <summary>
    /// Plays clipName on every animation; one already playing that clip goes on undisturbed.
    /// </summary>
    public void playAnimations(string clipName, WrapMode mode)
    {
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i].IsPlaying(clipName))
            {
                continue;
            }
            animations[i].wrapMode = mode;
            animations[i].Play(clipName);
        }
    }

    public void stopAnimations()
    {
        for (int i = 0; i < animations.Length; i++)
        {
            animations[i].Stop();
        }
    }
}
