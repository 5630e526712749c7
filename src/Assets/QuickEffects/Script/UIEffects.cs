/*
 * Enter helpers fetch the object's tween with Tween.Get and only move its starting value with
 * From, so the tween keeps the end point it already has. Close helpers create a tween with the
 * type's Add and pass the given value as its end. Width and centred size have no tween type of
 * their own, so they use TweenUpdate with a callback that writes the animated number into the
 * UIWidget. Every helper applies the delay last and returns the tween to the caller.
 */
using UnityEngine;

// EnterCloseAnim / EnterCloseAnim2 调用的进场和出场效果。每个效果在物体上开始一个动画并返回它，由调用者设置缓动。
// 进场效果从给定值变到控件当前状态，出场效果从当前状态变到给定值；都在延迟之后，持续给定时间。

public static class UIAlphaEffect
{
	public static TweenA OnEnter(GameObject g, float alpha, float time, float delay)
	{
		TweenA tween = Tween.Get<TweenA>(g, time);
		tween.From(alpha);
		tween.Delay(delay);
		return tween;
	}

	public static TweenA OnClose(GameObject g, float alpha, float time, float delay)
	{
		TweenA tween = TweenA.Add(g, time, alpha);
		tween.Delay(delay);
		return tween;
	}
}

public static class UIScaleEffect
{
	public static TweenSXYZ OnEnter(GameObject g, float scale, float time, float delay)
	{
		TweenSXYZ tween = Tween.Get<TweenSXYZ>(g, time);
		tween.From(new Vector3(scale, scale, scale));
		tween.Delay(delay);
		return tween;
	}

	public static TweenSXYZ OnClose(GameObject g, float scale, float time, float delay)
	{
		TweenSXYZ tween = TweenSXYZ.Add(g, time, scale);
		tween.Delay(delay);
		return tween;
	}
}

public static class UIPosEffect
{
	//进场：从当前位置偏移(dx, dy)处回到当前位置
	public static TweenXY OnEnter(GameObject g, float dx, float dy, float time, float delay)
	{
		TweenXY tween = Tween.Get<TweenXY>(g, time);
		// The end point is read before From changes anything: with the widget at (100, 0) and dy
		// -50, the move starts at (100, -50) and ends back at (100, 0).
		Vector3 pos = tween.to;
		tween.From(new Vector3(pos.x + dx, pos.y + dy, pos.z));
		tween.Delay(delay);
		return tween;
	}

	//出场：从当前位置移到偏移(dx, dy)处
	public static TweenXY OnClose(GameObject g, float dx, float dy, float time, float delay)
	{
		// The offset is added to the current local position, and only x and y are passed to the
		// tween.
		Vector3 pos = g.transform.localPosition;
		TweenXY tween = TweenXY.Add(g, time, pos.x + dx, pos.y + dy);
		tween.Delay(delay);
		return tween;
	}
}

public static class UISizeEffect
{
	public static TweenH HeightOnEnter(GameObject g, int height, UIWidget.Pivot pivot, float time, float delay)
	{
		// The pivot is set before the tween is made, and it stays set after the effect ends.
		g.GetComponent<UIWidget>().pivot = pivot;
		TweenH tween = Tween.Get<TweenH>(g, time);
		tween.From(height);
		tween.Delay(delay);
		return tween;
	}

	public static TweenUpdate WidthOnEnter(GameObject g, int width, UIWidget.Pivot pivot, float time, float delay)
	{
		UIWidget widget = g.GetComponent<UIWidget>();
		widget.pivot = pivot;
		// The tween runs from the given width to the current one. The width is then set to the
		// start value at once, so the widget does not show at full size during the delay. Example:
		// a widget 200 wide with width 0 is set to 0 and tweens from 0 to 200.
		TweenUpdate tween = TweenWidth(widget, time, width, widget.width);
		widget.width = width;
		tween.Delay(delay);
		return tween;
	}

	public static TweenFillAmount FillOnEnter(GameObject g, float time, float delay)
	{
		TweenFillAmount tween = TweenFillAmount.Add(g, time, 1);
		tween.From(0);
		tween.Delay(delay);
		return tween;
	}

	public static TweenH HeightOnClose(GameObject g, int height, UIWidget.Pivot pivot, float time, float delay)
	{
		g.GetComponent<UIWidget>().pivot = pivot;
		TweenH tween = TweenH.Add(g, time, height);
		tween.Delay(delay);
		return tween;
	}

	public static TweenUpdate WidthOnClose(GameObject g, int width, UIWidget.Pivot pivot, float time, float delay)
	{
		UIWidget widget = g.GetComponent<UIWidget>();
		widget.pivot = pivot;
		TweenUpdate tween = TweenWidth(widget, time, widget.width, width);
		tween.Delay(delay);
		return tween;
	}

	public static TweenFillAmount FillOnClose(GameObject g, float time, float delay)
	{
		TweenFillAmount tween = TweenFillAmount.Add(g, time, 0);
		tween.Delay(delay);
		return tween;
	}

	static TweenUpdate TweenWidth(UIWidget widget, float time, int from, int to)
	{
		TweenUpdate tween = TweenUpdate.Add(widget.gameObject, time, to);
		tween.From(from);
		tween.UpdateCallback = delegate (float value)
		{
			// Each update truncates the float value to a whole width.
			widget.width = (int)value;
		};
		return tween;
	}
}

// 以中心为轴，进场时宽高从零放大到原大小，出场时缩回到零
public static class UICenterDiffuceEffect
{
	public static TweenUpdate OnEnter(GameObject g, float time, float delay)
	{
		TweenUpdate tween = TweenSize(g, time, 0, 1);
		// Calling the callback with 0 shrinks the widget to zero straight away, before the delay
		// runs out.
		tween.UpdateCallback(0);
		tween.Delay(delay);
		return tween;
	}

	public static TweenUpdate OnClose(GameObject g, float time, float delay)
	{
		TweenUpdate tween = TweenSize(g, time, 1, 0);
		tween.Delay(delay);
		return tween;
	}

	static TweenUpdate TweenSize(GameObject g, float time, float from, float to)
	{
		UIWidget widget = g.GetComponent<UIWidget>();
		widget.pivot = UIWidget.Pivot.Center;
		// The size is captured when the tween is built and then scaled by the tween value: 300 ×
		// 100 at 0.5 becomes 150 × 50, truncated to whole units.
		int width = widget.width;
		int height = widget.height;
		TweenUpdate tween = TweenUpdate.Add(g, time, to);
		tween.From(from);
		tween.UpdateCallback = delegate (float f)
		{
			widget.width = (int)(width * f);
			widget.height = (int)(height * f);
		};
		return tween;
	}
}
