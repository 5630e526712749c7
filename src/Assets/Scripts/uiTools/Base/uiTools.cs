/*
 * Static helpers for NGUI-based screens: shared delegate types, shortcuts that change one part of
 * a Transform's local position or rotation, and wiring of click and press handlers. Click handlers
 * go through a UIButton's onClick list when the object has a button. Otherwise they go through a
 * UIEventListener that getEventListener adds, together with a box collider sized to the widget
 * when no collider exists. The clear methods empty those same two places. The screen-size helpers
 * read the active height of the NGUI root held by uiRoot.root, so uiRoot must have woken first.
 */
using UnityEngine;
using System.Collections.Generic;

public class uiTools
{
    /// <summary>
    /// 回调函数，表示参数无
    /// </summary>
    public delegate void Callback();
    /// <summary>
    /// 回调函数，表示参数为一个int
    /// </summary>
    public delegate void IntCallback(int i);
    /// <summary>
    /// 回调函数，表示参数为一个GameObject
    /// </summary>
    /// <param name="g"></param>
    public delegate void GameObjectCallback(GameObject g);
    public delegate void BoolCallback(bool b);
    public delegate void StringCallback(string str);
    public delegate void IntBoolCallback(int i, bool b);
    public delegate void FloatCallback(float f);
    public delegate void DictionaryCallback(Dictionary<object, object> dic);
    public delegate void ParamCallback(params object[] pars);

    /// <summary>
    /// A shared do-nothing callback, which uiRoot registers as the back-key handler for each window
    /// it shows.
    /// </summary>
    public static uiTools.Callback NullCallback = delegate() { };

    static UIEventListener.VoidDelegate gb;
    static UIEventListener.BoolDelegate gc;


    /// <summary>
    /// 设置物体本地坐标X值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dx"></param>
    public static void setLocalPositionX(Transform trans, float dx)
    {
        // localPosition returns a copy, so the value is changed and then assigned back; editing
        // the copy alone would not move the object.
        Vector3 localPositions = trans.localPosition;
        localPositions.x = dx;
        trans.localPosition = localPositions;
    }

    public static void setLocalPositionX(GameObject trans, float dx)
    {
         setLocalPositionX(trans.transform ,dx);
    }

    /// <summary>
    /// 设置本地坐标Y值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dy"></param>
    public static void setLocalPositionY(Transform trans, float dy)
    {
        Vector3 localPositions = trans.localPosition;
        localPositions.y = dy;
        trans.localPosition = localPositions;
    }

    public static void setLocalPositionY(GameObject trans, float dy)
    {
         setLocalPositionY(trans.transform, dy);
    }

    /// <summary>
    /// 设置本地坐标XY值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dx"></param>
    /// <param name="dy"></param>
    public static void setLocalPositionXY(Transform trans, float dx, float dy)
    {
        Vector3 localPositions = trans.localPosition;
        localPositions.x = dx;
        localPositions.y = dy;
        trans.localPosition = localPositions;
    }

    public static void setLocalPositionXY(GameObject trans, float dx, float dy)
    {
         setLocalPositionXY(trans.transform, dx, dy);
    }

    /// <summary>
    /// 修改本地坐标X值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dx"></param>
    public static void changeLocalPositionX(Transform trans, float dx)
    {
        Vector3 localPositions = trans.localPosition;
        // The change methods add to the current value while the set methods replace it: x of 10
        // with dx of 5 gives 15 here, but 5 in setLocalPositionX.
        localPositions.x = localPositions.x + dx;
        trans.localPosition = localPositions;
    }

    public static void changeLocalPositionX(GameObject trans, float dx)
    {
         changeLocalPositionX(trans.transform, dx);
    }

    /// <summary>
    /// 修改本地坐标Y值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dy"></param>
    public static void changeLocalPositionY(Transform trans, float dy)
    {
        Vector3 localPositions = trans.localPosition;
        localPositions.y = localPositions.y + dy;
        trans.localPosition = localPositions;
    }

    public static void changeLocalPositionY(GameObject trans, float dy)
    {
         changeLocalPositionY(trans.transform, dy);
    }

    /// <summary>
    /// 修改本地坐标XY值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dx"></param>
    /// <param name="dy"></param>
    public static void changeLocalPositionXY(Transform trans, float dx, float dy)
    {
        Vector3 localPositions = trans.localPosition;
        localPositions.x = localPositions.x + dx;
        localPositions.y = localPositions.y + dy;
        trans.localPosition = localPositions;
    }

    public static void changeLocalPositionXY(GameObject trans, float dx, float dy)
    {
         changeLocalPositionXY(trans.transform, dx, dy);
    }

    /// <summary>
    /// 设置本地旋转Z值
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="dz"></param>
    public static void setLocalRotationZ(Transform trans, float dz)
    {
        // Only Z is replaced and X and Y keep their Euler angles, so setting Z to 90 on an object
        // tilted 30 degrees on X keeps that tilt.
        Vector3 localRotations = trans.localRotation.eulerAngles;
        localRotations.z = dz;
        trans.localRotation = Quaternion.Euler(localRotations);
    }

    public static void setLocalRotationZ(GameObject trans, float dz)
    {
         setLocalRotationZ(trans.transform, dz);
    }

    public static UIEventListener getEventListener(GameObject ob)
    {
        // A null object yields null, so callers that use the result need a non-null object.
        if (ob == null)
        {
            return null;
        }

        UIEventListener uiel = ob.GetComponent<UIEventListener>();
        if (uiel == null)
        {
            uiel = ob.AddComponent<UIEventListener>();
        }

        // NGUI needs a collider to deliver touches. One is added only when the object has no 2D
        // collider but does have a widget, and it is sized to the widget and resized along with
        // it.
        if (ob.GetComponent<Collider2D>() == null)
        {
            BoxCollider2D collider = ob.GetComponent<BoxCollider2D>();
            UIWidget widget = ob.GetComponent<UIWidget>();
            if (collider == null && widget != null)
            {
                collider = ob.AddComponent<BoxCollider2D>();
                widget.autoResizeBoxCollider = true;
                widget.ResizeCollider();
            }
        }

        return uiel;
    }

    public static void setOnClick(GameObject obj, Callback cbk)
    {
        if (obj.GetComponent<UIButton>() != null)
        {
            // The null check runs at click time, so a null callback still registers a handler that
            // does nothing.
            obj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate () { if (cbk != null) { cbk(); } }));
        }
        else
        {
            // Handlers are added with +=, so calling this twice makes one click run the callback
            // twice.
            getEventListener(obj).onClick += delegate (GameObject a) { if (cbk != null) { cbk(); } };
        }
    }

    public static void setOnClick(UIButton obj, Callback cbk)
    {
        if (obj != null)
        {
            // The handler goes to the button's onClick list, the same list setOnClick(GameObject)
            // uses for objects with a UIButton.
            obj.GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate () { if (cbk != null) { cbk(); } }));
        }
        else
        {
            setOnClick(obj.gameObject, cbk);
        }
    }

    public static void clearOnClick(GameObject obj)
    {
        if (obj.GetComponent<UIButton>() != null)
        {
            obj.GetComponent<UIButton>().onClick.Clear();
        }
        else
        {
            // Assigning an empty delegate drops every handler on this listener, including ones
            // added by other code.
            getEventListener(obj).onClick = delegate (GameObject a) { };
        }
    }

    public static void clearOnClick(UIButton obj)
    {
        if (obj.GetComponent<UIButton>() != null)
        {
            obj.GetComponent<UIButton>().onClick.Clear();
        }
        else
        {
            clearOnClick(obj.gameObject);
        }
    }

    public static void setOnPress(GameObject obj, BoolCallback cbk)
    {
        // NGUI reports true when the press starts and false when it ends, and that flag is passed
        // straight to the callback.
        getEventListener(obj).onPress += delegate (GameObject go, bool tof) { if (cbk != null) { cbk(tof); } };
    }

    public static void clearOnPress(GameObject obj)
    {
        // Like clearOnClick, this replaces every press handler on the listener with one that does
        // nothing.
        getEventListener(obj).onPress = delegate (GameObject go, bool tof) { };
    }

    /// <summary>
    /// 重置并更新UI的锚点，非逐帧更新时清除锚点目标
    /// </summary>
    /// <param name="obj"></param>
    public static void ResetAndUpdateAnchors(GameObject obj)
    {
        UIWidget widget = obj.GetComponent<UIWidget>();
        if (widget != null)
        {
            // After one update, anchors that are not recomputed every frame lose their targets, so
            // the widget keeps the computed layout and no longer follows them.
            widget.ResetAndUpdateAnchors();
            if (widget.updateAnchors != UIRect.AnchorUpdate.OnUpdate)
            {
                widget.leftAnchor.target = null;
                widget.rightAnchor.target = null;
                widget.topAnchor.target = null;
                widget.bottomAnchor.target = null;
            }
        }
    }

    /// <summary>
    /// Width is derived from the root's active height and the screen aspect: an active height of
    /// 640 on a 1136x640 screen gives 1136.
    /// </summary>
    public static float getScreenWidth()
    {
        float ratio = ((float)Screen.width) / Screen.height;
        return getScreenHeight() * ratio;
    }

    public static float getScreenHeight()
    {
        // Depends on uiRoot.root having been set in its Awake and carrying an NGUI UIRoot.
        return uiRoot.root.GetComponent<UIRoot>().activeHeight;
    }
}
