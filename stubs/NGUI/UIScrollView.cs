// Stand-in for NGUI's UIScrollView: moves the content of a clipped panel. Moving is instant (no momentum, no
// spring); the content's bounds are those of the active widgets below the scroll view.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public bool restrictWithinPanel = true;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    bool canMoveHorizontally
    {
        get { return movement != Movement.Vertical; }
    }

    bool canMoveVertically
    {
        get { return movement != Movement.Horizontal; }
    }

    // Moves the panel's transform by relative and the clip region back by the same amount, so the clip region
    // stays where it is on screen while the content under it moves; raises the panel's onClipMove.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 offset = p.clipOffset;
            offset.x -= relative.x;
            offset.y -= relative.y;
            p.clipOffset = offset;
        }
    }

    // Puts the start of the content (left and/or top edge) at the start of the clip region.
    public void ResetPosition()
    {
        Vector2 min;
        Vector2 max;
        UIPanel p = panel;
        if (p == null || !GetContentBounds(out min, out max))
        {
            return;
        }
        Vector4 clip = p.finalClipRegion;
        float clipLeft = clip.x - 0.5f * clip.z;
        float clipTop = clip.y + 0.5f * clip.w;
        float dx = canMoveHorizontally ? clipLeft - min.x : 0f;
        float dy = canMoveVertically ? clipTop - max.y : 0f;
        if (dx != 0f || dy != 0f)
        {
            MoveRelative(new Vector3(dx, dy, 0f));
        }
    }

    // Bounds are measured whenever they are needed, so there is nothing cached to drop.
    public void InvalidateBounds()
    {
    }

    // Moves the content back inside the clip region: content larger than the region must cover it, smaller
    // content sits at the left / top. Always instant. Returns true if it moved.
    public bool RestrictWithinBounds(bool instant)
    {
        Vector2 min;
        Vector2 max;
        UIPanel p = panel;
        if (p == null || !GetContentBounds(out min, out max))
        {
            return false;
        }
        Vector4 clip = p.finalClipRegion;
        float dx = 0f;
        float dy = 0f;
        if (canMoveHorizontally)
        {
            dx = Constrain(min.x, max.x, clip.x - 0.5f * clip.z, clip.x + 0.5f * clip.z, true);
        }
        if (canMoveVertically)
        {
            dy = Constrain(min.y, max.y, clip.y - 0.5f * clip.w, clip.y + 0.5f * clip.w, false);
        }
        if (Mathf.Abs(dx) < 0.001f && Mathf.Abs(dy) < 0.001f)
        {
            return false;
        }
        MoveRelative(new Vector3(dx, dy, 0f));
        return true;
    }

    // How far the content must move along one axis to be inside the clip range.
    static float Constrain(float contentMin, float contentMax, float clipMin, float clipMax, bool alignMin)
    {
        if (contentMax - contentMin >= clipMax - clipMin)
        {
            if (contentMin > clipMin)
            {
                return clipMin - contentMin;
            }
            if (contentMax < clipMax)
            {
                return clipMax - contentMax;
            }
            return 0f;
        }
        return alignMin ? clipMin - contentMin : clipMax - contentMax;
    }

    // Bounds of the active widgets below this object, in the panel's space; false if there are none.
    bool GetContentBounds(out Vector2 min, out Vector2 max)
    {
        min = Vector2.zero;
        max = Vector2.zero;
        bool found = false;
        Transform t = transform;
        foreach (UIWidget widget in GetComponentsInChildren<UIWidget>())
        {
            foreach (Vector3 corner in widget.worldCorners)
            {
                Vector3 local = t.InverseTransformPoint(corner);
                if (!found)
                {
                    min = new Vector2(local.x, local.y);
                    max = min;
                    found = true;
                }
                else
                {
                    min = new Vector2(Mathf.Min(min.x, local.x), Mathf.Min(min.y, local.y));
                    max = new Vector2(Mathf.Max(max.x, local.x), Mathf.Max(max.y, local.y));
                }
            }
        }
        return found;
    }
}
