// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenScale, TweenPosition): while enabled, a tween
// moves its factor from 0 to 1 (back and forth for PingPong) over duration seconds, of scaled or unscaled
// time, eases it and applies it each Update; a Once tween disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn }
    public enum Style { Once, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;

    /// <summary>True: runs on unscaled time, so it plays on while the game is paused.</summary>
    public bool ignoreTimeScale = true;

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mDelayLeft;

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            return;
        }
        mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
        if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
        {
            mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
            mDirection = -mDirection;
        }
        if (style == Style.Once && mFactor >= 1f)
        {
            mFactor = 1f;
            Sample(mFactor);
            enabled = false;
        }
        else
        {
            Sample(mFactor);
        }
    }

    /// <summary>Plays from where it is towards the end.</summary>
    public void PlayForward()
    {
        mDirection = 1f;
        enabled = true;
    }

    /// <summary>Back to the start (the delay counts again).</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = 0f;
        Sample(mFactor);
    }

    /// <summary>Applies the eased factor.</summary>
    void Sample(float factor)
    {
        float f = Mathf.Clamp01(factor);
        if (method == Method.EaseIn)
        {
            f = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - f));
        }
        OnUpdate(f);
    }

    protected abstract void OnUpdate(float factor);

    /// <summary>Set to play forward from the start over duration seconds.</summary>
    protected void PlayFromStart(float duration)
    {
        mStarted = false;
        mFactor = 0f;
        mDirection = 1f;
        this.duration = duration;
        enabled = true;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    /// <summary>The alpha of the widget or panel on this object.</summary>
    float value
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            return mRect != null ? mRect.alpha : mAlpha;
        }
        set
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            if (mRect != null)
            {
                mRect.alpha = value;
            }
            mAlpha = value;
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    /// <summary>The object's TweenAlpha (added if missing), fading from the current alpha to alpha over
    /// duration seconds, after delay seconds.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha, float delay = 0f)
    {
        TweenAlpha comp = go.GetComponent<TweenAlpha>();
        if (comp == null)
        {
            comp = go.AddComponent<TweenAlpha>();
        }
        comp.PlayFromStart(duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.delay = delay;
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}
