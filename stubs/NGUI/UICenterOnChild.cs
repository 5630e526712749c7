// Stand-in for NGUI's UICenterOnChild: moves the scroll view above it so that a child sits at the centre of the
// clip region (instantly, no spring) and tells onCenter which object is centred.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    public void CenterOn(Transform target)
    {
        if (target == null)
        {
            return;
        }
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel panel = scrollView != null ? scrollView.panel : null;
        if (panel == null)
        {
            return;
        }
        Vector4 clip = panel.finalClipRegion;
        Vector3 local = panel.transform.InverseTransformPoint(target.position);
        float dx = scrollView.movement == UIScrollView.Movement.Vertical ? 0f : clip.x - local.x;
        float dy = scrollView.movement == UIScrollView.Movement.Horizontal ? 0f : clip.y - local.y;
        if (dx != 0f || dy != 0f)
        {
            scrollView.MoveRelative(new Vector3(dx, dy, 0f));
        }
        mCenteredObject = target.gameObject;
        if (onCenter != null)
        {
            onCenter(mCenteredObject);
        }
    }
}
