/*
 * Start collects the ScrollViewItem children in hierarchy order and hands them to pageGuide. It
 * then subscribes to the centring event and centres the first item; with no items it does none of
 * this. OnCenter ignores objects that are not items or are already centred. Otherwise it passes
 * the centred item with its neighbours, using null past either end.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIScrollViewTool : MonoBehaviour
{
    public UICenterOnChild centerOnChild;
    public PageGuide pageGuide;

    //按子物体顺序排列的分页
    List<ScrollViewItem> items = new List<ScrollViewItem>();

    //当前居中的对象
    ScrollViewItem m_centerItem;

    void Start()
    {
        items = new List<ScrollViewItem>(GetComponentsInChildren<ScrollViewItem>());
        if (items.Count == 0)
        {
            return;
        }

        pageGuide.Initialize(this, items);

        centerOnChild.onCenter += OnCenter;
        centerOnChild.CenterOn(items[0].transform);
    }

    public UICenterOnChild getCenterOnChild()
    {
        return centerOnChild;
    }

    //居中对象改变时，通知分页指示当前对象及其前后对象
    void OnCenter(GameObject centeredObject)
    {
        ScrollViewItem item = centeredObject != null ? centeredObject.GetComponent<ScrollViewItem>() : null;
        if (item == null || item == m_centerItem)
        {
            return;
        }

        int index = items.IndexOf(item);
        if (index < 0)
        {
            return;
        }
        m_centerItem = item;

        ScrollViewItem preItem = index > 0 ? items[index - 1] : null;
        ScrollViewItem nextItem = index < items.Count - 1 ? items[index + 1] : null;
        pageGuide.Focus(item, preItem, nextItem);
    }
}
