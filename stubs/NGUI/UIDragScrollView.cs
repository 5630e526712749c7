// Stand-in for NGUI's UIDragScrollView: marks an object whose drags scroll a scroll view (there is no
// drag delivery in this stand-in; the reference and the enabled flag are kept).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    void Start()
    {
        if (scrollView == null)
        {
            scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        }
    }
}
