using UnityEngine;

/// <summary>
/// Small show effects for a panel element: a looping scale pulse and a fade-in. They run on
/// unscaled time, since they play while the game has stopped time.
/// </summary>
public class RGSShowScript : MonoBehaviour
{
    private const float fadeInDuration = 0.3f;

    private bool isInitialized = false;
    private Vector3 startScale;
    private float startAlpha;
    private UIWidget widget;

    private bool isBouncing = false;
    private Vector3 bounceFrom;
    private Vector3 bounceTo;
    private float bounceDuration;
    private float bounceTime;

    private bool isFading = false;
    private float fadeTime;
    private OnEndParticleSystemDelegate fadeDoneDelegate;

    private void init()
    {
        if (isInitialized)
        {
            return;
        }
        isInitialized = true;
        startScale = transform.localScale;
        widget = GetComponent<UIWidget>();
        startAlpha = widget != null ? widget.alpha : 1f;
    }

    /// <summary>
    /// Stops the effects and puts back the scale and alpha the element started with.
    /// </summary>
    public void reset()
    {
        init();
        isBouncing = false;
        isFading = false;
        fadeDoneDelegate = null;
        transform.localScale = startScale;
        if (widget != null)
        {
            widget.alpha = startAlpha;
        }
    }

    /// <summary>
    /// Scales from fromScale to toScale and back, each way taking duration seconds, until reset.
    /// </summary>
    public void playBouncing(Vector3 fromScale, Vector3 toScale, float duration)
    {
        init();
        bounceFrom = fromScale;
        bounceTo = toScale;
        bounceDuration = duration;
        bounceTime = 0f;
        isBouncing = true;
        transform.localScale = fromScale;
    }

    /// <summary>
    /// Fades the element in from transparent, then calls onDone (which may be null).
    /// </summary>
    public void playFadeIn(OnEndParticleSystemDelegate onDone)
    {
        init();
        fadeDoneDelegate = onDone;
        fadeTime = 0f;
        isFading = true;
        if (widget != null)
        {
            widget.alpha = 0f;
        }
    }

    private void Update()
    {
        float delta = Time.unscaledDeltaTime;

        if (isBouncing)
        {
            bounceTime += delta;
            float t = Mathf.PingPong(bounceTime / bounceDuration, 1f);
            transform.localScale = Vector3.Lerp(bounceFrom, bounceTo, t);
        }

        if (isFading)
        {
            fadeTime += delta;
            float t = Mathf.Clamp01(fadeTime / fadeInDuration);
            if (widget != null)
            {
                widget.alpha = t * startAlpha;
            }
            if (t >= 1f)
            {
                isFading = false;
                OnEndParticleSystemDelegate del = fadeDoneDelegate;
                fadeDoneDelegate = null;
                if (del != null)
                {
                    del();
                }
            }
        }
    }
}
