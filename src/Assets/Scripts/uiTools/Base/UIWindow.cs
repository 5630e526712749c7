/*
 * Base class for windows managed by uiRoot. It records whether a window is a child or static,
 * keeps the child windows opened on top of it, and holds the callbacks to run when it closes.
 * closewindow tears down the children first and then calls the subclass's own Close by reflection.
 * BackOrClose sends back navigation either to that close or to uiRoot's window stack. The four
 * animation hooks share one pattern: a TweenNull of the given length fires the callback, and a
 * broadcast message lets components under the window play their own effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    [HideInInspector]
    public bool isChild = false;
    [HideInInspector]
    public bool isStatic = false;

    [HideInInspector]
    public List<UIWindow> childList = new List<UIWindow>();

    [HideInInspector]
    public string wndName = string.Empty;

    public List<uiTools.Callback> closeCallbacks = new List<uiTools.Callback>();

    /// <summary>
    /// 窗体打开时的回调
    /// </summary>
    virtual public void OnShow() { }
    /// <summary>
    /// 窗体关闭时的回调
    /// </summary>
    virtual public void OnClose() { }
    /// <summary>
    /// 回退到上个窗体或关闭，根据是主窗体还是子窗体采用不同动作
    /// </summary>
    public void BackOrClose()
    {
        if (isChild)
        {
            // Children are not on uiRoot's stack, so backing out of one simply closes it.
            closewindow();
        }
        else
        {
            // Main windows go back through the stack instead, which calls Show on the type of the
            // window below the top one.
            uiRoot.root.backToLastWindow();
        }
    }
    /// <summary>
    /// 关闭窗体动作
    /// </summary>
    public void closewindow()
    {
        // Children close before the parent so none outlives it, and null entries such as destroyed
        // children are skipped.
        foreach (UIWindow wind in childList)
        {
            if (wind != null)
            {
                wind.closewindow();
            }
        }
        childList.Clear();
        // Looks up a public parameterless method named Close on the runtime type, so every
        // subclass closed this way must declare one.
        GetType().GetMethod("Close").Invoke(this, null);
    }
    /// <summary>
    /// 添加关闭窗体时的回调
    /// </summary>
    /// <param name="callback"></param>
    public void AddOnCloseFunc(uiTools.Callback callback)
    {
        closeCallbacks.Add(callback);
    }
    /// <summary>
    /// 窗体打开时，预留的进场动画接口
    /// </summary>
    /// <param name="callback">动画播放完成后回调</param>
    /// <param name="animTime">动画时间</param>
    virtual protected void EnterAnim(uiTools.Callback callback = null, float animTime = 0.3f)
    {
        // The callback is attached to the completion of a TweenNull lasting animTime seconds, 0.3
        // by default, whatever any receiver does.
        TweenNull.Add(gameObject, animTime).OnComplete += delegate ()
        {
            if (callback != null)
            {
                callback();
            }
        };
        // DontRequireReceiver lets windows with no OnEnterAnim handler open without an error.
        gameObject.BroadcastMessage("OnEnterAnim", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 窗体打开时，预留的进场动画接口2
    /// </summary>
    /// <param name="callback">动画播放完成后回调</param>
    /// <param name="animTime">动画时间</param>
    virtual protected void EnterAnim2(uiTools.Callback callback = null, float animTime = 0.3f)
    {
        TweenNull.Add(gameObject, animTime).OnComplete += delegate ()
        {
            if (callback != null)
            {
                callback();
            }
        };
        gameObject.BroadcastMessage("OnEnterAnim2", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 窗体关闭时，预留的出场动画接口
    /// </summary>
    /// <param name="callback">动画播放完成后回调</param>
    /// <param name="animTime">动画时间</param>
    virtual public void CloseAnim(uiTools.Callback callback = null, float animTime = 0.2f)
    {
        // Close animations default to 0.2 seconds, shorter than the 0.3 used on entry.
        TweenNull.Add(gameObject, animTime).OnComplete += delegate ()
        {
            if (callback != null)
            {
                callback();
            }
        };
        gameObject.BroadcastMessage("OnCloseAnim", SendMessageOptions.DontRequireReceiver);
    }
    /// <summary>
    /// 窗体关闭时，预留的出场动画接口2
    /// </summary>
    /// <param name="callback">动画播放完成后回调</param>
    /// <param name="animTime">动画时间</param>
    virtual public void CloseAnim2(uiTools.Callback callback = null, float animTime = 0.2f)
    {
        TweenNull.Add(gameObject, animTime).OnComplete += delegate ()
        {
            if (callback != null)
            {
                callback();
            }
        };
        gameObject.BroadcastMessage("OnCloseAnim2", SendMessageOptions.DontRequireReceiver);
    }
}
