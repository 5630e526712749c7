// Stand-in for NGUI's UIPanel: groups widgets with a depth and an alpha, and clips them to a region.
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    // Raised whenever clipOffset changes (UIScrollView.MoveRelative moves it).
    public OnClippingMoved onClipMove;

    [SerializeField]
    protected float mAlpha = 1f;
    [SerializeField]
    protected int mDepth = 0;
    [SerializeField]
    protected Vector2 mClipOffset = Vector2.zero;
    // Clip region in the panel's space: x, y centre, z width, w height. A zero size means the whole screen.
    [SerializeField]
    protected Vector4 mClipRange = Vector4.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset.x == value.x && mClipOffset.y == value.y)
            {
                return;
            }
            mClipOffset = value;
            if (onClipMove != null)
            {
                onClipMove(this);
            }
        }
    }

    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    // Clip region moved by clipOffset, in the panel's space: x, y centre, z width, w height.
    public Vector4 finalClipRegion
    {
        get
        {
            float w = mClipRange.z;
            float h = mClipRange.w;
            if (w <= 0f || h <= 0f)
            {
                UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);
                h = root != null ? root.activeHeight : Screen.height;
                w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
            }
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, w, h);
        }
    }

    // Corners of the clip region in world space: bottom left, top left, top right, bottom right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 cr = finalClipRegion;
            float x0 = cr.x - 0.5f * cr.z;
            float y0 = cr.y - 0.5f * cr.w;
            float x1 = x0 + cr.z;
            float y1 = y0 + cr.w;
            return WorldCorners(x0, y0, x1, y1);
        }
    }
}
