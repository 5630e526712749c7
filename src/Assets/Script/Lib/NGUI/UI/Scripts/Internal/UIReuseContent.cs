/*
 * Recycles a fixed pool of cachedItemCount item objects inside an NGUI scroll view so that a list
 * of integer ids longer than the pool can be shown. Awake finds the parent panel and scroll view,
 * builds the pool on a grid of itemWidth or itemHeight steps, and hooks the panel's clip movement
 * to WrapContent. While scrolling, WrapContent moves items that fall more than half a pool length
 * from the view center by whole pool lengths and rebinds them. Each item's data index is read back
 * from its local position, so positions and mIdList must stay in step. SetData should be called
 * before the id lookups, removals and scrolling helpers are used.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Reuse Content")]
public class UIReuseContent : MonoBehaviour {
    /// <summary>
    /// Receives the pooled item object, the id stored at dataIndex in the id list, the item's pool
    /// slot, and its data index.
    /// </summary>
    public delegate void OnInitializeItem(GameObject go, int id, int viewIndex, int dataIndex);

    public int itemWidth = 100;
    public int itemHeight = 100;

    /// <summary>
    /// When true, WrapContent deactivates items that lie outside the clip area widened by one
    /// itemSize on each side, except items that are currently pressed.
    /// </summary>
    public bool cullContent = false;

    /// <summary>
    /// Pool size. mChildren is created with this length in InitChildren and later loops run up to
    /// it, so it should not change after Awake.
    /// </summary>
    public int cachedItemCount;

    public OnInitializeItem onInitializeItem;
    public GameObject itemPrefab;

    protected Transform mTrans;

    protected UIPanel mPanel;
    protected UIScrollView mScroll;

    protected bool mHorizontal = false;

    [System.NonSerialized]
    private int mDataCount = 0;
    /// <summary>
    /// SetData calls Awake itself, and this flag stops the pool from being built a second time when
    /// Unity later calls Awake.
    /// </summary>
    private bool IsInit = false;
    private List<int> mIdList = new List<int>();     // 数据的 idList

    private Transform[] mChildren;          // 缓存的 object

    private Vector3[] mCorners = new Vector3[4];

    /// <summary>
    /// Step along the scroll axis, taken from itemWidth or itemHeight once mHorizontal is known.
    /// </summary>
    private int itemSize = 100;
    /// <summary>
    /// The first SetData resets the scroll position; later calls keep it and pull stray items back
    /// instead.
    /// </summary>
    private bool mIsFirstSetData = true;

    public UIScrollView ScrollView { get { return mScroll; } }

    void Awake() {
        if (IsInit)
            return;
        IsInit = true;
        // CacheScrollView has to run first because InitChildren picks itemSize and the layout axis
        // from mHorizontal.
        CacheScrollView();
        InitChildren();
        // The assignment replaces any onClipMove handler already on the panel, so each clip
        // movement runs WrapContent.
        if (mScroll != null)
            mScroll.GetComponent<UIPanel>().onClipMove = OnMove;
    }

    protected virtual void OnMove(UIPanel panel) {
        WrapContent();
    }

    void InitChildren() {
        itemSize = mHorizontal ? itemWidth : itemHeight;
        mChildren = new Transform[cachedItemCount];
        for (int i = 0; i < cachedItemCount; i++) {
            GameObject obj = GameObject.Instantiate(itemPrefab);
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            var uiRect = obj.GetComponent<UIRect>();
            if (uiRect != null)
                uiRect.ParentHasChanged();

            // Items start inactive; the DataCount setter turns on the ones that have data.
            obj.SetActive(false);

            mChildren[i] = obj.transform;
        }
        // DataCount is still 0 here, so UpdateItem only places the items and binds nothing.
        ResetChildPositions();
    }

    protected bool CacheScrollView() {
        mTrans = transform;
        mPanel = NGUITools.FindInParents<UIPanel>(gameObject);
        mPanel.ResetAndUpdateAnchors();
        mScroll = mPanel.GetComponent<UIScrollView>();
        if (mScroll == null)
            return false;
        // Any movement other than Horizontal or Vertical returns false and leaves the vertical
        // layout; Awake ignores the return value.
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
            mHorizontal = true;
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
            mHorizontal = false;
        else
            return false;
        return true;
    }

    /// <summary>
    /// Slot i is placed at x = i * itemWidth or y = -i * itemHeight. With itemHeight 100, slot 3
    /// sits at y = -300, which GetRealIndex maps back to data index 3.
    /// </summary>
    public void ResetChildPositions() {
        if (mHorizontal) {
            for (int i = 0; i < cachedItemCount; i++) {
                Transform t = mChildren[i];
                t.localPosition = new Vector3(i * itemWidth, 0f, 0f);
                UpdateItem(t, i);
            }
        } else {
            for (int i = 0; i < cachedItemCount; i++) {
                Transform t = mChildren[i];
                Vector3 pos = new Vector3(0, -i * itemHeight, 0);
                t.localPosition = pos;
                UpdateItem(t, i);
            }
        }
    }

    public int DataCount {
        get {
            return mDataCount;
        }
        // Negative or unchanged values are ignored. Otherwise the first min(count, pool) items are
        // switched on and the rest off, without moving them. With a pool of 8 and 5 ids, items 0
        // to 4 are active and 5 to 7 inactive.
        private set {
            if (value < 0 || mDataCount == value)
                return;
            mDataCount = value;
            int count = Mathf.Min(mDataCount, cachedItemCount);
            for (int i = 0; i < count; i++)
                mChildren[i].gameObject.SetActive(true);
            for (int i = mDataCount; i < cachedItemCount; i++)
                mChildren[i].gameObject.SetActive(false);
        }
    }

    private int IndexMax {
        get {
            // Number of pool slots in use, the smaller of the pool size and the data count.
            return cachedItemCount > mDataCount ? mDataCount : cachedItemCount;
        }
    }

    public void ResetContent() {
        int count = IndexMax;
        for (int i = 0; i < count; i++)
            UpdateItem(mChildren[i], i);
    }

    /// <summary>
    /// With itemSize 100 and a pool of 8, extents is 800 and itemExtents 400. A horizontal item at
    /// x 0 with the view center at x 500 has distance -500, so it moves by RoundToInt(500 / 800) *
    /// 800 to x 800, which is data index 8. It is moved and rebound only if there are more than 8
    /// ids.
    /// </summary>
    public virtual void WrapContent() {
        float extents = itemSize * cachedItemCount;
        float itemExtents = extents * 0.5f;
        // The panel corners are brought into this transform's local space so they can be compared
        // directly with item local positions.
        Vector3[] localCorners = mPanel.worldCorners;
        for (int i = 0; i < 4; i++) {
            Vector3 v = localCorners[i];
            v = mTrans.InverseTransformPoint(v);
            localCorners[i] = v;
        }

        // Midpoint of the bottom-left and top-right corners of the clip area.
        Vector3 center = Vector3.Lerp(localCorners[0], localCorners[2], 0.5f);
        bool allItemsAvailable = true;
        int count = IndexMax;
        if (mHorizontal) {
            float t_min = localCorners[0].x - itemSize;
            float t_max = localCorners[2].x + itemSize;
            for (int i = 0; i < count; i++) {
                Transform t = mChildren[i];
                float distance = t.localPosition.x - center.x;
                if (distance < -itemExtents) {
                    // out of the left
                    Vector3 pos = t.localPosition;
                    pos.x += Mathf.RoundToInt(-distance / extents) * extents;
                    distance = pos.x - center.x;
                    int _index = Mathf.RoundToInt(pos.x / itemSize);
                    // An item whose new index falls outside the data stays where it is, and the
                    // flag records that not every item could be wrapped.
                    if (_index >= 0 && _index < mDataCount) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                        allItemsAvailable = false;
                }
                else if (distance > itemExtents) {
                    // out of the right
                    Vector3 pos = t.localPosition;
                    pos.x -= Mathf.RoundToInt(distance / extents) * extents;
                    distance = pos.x - center.x;
                    int _index = Mathf.RoundToInt(pos.x / itemSize);
                    if (_index >= 0 && _index < mDataCount) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                        allItemsAvailable = false;
                }
                // The distance is shifted by the panel clip offset and this transform's local
                // position before being tested against the widened clip range.
                if (cullContent) {
                    distance += mPanel.clipOffset.x - mTrans.localPosition.x;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > t_min && distance < t_max), false);
                }
            }
        }
        else {
            float t_min = localCorners[0].y - itemSize;
            float t_max = localCorners[2].y + itemSize;
            for (int i = 0; i < count; i++) {
                Transform t = mChildren[i];
                float distance = t.localPosition.y - center.y;
                if (distance < -itemExtents) {
                    // out of the top
                    Vector3 pos = t.localPosition;
                    pos.y += Mathf.RoundToInt(-distance / extents) * extents;
                    distance = pos.y - center.y;
                    // Vertical items grow downward on negative y, so the index uses -pos.y.
                    int _index = Mathf.RoundToInt(-pos.y / itemSize);
                    if (_index >= 0 && _index < mDataCount) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                        allItemsAvailable = false;
                }
                else if (distance > itemExtents) {
                    // out of the bottom
                    Vector3 pos = t.localPosition;
                    pos.y -= Mathf.RoundToInt(distance / extents) * extents;
                    distance = pos.y - center.y;
                    int _index = Mathf.RoundToInt(-pos.y / itemSize);
                    if (_index >= 0 && _index < mDataCount) {
                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else
                        allItemsAvailable = false;
                }
                if (cullContent) {
                    distance += mPanel.clipOffset.y - mTrans.localPosition.y;
                    if (!UICamera.IsPressed(t.gameObject))
                        NGUITools.SetActive(t.gameObject, (distance > t_min && distance < t_max), false);
                }
            }
        }

        // The OR means that once any item could not be wrapped, restrictWithinPanel is turned on
        // and is never turned off here.
        mScroll.restrictWithinPanel = mScroll.restrictWithinPanel || !allItemsAvailable;
    }

    // 根据 child 的位置，更新内容
    private void UpdateItem(Transform item, int viewIndex) {
        // The data index comes from the item's current position, not from its pool slot.
        int _index = GetRealIndex(item);
        UpdateItem(item, viewIndex, _index);
    }

    private void UpdateItem(Transform item, int viewIndex, int dataIndex) {
        // An index outside the data leaves the item's name and content as they were.
        if (dataIndex < 0 || dataIndex >= DataCount)
            return;

        int _id = mIdList[dataIndex];
        item.name = "item_" + _id;
        if (onInitializeItem != null)
            onInitializeItem(item.gameObject, _id, viewIndex, dataIndex);
    }

    // 获得 child 的 dataIndex ( 根据 item 现在的位置获取 )
    private int GetRealIndex(Transform item) {
        // Any movement other than Vertical reads the x axis, independent of mHorizontal.
        return mScroll.movement == UIScrollView.Movement.Vertical
            ? Mathf.RoundToInt(-item.localPosition.y / itemSize)
            : Mathf.RoundToInt(item.localPosition.x / itemSize);
    }

    /// <summary>
    /// Cached item position.
    /// </summary>
    public Transform cachedTransform {
        get {
            if (mTrans == null)
                mTrans = transform;
            return mTrans;
        }
    }

    /// <summary>
    /// World-space bounding corners of the content. Those corners make sense only when:
    /// 1. One of the dimensions is zero. (this is usually the case -- a rectangle oriented on a plane)
    /// 2. There is no rotation applied. Only translation and scale should be used.
    /// </summary>
    public Vector3[] worldCorners {
        // Covers all mDataCount items, starting half an item before slot 0's center. Vertically,
        // with itemHeight 100 and 5 ids, y runs from -450 up to 50. The array is shared with
        // localCorners, so the next call of either overwrites it.
        get {
            float x0, y0, x1, y1;
            if (mHorizontal) {
                x0 = -itemWidth * 0.5f;
                y0 = -itemHeight * 0.5f;
                x1 = x0 + itemWidth * mDataCount;
                y1 = y0 + itemHeight;
            }
            else {
                x0 = -itemWidth * 0.5f;
                x1 = x0 + itemWidth;
                y1 = itemHeight * 0.5f;
                y0 = y1 - itemHeight * mDataCount;
            }
            Transform wt = cachedTransform;
            mCorners[0] = wt.TransformPoint(x0, y0, 0f);
            mCorners[1] = wt.TransformPoint(x0, y1, 0f);
            mCorners[2] = wt.TransformPoint(x1, y1, 0f);
            mCorners[3] = wt.TransformPoint(x1, y0, 0f);
            return mCorners;
        }
    }

    /// <summary>
    /// Local-space local corners of the content.
    /// </summary>
    public Vector3[] localCorners {
        // Same rectangle as worldCorners, left in this transform's space and written into the same
        // shared array.
        get {
            float x0, y0, x1, y1;
            if (mHorizontal) {
                x0 = -itemWidth * 0.5f;
                y0 = -itemHeight * 0.5f;
                x1 = x0 + itemWidth * mDataCount;
                y1 = y0 + itemHeight;
            }
            else {
                x0 = -itemWidth * 0.5f;
                x1 = x0 + itemWidth;
                y1 = itemHeight * 0.5f;
                y0 = y1 - itemHeight * mDataCount;
            }
            mCorners[0] = new Vector3(x0, y0);
            mCorners[1] = new Vector3(x0, y1);
            mCorners[2] = new Vector3(x1, y1);
            mCorners[3] = new Vector3(x1, y0);
            return mCorners;
        }
    }

    #region Interface

    /// <summary>
    /// Copies the ids and calls Awake so the pool exists even before Unity starts the object. A
    /// null or empty list hides every item and resets the scroll position. Lookups use IndexOf, so
    /// duplicate ids resolve to their first occurrence.
    /// </summary>
    public void SetData(List<int> data) {
        mIdList.Clear();

        Awake();

        if (data == null || data.Count == 0) {
            DataCount = 0;
            mScroll.ResetPosition();
            return;
        }
        for (int i = 0, max = data.Count; i < max; i++)
            mIdList.Add(data[i]);

        DataCount = mIdList.Count;
        // The first call binds each slot from its grid position. Later calls keep the scroll
        // offset, clamp it to the new bounds, and let RollbackPosition rebind items.
        if (mIsFirstSetData) {
            ResetContent();
            mScroll.ResetPosition();
            mIsFirstSetData = false;
        }
        else {
            mScroll.InvalidateBounds();
            mScroll.RestrictWithinBounds(true);

            RollbackPosition();
        }

    }

    /// <summary>
    /// Removes only the first occurrence of the id. Slots at or after the removed index are
    /// rebound: those still inside the data show the id that has shifted into their position, and
    /// those now past the end move back one pool length. The loop covers the whole pool, inactive
    /// items included.
    /// </summary>
    public void RemoveId(int id) {
        int index = mIdList.IndexOf(id);
        if (index != -1) {
            mIdList.RemoveAt(index);
            DataCount = mIdList.Count;

            mScroll.InvalidateBounds();
            mScroll.RestrictWithinBounds(true);

            int extents = itemSize * cachedItemCount;
            for (int i = 0; i < cachedItemCount; i++) {
                Transform t = mChildren[i];
                int _index = GetRealIndex(t);
                if (_index >= index) {
                    if (_index >= DataCount) // out of view
                    {
                        // will move out of the view
                        Vector3 pos = t.localPosition;
                        // Moving back means lower x horizontally but higher y vertically, because
                        // vertical indices grow downward.
                        if (mHorizontal)
                            pos.x -= extents;
                        else
                            pos.y += extents;

                        t.localPosition = pos;
                        UpdateItem(t, i);
                    }
                    else {
                        UpdateItem(t, i, _index);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Removes the first occurrence of each listed id, ignoring ids not present, then rebinds every
    /// slot in use through RollbackPosition.
    /// </summary>
    public void RemoveIdList(List<int> ids) {
        int min_index = int.MaxValue;
        for (int k = ids.Count, idIndex = 0; idIndex < k; idIndex++) {
            int _index = mIdList.IndexOf(ids[idIndex]);
            if (_index != -1) {
                mIdList.RemoveAt(_index);
                if (_index < min_index)
                    min_index = _index;
            }
        }

        DataCount = mIdList.Count;

        mScroll.InvalidateBounds();
        mScroll.RestrictWithinBounds(true);
        
        RollbackPosition();
    }

    private void RollbackPosition() {
        int itemExtents = itemSize * cachedItemCount;
        // Only the first IndexMax slots are visited; slots past the data count were deactivated by
        // the DataCount setter.
        for (int i = IndexMax, index = 0; index < i; index++) {
            Transform t = mChildren[index];
            int _index = GetRealIndex(t);
            if (_index >= DataCount) // out of view
            {
                // will move out of the view
                Vector3 pos = t.localPosition;
                // Whole pool lengths to move back. With a pool of 8 and 10 ids, an item at index
                // 17 moves (17 - 10) / 8 + 1 = 1 block to index 9, and one at index 10 moves 1
                // block to index 2.
                int blocks = (_index - DataCount) / cachedItemCount + 1;
                if (mHorizontal)
                    pos.x -= itemExtents * blocks;
                else
                    pos.y += itemExtents * blocks;

                t.localPosition = pos;
                UpdateItem(t, index);
            }
            else {
                UpdateItem(t, index, _index);
            }
        }
    }

    /// <summary>
    /// Unlike SetData this does not call Awake, so the scroll view may still be null here.
    /// </summary>
    public void ClearAll() {
        mIdList.Clear();
        DataCount = 0;
        if (mScroll != null)
            mScroll.ResetPosition();
    }

    /// <summary>
    /// Expects the pool to exist already, since it reads mChildren directly.
    /// </summary>
    public void SetDragEnabled(bool enabled) {
        for (int i = 0; i < cachedItemCount; i++) {
            UIDragScrollView scrollView = mChildren[i].GetComponent<UIDragScrollView>();
            if (scrollView != null)
                scrollView.enabled = enabled;
        }
    }

    public void UpdateItemById(int id) {
        int index = mIdList.IndexOf(id);
        if (index != -1)
            UpdateItemByIndex(index);
    }

    /// <summary>
    /// Rebinds only a slot currently positioned at that index; an index that no slot covers changes
    /// nothing.
    /// </summary>
    public void UpdateItemByIndex(int index) {
        int count = IndexMax;
        for (int i = 0; i < count; i++) {
            Transform t = mChildren[i];
            int _index = GetRealIndex(t);
            if (_index == index) {
                UpdateItem(t, i, _index);
            }
        }
    }

    /// <summary>
    /// Returns null when no active slot currently sits on the id's position.
    /// </summary>
    public GameObject GetItemView(int id) {
        int count = IndexMax;
        for (int i = 0; i < count; i++) {
            Transform t = mChildren[i];
            int _index = GetRealIndex(t);
            if (_index >= 0 && _index < mDataCount && mIdList[_index] == id) {
                return t.gameObject;
            }
        }
        return null;
    }

    public GameObject GetItemViewAt(int index) {
        if (index < 0 || index >= mDataCount)
            return null;
        return GetItemView(mIdList[index]);
    }

    /// <summary>
    /// 显示某个item
    /// </summary>
    public void ShowItemById(int id) {
        int index = mIdList.IndexOf(id);
        if (index == -1)
            return;
        ShowItemByIndex(index);
    }

    /// <summary>
    /// Builds a relative move that lines the item's leading edge up with the clip area's top-left
    /// corner, then clamps to the content bounds. Vertically, with itemHeight 100, index 4 and
    /// start.y 200, the move is 400 + 200 - 50 = 550 upward.
    /// </summary>
    public void ShowItemByIndex(int index) {
        if (index < 0 || index >= mDataCount)
            return;
        Vector3 pos = new Vector3();
        Vector3 start = mTrans.InverseTransformPoint(mPanel.worldCorners[1]);  // 裁剪区左上角
        if (mHorizontal) {
            pos.x = -itemWidth * index + start.x + itemWidth * 0.5f;
        }
        else
            pos.y = itemHeight * index + start.y - itemHeight * 0.5f;

        mScroll.MoveRelative(pos);
        mScroll.RestrictWithinBounds(true);
    }

    #region 编辑器下使用

    [ContextMenu("Update")]
    public void __UpdateDatas() {
        var go = itemPrefab;
        UIWidget w = go.GetComponent<UIWidget>();
        int width = w.width;
        int height = w.height;

        itemWidth = width;
        itemHeight = height;
    }


    #endregion

    #endregion
}
