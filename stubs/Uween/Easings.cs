// Stand-in for Uween's easings (global namespace): the Easings function type (linear progress 0..1 -> eased
// progress) and the easing families, each with EaseIn, EaseOut, EaseInOut and EaseOutIn (Linear: EaseNone).
using System;

public delegate float Easings(float t);

static class EaseShape
{
    // First half eases in, second half eases out.
    public static float InOut(Easings easeIn, Easings easeOut, float t)
    {
        return t < 0.5f ? easeIn(t * 2) * 0.5f : 0.5f + easeOut(t * 2 - 1) * 0.5f;
    }

    // First half eases out, second half eases in.
    public static float OutIn(Easings easeIn, Easings easeOut, float t)
    {
        return t < 0.5f ? easeOut(t * 2) * 0.5f : 0.5f + easeIn(t * 2 - 1) * 0.5f;
    }

    // Ease-out mirror of an ease-in curve.
    public static float Out(Easings easeIn, float t)
    {
        return 1 - easeIn(1 - t);
    }
}

public static class Linear
{
    public static float EaseNone(float t)
    {
        return t;
    }
}

public static class Back
{
    const float S = 1.70158f;

    public static float EaseIn(float t)
    {
        return t * t * ((S + 1) * t - S);
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Bounce
{
    public static float EaseIn(float t)
    {
        return 1 - EaseOut(1 - t);
    }

    public static float EaseOut(float t)
    {
        const float k = 7.5625f;
        if (t < 1 / 2.75f)
        {
            return k * t * t;
        }
        if (t < 2 / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return k * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return k * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return k * t * t + 0.984375f;
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Circular
{
    public static float EaseIn(float t)
    {
        return 1 - MathF.Sqrt(MathF.Max(0, 1 - t * t));
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Cubic
{
    public static float EaseIn(float t)
    {
        return t * t * t;
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Elastic
{
    const float Period = 0.3f;

    public static float EaseIn(float t)
    {
        if (t <= 0 || t >= 1)
        {
            return t <= 0 ? 0 : 1;
        }
        float u = t - 1;
        return -MathF.Pow(2, 10 * u) * MathF.Sin((u - Period / 4) * (2 * MathF.PI) / Period);
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Exponential
{
    public static float EaseIn(float t)
    {
        return t <= 0 ? 0 : MathF.Pow(2, 10 * (t - 1));
    }

    public static float EaseOut(float t)
    {
        return t >= 1 ? 1 : 1 - MathF.Pow(2, -10 * t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Quadratic
{
    public static float EaseIn(float t)
    {
        return t * t;
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }

    public static T EaseInQuad<T>(T tween) where T : Tween
    {
        tween.Easing = EaseIn;
        return tween;
    }

    public static T EaseOutQuad<T>(T tween) where T : Tween
    {
        tween.Easing = EaseOut;
        return tween;
    }

    public static T EaseInOutQuad<T>(T tween) where T : Tween
    {
        tween.Easing = EaseInOut;
        return tween;
    }
}

public static class Quartic
{
    public static float EaseIn(float t)
    {
        return t * t * t * t;
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Quintic
{
    public static float EaseIn(float t)
    {
        return t * t * t * t * t;
    }

    public static float EaseOut(float t)
    {
        return EaseShape.Out(EaseIn, t);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}

public static class Sine
{
    public static float EaseIn(float t)
    {
        return 1 - MathF.Cos(t * MathF.PI / 2);
    }

    public static float EaseOut(float t)
    {
        return MathF.Sin(t * MathF.PI / 2);
    }

    public static float EaseInOut(float t)
    {
        return EaseShape.InOut(EaseIn, EaseOut, t);
    }

    public static float EaseOutIn(float t)
    {
        return EaseShape.OutIn(EaseIn, EaseOut, t);
    }
}
