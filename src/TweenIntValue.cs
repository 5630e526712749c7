/*
 * Abstract integer tween: subclasses expose an int through value, Reset copies it into from and
 * to, and UpdateValue interpolates linearly between them. The fluent methods rewrite from and to
 * relative to the current value.
 */
using UnityEngine;

public abstract class TweenIntValue : Tween
{
	public int from;
	public int to;

	public static T Add<T>(GameObject g, float duration, int to) where T : TweenIntValue
	{
		T comp = Get<T>(g, duration);

		comp.to = to;

		return comp;
	}

	protected override void Reset()
	{
		base.Reset();
		from = value;
		to = value;
	}

	protected override void UpdateValue(float f)
	{
		// The cast truncates toward zero, so from 0 to 5 at f 0.5 gives 2.
		value = (int)(from + (to - from) * f);
	}

	public TweenIntValue By()
	{
		to = to + value;
		return this;
	}

	public TweenIntValue From(int v)
	{
		from = v;
		value = v;
		return this;
	}

	public TweenIntValue FromBy(int v)
	{
		from = value + v;
		return this;
	}

	public TweenIntValue FromThat()
	{
		from = to;
		// Swaps direction: the tween runs from the stored target back to the current value.
		to = value;
		return this;
	}

	public TweenIntValue FromThatBy()
	{
		from = value + to;
		to = value;
		return this;
	}

	public abstract int value { set; get; }
}
