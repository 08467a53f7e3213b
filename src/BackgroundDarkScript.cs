/*
 * On each enable, tints the attached UISprite dark or light by isLightColor and fades alpha from 0
 * to that tint's alpha over 0.6 unscaled seconds; disabling stops and rewinds the fade.
 */
using UnityEngine;

public class BackgroundDarkScript : MonoBehaviour
{
	public bool isLightColor;

	private UISprite backgroundSprite;

	private TweenAlpha tweenAlpha;

    private Color backgroundDarkColor = new Color(0f, 0f, 0f, 0.45f);
	private Color backgroundLightColor = new Color(0f, 0f, 0f, 0.2f);

	private float startAlpha = 1f;

	private void OnEnable()
	{

        // Must run first, since it sets startAlpha, the fade's target (0.45 dark, 0.2 light).
        setAsDark();

		if (tweenAlpha == null)
		{
			// The tween is created only once; its settings are reapplied below on every enable.
			tweenAlpha = TweenAlpha.Begin(base.gameObject, 1f, 1f, 0f);
		}
		tweenAlpha.duration = 0.6f;
		tweenAlpha.from = 0f;
		tweenAlpha.to = startAlpha;
		tweenAlpha.style = UITweener.Style.Once;
		tweenAlpha.ignoreTimeScale = true;
		tweenAlpha.method = UITweener.Method.EaseIn;
		tweenAlpha.PlayForward();
	}

	private void OnDisable()
	{
		if (tweenAlpha != null)
		{
			tweenAlpha.StopAllCoroutines();
			tweenAlpha.ResetToBeginning();
		}
	}

	private void setAsDark()
	{
        if (isLightColor) {
            startAlpha = backgroundLightColor.a;
        }
        else {
            startAlpha = backgroundDarkColor.a;
        }
		if (backgroundSprite == null)
		{
			backgroundSprite = GetComponent<UISprite>();
		}
		// Without a UISprite, startAlpha is still set and the fade still runs.
		if (backgroundSprite == null)
		{
			return;
		}
        if (isLightColor) {
            backgroundSprite.color = backgroundLightColor;
            startAlpha = backgroundLightColor.a;
        }
        else {
            backgroundSprite.color = backgroundDarkColor;
            startAlpha = backgroundDarkColor.a;

        }
	}
}
