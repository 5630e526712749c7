/*
 * Typed bubble pool that clones the template's GameObject and returns the BubbleEffect component
 * of a spare or new clone.
 */
using UnityEngine;

public class BubbleEffectPool : ObjectPool 
{
	public BubbleEffectPool(BubbleEffect template, int capacity)
		: base (template.gameObject, capacity)
	{
	}

	public BubbleEffect GetOne()
	{
		return (base.GetOne() as GameObject).GetComponent<BubbleEffect>();
	}
}
