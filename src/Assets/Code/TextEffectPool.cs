/*
 * Typed text pool whose GetOne returns the TextEffect component of a spare or new clone.
 */
using UnityEngine;

public class TextEffectPool : ObjectPool  
{
	public TextEffectPool(TextEffect template, int capacity)
		: base (template.gameObject, capacity)
	{
	}
	
	public TextEffect GetOne()
	{
		return (base.GetOne() as GameObject).GetComponent<TextEffect>();
	}
}
