/*
 * Keeps a badge pulsing: whenever no sequence is running, Update chains four scale tweens (up to
 * scaleSize, back to 1, up again, back to 1). The shrink steps last 80% of scaleTime, so 0.2 gives
 * 0.16 s. The last step carries a Delay of scaleDelay.
 */
using UnityEngine;

public class BadgeEffectFunction : MonoBehaviour
{
    private bool executingFlag = false;
    public float scaleSize = 1.1f;
    public float scaleTime = 0.2f;
    public float scaleDelay = 0.5f;

    void Update()
    {
        if (executingFlag) return;

        executingFlag = true;
        TweenSXY.Add(gameObject, scaleTime, scaleSize).Then(() =>
        {
            TweenSXY.Add(gameObject, scaleTime * 0.8f, 1f).Then(() =>
            {
                TweenSXY.Add(gameObject, scaleTime, scaleSize).Then(() =>
                {
                    TweenSXY.Add(gameObject, scaleTime * 0.8f, 1f).Delay(scaleDelay).Then(() =>
                    {
                        // Only this final callback lets Update start the next pulse.
                        executingFlag = false;
                    });
                });               
            });
        });




    }
}
