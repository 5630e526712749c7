/*
 * Bobs an arrow: each cycle reads the current local y, eases up 10 units in 0.5 s, then back to
 * that y. executingFlag blocks a new cycle until the last callback.
 */
using UnityEngine;
public class DownArrowEffectFunction : MonoBehaviour
{
    private bool executingFlag = false;

    void Update()
    {
        if (executingFlag) return;

        executingFlag = true;

        float posY = transform.localPosition.y;
        Quadratic.EaseInQuad(TweenY.Add(gameObject, 0.5f, posY + 10)).Then(() =>
        {
            Quadratic.EaseOutQuad(TweenY.Add(gameObject, 0.5f, posY)).Then(() =>
            {
                executingFlag = false;
            });
        });

    }
}
