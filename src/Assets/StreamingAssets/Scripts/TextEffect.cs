/*
 * Floating "+$value" text that appears at a world position, scales in through TweenScale, then
 * fades out. PlayInPosition activates the object, sets its text and color, resets the fade state
 * and starts a timer coroutine. Update holds full alpha for 0.3 seconds, then lowers alpha by one
 * per second. After four seconds the coroutine returns the object to the GamePlay text effect pool
 * and deactivates it.
 */
using UnityEngine;
using System.Collections;

public partial class TextEffect : MonoBehaviour
{
    public TextMesh tm;

    private bool runAlpha = false;
    private float alpha = 1.0f;
    private float time = 0.0f;
    private Color color = new Color(1, 1, 1, 1);

    void Start()
    {
    }

    void Update()
    {
        if (runAlpha)
        {
            time += Time.deltaTime;
            if (time > 0.3f)
            {
                // The fade lasts about one second after the 0.3 second hold, so it ends well
                // before the four second recycle.
                alpha -= Time.deltaTime;
                if (alpha <= 0.0f)
                {
                    alpha = 0.0f;
                    runAlpha = false;
                }

                color.a = alpha;

                tm.color = color;
            }
        }
    }

    public void PlayInPosition(Vector3 pos, int value, bool rare)
    {
        gameObject.SetActive(true);

        tm.text = "+$" + value + (rare ? "稀有" : string.Empty);
        transform.position = pos;

        runAlpha = true;
        alpha = 1.0f;
        time = 0.0f;

        // Rare values get the 稀有 suffix and a yellow tint, and the rest are white.
        if (rare)
        {
            color.r = 225.0f/255.0f;
            color.g = 220.0f / 255.0f;
            color.b = 0.0f/255.0f;
            color.a = 1.0f;

            tm.color = color;
        }
        else
        {
            color.r = 1.0f;
            color.g = 1.0f;
            color.b = 1.0f;
            color.a = 1.0f;

            tm.color = color;
        }

        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().PlayForward();

        StartCoroutine("DestroyWait5Second");
    }

    public void ResetEffect()
    {
        tm.color = new Color(1, 1, 1, 1);
        GamePlay.Instance.GetTextEffectPool().RecycleObject(gameObject);
        gameObject.SetActive(false);
    }

    public IEnumerator DestroyWait5Second()
    {
        yield return new WaitForSeconds(4);
        ResetEffect();
    }
}
