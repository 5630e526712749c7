// Stand-in for Uween's Tween (global namespace): the base of every tween component. A tween runs in Update by
// Time.deltaTime after its delay, ends on the exact target, disables itself, then raises OnComplete.
using UnityEngine;

public abstract class Tween : MonoBehaviour
{
    public float duration;
    public float delayTime;

    float elapsed;
    Easings easing;

    public event Uween.Callback OnComplete;

    public Easings Easing
    {
        get { return easing ?? Linear.EaseNone; }
        set { easing = value; }
    }

    // Reuses the object's tween of this type (or adds one), resets it and enables it.
    public static T Get<T>(GameObject g, float duration) where T : Tween
    {
        T tween = g.GetComponent<T>();
        if (tween == null)
        {
            tween = g.AddComponent<T>();
        }
        tween.duration = duration;
        tween.Reset();
        tween.enabled = true;
        return tween;
    }

    protected virtual void Reset()
    {
        elapsed = 0;
        delayTime = 0;
        easing = null;
        OnComplete = null;
    }

    // Sets the object's value for the eased progress (0 = start, 1 = target).
    protected abstract void UpdateValue(float easedProgress);

    public Tween Delay(float delay)
    {
        delayTime = delay;
        return this;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < delayTime)
        {
            return;
        }
        float progress = duration > 0 ? (elapsed - delayTime) / duration : 1;
        if (progress < 1)
        {
            UpdateValue(Easing(progress));
            return;
        }
        UpdateValue(1);
        enabled = false;
        Uween.Callback done = OnComplete;
        OnComplete = null;
        if (done != null)
        {
            done();
        }
    }
}

// Then is an extension so that it returns the caller's own tween type (`TweenA a = TweenA.Add(...).Then(...)`).
public static class TweenThenExtension
{
    public static T Then<T>(this T tween, Uween.Callback callback) where T : Tween
    {
        tween.OnComplete += callback;
        return tween;
    }
}
