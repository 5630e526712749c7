/*
 * Float tween that drives no component: UpdateValue interpolates from toward to and passes the
 * result to UpdateCallback, skipping the work when no callback is set.
 */
using UnityEngine;
using System;

public class TweenUpdate : Tween
{
	public Action<float> UpdateCallback;

	public float from;

	public float to;

	public static TweenUpdate Add(GameObject g, float duration, float to)
	{
		var tweenUpdate = Get<TweenUpdate>(g, duration);

		tweenUpdate.to = to;

		return tweenUpdate;
	}

	public TweenUpdate From(float v)
	{
		this.from = v;
		return this;
	}

	protected override void UpdateValue(float f)
	{
		if (this.UpdateCallback != null)
		{
			float value = from + (to - from) * f;
			this.UpdateCallback(value);
		}
	}
}
