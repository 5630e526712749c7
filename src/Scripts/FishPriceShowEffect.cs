/*
 * Pooled popup showing a fish's price and icon. Play fits the sprite, sets the "+$" text, replays
 * the position and scale tweens and starts a fade. After one second, ResetEffect restores full
 * alpha and returns the object to GamePlay's pool.
 */
using UnityEngine;
using System.Collections;

public class FishPriceShowEffect : MonoBehaviour {
    public SpriteRenderer spriteRenderer;

    public TextMesh tm;

    private bool runAlpha = false;

    private float time = 0;
    private float alpha = 1;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (runAlpha) {
            time += Time.deltaTime;
            // Fading starts after 0.1 s and drops alpha by one per second, so it would take about
            // 1.1 s to reach zero.
            if (time > 0.1f) {
                alpha -= Time.deltaTime;
                if (alpha <= 0) {
                    alpha = 0;
                    runAlpha = false;
                }

                tm.color = new Color(0, 0, 0, alpha);
                spriteRenderer.color = new Color(1, 1, 1, alpha);
            }
        }
    }

    public void Play(int value, string suffix, Sprite sprite) {
        spriteRenderer.sprite = sprite;

        // Fits the sprite into a 100x60 box: a 2x1 sprite gives rw 50 and rh 60, so ratio is 50
        // and it shows at 100x50.
        float rw = 100f / sprite.bounds.size.x;
        float rh = 60f / sprite.bounds.size.y;
        float ratio = Mathf.Min(rw, rh);

        spriteRenderer.transform.localScale = Vector3.one * ratio;

        gameObject.SetActive(true);
        tm.text = "+$" + value + suffix;
        runAlpha = true;
        alpha = 1;
        time = 0;

        gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        gameObject.GetComponent<TweenPosition>().PlayForward();

        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().PlayForward();

        // The coroutine is started by name, so renaming DestroyWait3Second silently stops the
        // recycle.
        StartCoroutine("DestroyWait3Second");
    }

    //重置特效
    public void ResetEffect() {
        tm.color = new Color(0, 0, 0, 1);
        spriteRenderer.color = new Color(1, 1, 1, 1);
        GamePlay.Instance.GetFishPriceShowPool().RecycleObject(this.gameObject);
        this.gameObject.SetActive(false);
    }

    //1秒后销毁
    public IEnumerator DestroyWait3Second() {
        yield return new WaitForSeconds(1f);

        ResetEffect();
    }
}
