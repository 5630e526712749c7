// Stand-in for NGUI's UIWidget: a rectangle of width x height around its pivot, with a colour and a depth.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Center,
        Bottom,
    }

    [SerializeField]
    protected Color mColor = Color.white;
    [SerializeField]
    protected Pivot mPivot = Pivot.Center;
    [SerializeField]
    protected int mWidth = 100;
    [SerializeField]
    protected int mHeight = 100;

    public bool autoResizeBoxCollider = false;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = Mathf.Max(0, value);
            if (autoResizeBoxCollider)
            {
                ResizeCollider();
            }
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            mHeight = Mathf.Max(0, value);
            if (autoResizeBoxCollider)
            {
                ResizeCollider();
            }
        }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    // Changing the pivot keeps the rectangle where it is: the transform moves to the new pivot point.
    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value)
            {
                return;
            }
            Vector2 before = pivotOffset;
            mPivot = value;
            Vector2 after = pivotOffset;
            Transform t = transform;
            Vector3 scale = t.localScale;
            Vector3 shift = new Vector3((after.x - before.x) * mWidth * scale.x, (after.y - before.y) * mHeight * scale.y, 0f);
            t.localPosition = t.localPosition + t.localRotation * shift;
            if (autoResizeBoxCollider)
            {
                ResizeCollider();
            }
        }
    }

    // Where the pivot sits in the rectangle: (0, 0) bottom left, (1, 1) top right.
    public Vector2 pivotOffset
    {
        get
        {
            switch (mPivot)
            {
                case Pivot.Bottom: return new Vector2(0.5f, 0f);
                default: return new Vector2(0.5f, 0.5f);
            }
        }
    }

    // Corners in world space: bottom left, top left, top right, bottom right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector2 po = pivotOffset;
            float x0 = -po.x * mWidth;
            float y0 = -po.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return WorldCorners(x0, y0, x1, y1);
        }
    }

    // Fits the BoxCollider2D on this object to the widget's rectangle.
    public void ResizeCollider()
    {
        BoxCollider2D box = GetComponent<BoxCollider2D>();
        if (box == null)
        {
            return;
        }
        Vector2 po = pivotOffset;
        box.size = new Vector2(mWidth, mHeight);
        box.offset = new Vector2((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight);
    }
}
