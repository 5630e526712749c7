// Stand-in for NGUI's UITweener: the base of TweenScale and TweenPosition. While enabled it runs forward from 0 to
// 1 over duration seconds of game time (linear), applies each step, and disables itself at the end.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;

    float mFactor;

    // Goes back to the start and applies it.
    public void ResetToBeginning()
    {
        mFactor = 0f;
        OnUpdate(0f);
    }

    // Runs (again) from where it is towards the end.
    public void PlayForward()
    {
        enabled = true;
    }

    void Update()
    {
        mFactor = duration > 0f ? mFactor + Time.deltaTime / duration : 1f;
        if (mFactor >= 1f)
        {
            mFactor = 1f;
            OnUpdate(1f);
            enabled = false;
            return;
        }
        OnUpdate(mFactor);
    }

    // Applies the value at progress factor (0 start, 1 end).
    protected abstract void OnUpdate(float factor);
}
