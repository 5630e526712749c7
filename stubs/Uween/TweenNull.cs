// Stand-in for Uween's TweenNull (global namespace): a tween that changes nothing, used as a timer.
using UnityEngine;

public class TweenNull : Tween
{
    public static TweenNull Add(GameObject g, float duration)
    {
        return Get<TweenNull>(g, duration);
    }

    protected override void UpdateValue(float easedProgress)
    {
    }
}
