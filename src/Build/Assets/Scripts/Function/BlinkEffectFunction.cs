/*
 * Keeps a widget blinking: whenever no cycle is running, Update fades alpha to minAlpha and back
 * to maxAlpha with ease-in-out quadratic tweens of duration seconds each. executingFlag stays set
 * until the second tween's callback.
 */
using UnityEngine;

public class BlinkEffectFunction : MonoBehaviour
{
    private bool executingFlag = false;
    [SerializeField]
    private float minAlpha = 0.3f;
    [SerializeField]
    private float maxAlpha = 1f;
    [SerializeField]
    private float duration = 0.5f;

    void Update()
    {
        if (executingFlag) return;

        executingFlag = true;
        Quadratic.EaseInOutQuad(TweenA.Add(gameObject, duration, minAlpha)).Then(() =>
        {
            Quadratic.EaseInOutQuad(TweenA.Add(gameObject, duration, maxAlpha)).Then(() =>
            {
                executingFlag = false;
            });
        });




    }
}
