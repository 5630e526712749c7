// Stand-in for Uween's transform tweens (global namespace): TweenY (localPosition.y), TweenXY (localPosition x and
// y), TweenSXY (localScale x and y), TweenSXYZ (localScale), TweenRX/TweenRY/TweenRZ (one local Euler angle, built
// on the project's TweenVec1R).
using UnityEngine;

public class TweenY : TweenVec1T
{
    public static TweenY Add(GameObject g, float duration, float to)
    {
        return Add<TweenY>(g, duration, to);
    }

    public override Vector3 vector
    {
        get { return GetTransform().localPosition; }
        set { GetTransform().localPosition = value; }
    }

    public override float value
    {
        get { return vector.y; }
        set
        {
            Vector3 v = vector;
            v.y = value;
            vector = v;
        }
    }
}

public class TweenXY : TweenVec3
{
    public static TweenXY Add(GameObject g, float duration, float toX, float toY)
    {
        return Add<TweenXY>(g, duration, toX, toY, 0);
    }

    public override Vector3 value
    {
        get { return transform.localPosition; }
        set
        {
            Vector3 v = transform.localPosition;
            v.x = value.x;
            v.y = value.y;
            transform.localPosition = v;
        }
    }
}

public class TweenSXY : TweenVec1T
{
    public static TweenSXY Add(GameObject g, float duration, float to)
    {
        return Add<TweenSXY>(g, duration, to);
    }

    public override Vector3 vector
    {
        get { return GetTransform().localScale; }
        set { GetTransform().localScale = value; }
    }

    public override float value
    {
        get { return vector.x; }
        set
        {
            Vector3 v = vector;
            v.x = value;
            v.y = value;
            vector = v;
        }
    }
}

public class TweenSXYZ : TweenVec3
{
    public static TweenSXYZ Add(GameObject g, float duration, float to)
    {
        return Add<TweenSXYZ>(g, duration, to, to, to);
    }

    public override Vector3 value
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }
}

public class TweenRX : TweenVec1R
{
    public static TweenRX Add(GameObject g, float duration, float to)
    {
        return Add<TweenRX>(g, duration, to);
    }

    public override float value
    {
        get { return vector.x; }
        set
        {
            Vector3 v = vector;
            v.x = value;
            vector = v;
        }
    }
}

public class TweenRY : TweenVec1R
{
    public static TweenRY Add(GameObject g, float duration, float to)
    {
        return Add<TweenRY>(g, duration, to);
    }

    public override float value
    {
        get { return vector.y; }
        set
        {
            Vector3 v = vector;
            v.y = value;
            vector = v;
        }
    }
}

public class TweenRZ : TweenVec1R
{
    public static TweenRZ Add(GameObject g, float duration, float to)
    {
        return Add<TweenRZ>(g, duration, to);
    }

    public override float value
    {
        get { return vector.z; }
        set
        {
            Vector3 v = vector;
            v.z = value;
            vector = v;
        }
    }
}
