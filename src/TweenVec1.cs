/*
 * Binds tween values to UI component properties: panel clip offset, local rotation, alpha, RGB and
 * RGBA color, sprite fill amount, slider value and widget height. Most classes look their
 * component up with GetComponent on first use and cache it in a field. A null result is not
 * cached, so the lookup repeats on later calls. The static Add overloads forward to the base Add
 * with the concrete type.
 */
using UnityEngine;

public abstract class TweenVec1Panel : TweenVec1
{
	UIPanel p;
	public abstract Vector2 vector { get; set; }

	protected UIPanel GetPanel()
	{
		if (p == null)
		{
			p = gameObject.GetComponent<UIPanel>();
		}
		return p;
	}
}

public abstract class TweenVec1PanelCO : TweenVec1Panel
{
	public override Vector2 vector
	{
		get
		{
			return GetPanel().clipOffset;
		}
		set
		{
			GetPanel().clipOffset = value;
		}
	}
}

public abstract class TweenVec1R : TweenVec1T
{
	public override Vector3 vector
	{
		get
		{
			// Unity reports eulerAngles in 0..360. Folding them into -180..180 turns 350 into -10,
			// so a tween toward 10 turns 20 degrees rather than 340.
			return GetNormalAngles(GetTransform().localRotation.eulerAngles);
		}
		set
		{
			GetTransform().localRotation = Quaternion.Euler(value);
		}
	}

	public Vector3 GetNormalAngles(Vector3 ang)
	{
		return new Vector3(GetNormalAngles(ang.x), GetNormalAngles(ang.y), GetNormalAngles(ang.z));
	}

	/// <summary>
	/// Adds or subtracts 360 and recurses until the angle lies in [-180, 180]. For example, 540
	/// becomes 180 and -200 becomes 160.
	/// </summary>
	public float GetNormalAngles(float ang)
	{
		if (ang >= -180 && ang <= 180 ) return ang;

		if (ang < -180)
		{
			ang += 360;
		}

		if (ang > 180)
		{
			ang -= 360;
		}

		return GetNormalAngles(ang);
	}
}

public class TweenA : TweenVec1
{
	UIWidget widget;
	UIRect rect;

	public static TweenA Add(GameObject g, float duration, float to)
	{
		return Add<TweenA>(g, duration, to);
	}

	protected UIWidget GetWidget()
	{
		if (widget == null)
		{
			widget = GetComponent<UIWidget>();
		}
		return widget;
	}

	UIRect GetRect()
	{
		if (rect == null)
		{
			rect = GetComponent<UIRect>();
		}
		return rect;
	}

	public override float value
	{
		get
		{
			// Reads the widget's color alpha when a UIWidget exists, otherwise the UIRect alpha.
			if (GetWidget() != null)
			{
				return GetWidget().color.a;
			}
			else
			{
				return GetRect().alpha;
			}
		}
		set
		{
			if (GetWidget() != null)
			{
				UIWidget w = GetWidget();
				Color c = w.color;
				c.a = value;
				w.color = c;
			}
			// Runs on every set, whether or not the widget branch above ran.
			UIRect rect = GetRect();
			rect.alpha = value;
		}
	}
}

public class TweenC : TweenVec3
{
	UIWidget sprite;

	public static TweenC Add(GameObject g, float duration, Vector3 to)
	{
		return Add<TweenC>(g, duration, to);
	}

	public static TweenC Add(GameObject g, float duration, Color to)
	{
		// The Color overload drops alpha and tweens only r, g and b.
		return Add<TweenC>(g, duration, to.r, to.g, to.b);
	}

	public static TweenC Add(GameObject g, float duration, float toR, float toG, float toB)
	{
		return Add<TweenC>(g, duration, toR, toG, toB);
	}

	protected UIWidget GetWidget()
	{
		if (sprite == null)
		{
			sprite = GetComponent<UIWidget>();
		}

		return sprite;
	}

	public override Vector3 value
	{
		get
		{
			var sprite = GetWidget();
			if (sprite == null)
			{
				// With no UIWidget, reads return black as a zero vector and writes are ignored.
				return Vector3.zero;
			}
			Color c = sprite.color;
			return new Vector3(c.r, c.g, c.b);
		}
		set
		{
			var sprite = GetWidget();
			if (sprite == null)
			{
				return ;
			}
			Color c = sprite.color;
			c.r = value.x;
			c.g = value.y;
			c.b = value.z;
			sprite.color = c;
		}
	}
}

public class TweenCA : TweenVec4
{
	UIWidget sprite;

	public static TweenCA Add(GameObject g, float duration, Vector4 to)
	{
		return Add<TweenCA>(g, duration, to);
	}

	public static TweenCA Add(GameObject g, float duration, Color to)
	{
		// The Color-to-Vector4 conversion keeps alpha as w, so all four channels tween.
		return Add<TweenCA>(g, duration, (Vector4)to);
	}

	public static TweenCA Add(GameObject g, float duration, float toR, float toG, float toB, float toA)
	{
		return Add<TweenCA>(g, duration, toR, toG, toB, toA);
	}

	protected UIWidget GetSprite()
	{
		if (sprite == null)
		{
			// Only a UISprite is searched for, even though the field holds it as a UIWidget.
			sprite = GetComponent<UISprite>();
		}

		return sprite;
	}

	override public Vector4 value
	{
		get
		{
			var sprite = GetSprite();
			if (sprite == null)
			{
				return Vector4.zero;
			}
			Color c = sprite.color;
			return sprite == null ? Vector4.zero : new Vector4(c.r, c.g, c.b, c.a);
		}
		set
		{
			var sprite = GetSprite();
			if (sprite != null)
			{
				sprite.color = new Color(value.x, value.y, value.z, value.w);
			}
		}
	}
}

public class TweenFillAmount : TweenVec1
{
    UIBasicSprite sprite;

	public static TweenFillAmount Add(GameObject g, float duration, float to)
    {
        return Add<TweenFillAmount>(g, duration, to);
    }

    protected UIBasicSprite GetSprite()
    {
        if (sprite == null)
        {
			sprite = GetComponent<UIBasicSprite>();
        }
        return sprite;
    }

	public override float value
	{
		get
		{
			var sprite = GetSprite();
			// With no UIBasicSprite, the value reads as 0 and sets are dropped.
			if (sprite == null)
			{
				return 0;
			}
			return sprite.fillAmount;
		}
        set
        {
			var sprite = GetSprite();
			if (sprite == null)
			{
				return;
			}
			sprite.fillAmount = value;
        }
	}
}

public class TweenFillSlider : TweenVec1
{
    UISlider slider;

	public static TweenFillSlider Add(GameObject g, float duration, float to)
    {
        return Add<TweenFillSlider>(g, duration, to);
    }

    protected UISlider GetSlider()
    {
        if (slider == null)
        {
            slider = GetComponent<UISlider>();
        }
        return slider;
    }

	public override float value
	{
		get
		{
			// The lookup result is used without a null check, so the object must carry a UISlider.
			return GetSlider().value;
		}
        set
        {
			GetSlider().value = value;
        }
	}

}

public class TweenH : TweenVec1
{
	UIWidget widget;

	public static TweenH Add(GameObject g, float duration, float to)
	{
		return Add<TweenH>(g, duration, to);
	}

	protected UIWidget GetWidget()
	{
		if (widget == null)
		{
			widget = GetComponent<UIWidget>();
		}
		return widget;
	}

	public override float value
	{
		get
		{
			return GetWidget().height;
		}
		set
		{
			UIWidget w = GetWidget ();
			// Height is an int, so each frame's value is truncated; for example, 99.7 sets 99.
			w.height = (int)value;
		}
	}
}
