/*
 * Typed wrapper over ObjectPool that pools SoundEffect prefabs as GameObjects and returns the
 * SoundEffect component on fetch.
 */
using UnityEngine;

public class SoundEffectPool : ObjectPool
{
    public SoundEffectPool(SoundEffect template, int capacity)
        : base(template.gameObject, capacity)
    {
    }

    public SoundEffect GetOne()
    {
        GameObject go = (GameObject)base.GetOne();
        return go.GetComponent<SoundEffect>();
    }
}
