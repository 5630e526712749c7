// Stand-in for NGUI's UIRect: the base of widgets and panels (alpha, final alpha, anchor settings).
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public enum AnchorUpdate
    {
        OnUpdate,
    }

    // One side's anchor. This stand-in keeps the settings but does not lay widgets out:
    // the start code places every widget directly.
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();

    public AnchorUpdate updateAnchors = AnchorUpdate.OnUpdate;

    public abstract float alpha { get; set; }

    // This rect's alpha times the alpha of every UIRect above it in the transform chain.
    public float finalAlpha
    {
        get
        {
            float result = alpha;
            Transform parent = transform.parent;
            while (parent != null)
            {
                UIRect rect = parent.GetComponent<UIRect>();
                if (rect != null)
                {
                    result *= rect.alpha;
                }
                parent = parent.parent;
            }
            return result;
        }
    }

    // Anchors are not laid out here (see AnchorPoint); kept so the callers run as written.
    public void ResetAndUpdateAnchors()
    {
    }

    // The final alpha is computed from the current parents on every read, so there is nothing to refresh.
    public void ParentHasChanged()
    {
    }

    // The corners of a local rectangle in world space: bottom-left, top-left, top-right, bottom-right.
    protected Vector3[] WorldCorners(float x0, float y0, float x1, float y1)
    {
        Transform t = transform;
        return new Vector3[]
        {
            t.TransformPoint(x0, y0, 0f),
            t.TransformPoint(x0, y1, 0f),
            t.TransformPoint(x1, y1, 0f),
            t.TransformPoint(x1, y0, 0f),
        };
    }
}
