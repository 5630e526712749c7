/*
 * Builds a row of page indicator points, one per scroll view item, and keeps the previous and next
 * buttons pointed at the neighbours of the centred item. Initialize must run first: it spawns the
 * points under spPa, evenly spaced and centred on zero, and wires the buttons. Focus then receives
 * the centred item and its neighbours. It moves the highlight, shows or hides each button, and
 * stores the neighbours that the button handlers read. Clear empties the map and destroys the
 * spawned points.
 */
using System.Collections.Generic;
using UnityEngine;

public class PageGuide : MonoBehaviour
{
    Dictionary<ScrollViewItem, PageGuidePoint> guidePoints;

    PageGuidePoint _LastPoint;

    public PageGuidePoint guidePointPrefab;
    public Transform spPa;
    public GameObject btnPre;
    public GameObject btnNext;

    UIScrollViewTool scrollviewTool;

    //当前居中的对象
    ScrollViewItem m_focusItem;
    //上个对象
    ScrollViewItem m_preItem;
    //下个对象
    ScrollViewItem m_nextItem;

    public void Initialize(UIScrollViewTool usvt, List<ScrollViewItem> items)
    {
        scrollviewTool = usvt;

        guidePoints = new Dictionary<ScrollViewItem, PageGuidePoint>();

        Vector2 centerPointSize = guidePointPrefab.Size;
        // Points sit two widths apart, so with a width of 10 and 3 items, size is 40 and halfSize
        // is 20, giving x positions of -20, 0 and 20.
        float size = centerPointSize.x * 2 * (items.Count - 1);
        float halfSize = size / 2;

        int index = 0;
        foreach (var item in items)
        {
            PageGuidePoint point = Instantiate(guidePointPrefab.gameObject, spPa).GetComponent<PageGuidePoint>();
            point.transform.localPosition = new Vector3(centerPointSize.x * 2 * index - halfSize, 0);
            // Dictionary.Add throws if the same item appears twice in the list.
            guidePoints.Add(item, point);
			point.gameObject.SetActive(true);
            point.SetFocus(false, false);
            index += 1;
        }

        //上一个按钮
        if (btnPre != null)
        {
            uiTools.clearOnClick(btnPre);
            // The handler reads m_preItem when clicked, so it follows the latest Focus call, and
            // Focus hides this button when there is no previous item.
            uiTools.setOnClick(btnPre, delegate ()
            {
                //跳转至上一角色
                scrollviewTool.getCenterOnChild().CenterOn(m_preItem.transform);
            });
        }

        //下一个按钮
        if (btnNext != null)
        {
            uiTools.clearOnClick(btnNext);
            uiTools.setOnClick(btnNext, delegate ()
            {
                //跳转至下一角色
                scrollviewTool.getCenterOnChild().CenterOn(m_nextItem.transform);
            });
        }
    }

    //跳转完成
    public void Focus(ScrollViewItem focusItem, ScrollViewItem preItem, ScrollViewItem nextItem)
    {
        // Throws if focusItem was not given to Initialize, or if Clear has since run.
        PageGuidePoint point = guidePoints[focusItem];
        // Refocusing the same item returns here, so the buttons and the stored neighbours are left
        // as they were.
        if(_LastPoint == point)
        {
            return ;
        }

        if (_LastPoint != null)
        {
            _LastPoint.SetFocus(false);
        }
        _LastPoint = point;
        if (_LastPoint != null)
        {
            _LastPoint.SetFocus(true);
        }

        //左右按钮显示隐藏
        if (btnPre != null)
        {
            btnPre.SetActive(preItem != null);
        }
        if (btnNext != null)
        {
            btnNext.SetActive(nextItem != null);
        }

        m_focusItem = focusItem;
        m_preItem = preItem;
        m_nextItem = nextItem;
    }

    public void Clear()
    {
        guidePoints = new Dictionary<ScrollViewItem, PageGuidePoint>();
        // Initialize must be called again before Focus, since the map is now empty.
        NGUITools.DestroyChildren(spPa);
    }
}
