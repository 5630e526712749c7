// Stand-in for Uween's value tweens (global namespace): TweenVec1 (float), TweenVec1T (one axis of a Transform
// vector), TweenVec3 (Vector3) and TweenVec4 (Vector4). Each lerps `value` from `from` to `to` (unclamped, so
// overshooting easings overshoot) and sets exactly `to` at the end.
using UnityEngine;

public abstract class TweenVec1 : Tween
{
    public float from;
    public float to;

    public abstract float value { get; set; }

    public static T Add<T>(GameObject g, float duration, float to) where T : TweenVec1
    {
        T tween = Get<T>(g, duration);
        tween.to = to;
        return tween;
    }

    protected override void Reset()
    {
        base.Reset();
        from = value;
        to = value;
    }

    public TweenVec1 From(float v)
    {
        from = v;
        value = v;
        return this;
    }

    protected override void UpdateValue(float f)
    {
        value = f == 1 ? to : from + (to - from) * f;
    }
}

public abstract class TweenVec1T : TweenVec1
{
    public abstract Vector3 vector { get; set; }

    protected Transform GetTransform()
    {
        return transform;
    }
}

public abstract class TweenVec3 : Tween
{
    public Vector3 from;
    public Vector3 to;

    public abstract Vector3 value { get; set; }

    public static T Add<T>(GameObject g, float duration, Vector3 to) where T : TweenVec3
    {
        T tween = Get<T>(g, duration);
        tween.to = to;
        return tween;
    }

    public static T Add<T>(GameObject g, float duration, float x, float y, float z) where T : TweenVec3
    {
        return Add<T>(g, duration, new Vector3(x, y, z));
    }

    protected override void Reset()
    {
        base.Reset();
        from = value;
        to = value;
    }

    public TweenVec3 From(Vector3 v)
    {
        from = v;
        value = v;
        return this;
    }

    protected override void UpdateValue(float f)
    {
        if (f == 1)
        {
            value = to;
            return;
        }
        value = new Vector3(
            from.x + (to.x - from.x) * f,
            from.y + (to.y - from.y) * f,
            from.z + (to.z - from.z) * f);
    }
}

public abstract class TweenVec4 : Tween
{
    public Vector4 from;
    public Vector4 to;

    public abstract Vector4 value { get; set; }

    public static T Add<T>(GameObject g, float duration, Vector4 to) where T : TweenVec4
    {
        T tween = Get<T>(g, duration);
        tween.to = to;
        return tween;
    }

    public static T Add<T>(GameObject g, float duration, float x, float y, float z, float w) where T : TweenVec4
    {
        return Add<T>(g, duration, new Vector4(x, y, z, w));
    }

    protected override void Reset()
    {
        base.Reset();
        from = value;
        to = value;
    }

    protected override void UpdateValue(float f)
    {
        if (f == 1)
        {
            value = to;
            return;
        }
        value = new Vector4(
            from.x + (to.x - from.x) * f,
            from.y + (to.y - from.y) * f,
            from.z + (to.z - from.z) * f,
            from.w + (to.w - from.w) * f);
    }
}
