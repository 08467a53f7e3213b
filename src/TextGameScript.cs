using UnityEngine;

/// <summary>
/// One line of the in-game console: shows a message for a while, then hides until the next one.
/// </summary>
public class TextGameScript : MonoBehaviour
{
    public UILabel lText;
    public float showSeconds = 2f;

    private float timeLeft = 0f;

    public void playAnimation(string text, Color color)
    {
        lText.text = text;
        lText.color = color;
        timeLeft = showSeconds;
        gameObject.SetActive(true);
    }

    public bool isPlaying()
    {
        return timeLeft > 0f && gameObject.activeSelf;
    }

    public void stopAnimation()
    {
        timeLeft = 0f;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (timeLeft <= 0f)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            stopAnimation();
        }
    }
}
