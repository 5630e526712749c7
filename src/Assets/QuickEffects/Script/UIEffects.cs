using UnityEngine;

// Enter and close effects started by EnterCloseAnim / EnterCloseAnim2. Each starts a tween on the object and
// returns it, so that the caller can set its Easing. An enter effect goes from the given value to the widget's
// present state, a close effect from the present state to the given value; both after the delay, over the time.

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
	// Enter: from the present position moved by (dx, dy) back to the present position.
	public static TweenXY OnEnter(GameObject g, float dx, float dy, float time, float delay)
	{
		TweenXY tween = Tween.Get<TweenXY>(g, time);
		Vector3 pos = tween.to;
		tween.From(new Vector3(pos.x + dx, pos.y + dy, pos.z));
		tween.Delay(delay);
		return tween;
	}

	// Close: from the present position to the present position moved by (dx, dy).
	public static TweenXY OnClose(GameObject g, float dx, float dy, float time, float delay)
	{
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
			widget.width = (int)value;
		};
		return tween;
	}
}

// Grows the widget's width and height from zero about its centre (enter) and shrinks them back to zero (close).
public static class UICenterDiffuceEffect
{
	public static TweenUpdate OnEnter(GameObject g, float time, float delay)
	{
		TweenUpdate tween = TweenSize(g, time, 0, 1);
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
