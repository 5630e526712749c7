/*
 * Typed wrapper over ObjectPool that pools FishPriceShowEffect prefabs as GameObjects and returns
 * that component from each fetched object.
 */
using UnityEngine;

public class FishPriceShowPool : ObjectPool
{
    public FishPriceShowPool(FishPriceShowEffect template, int capacity)
        : base(template.gameObject, capacity)
    {
    }

    public FishPriceShowEffect GetOne()
    {
        GameObject go = (GameObject)base.GetOne();
        return go.GetComponent<FishPriceShowEffect>();
    }
}
