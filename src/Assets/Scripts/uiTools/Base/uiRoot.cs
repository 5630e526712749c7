/*
 * A single scene-wide manager fits the NGUI root to the screen aspect on Awake and then creates,
 * stacks and closes windows. Main windows live on a list used as a stack. Showing one closes the
 * current top, and showing a type already on the list cuts the list back to that entry. Child
 * windows hang off the top main window's childList, while static windows stay outside both. A
 * shared panelDepth counter and the BackKeyManager registrations rise with each non-static show
 * and fall in closeWindow, so show and close calls need to stay paired.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI根对象，用于创建窗体和管理窗体
/// </summary>
[ExecuteInEditMode]
public class uiRoot : MonoBehaviour
{
    public static uiRoot root;

    private int panelDepth = 0;
    public bool manualWidth = true;
    /// <summary>
    /// 窗体缓冲队列
    /// </summary>
    List<UIWindow> windows = new List<UIWindow>();

    void Awake()
    {
        // Other code reaches this instance through the static root, so the last uiRoot to wake
        // becomes the one in use.
        root = this;

        // Max with 1 keeps both sides at least one, so a zero height can't divide by zero.
        float ratio = ((float)Mathf.Max(Screen.width, 1)) / ((float)Mathf.Max(Screen.height, 1));
        if (ratio <= 0f)
        {
            ratio = 1;
        }

        UIRoot nguiRoot = GetComponent<UIRoot>();

        // Landscape keeps a 640-unit height. At 1136x640 the ratio is 1.775, which falls to the
        // last branch and gives a manual width of (int)(1.775*640) = 1136, with only the height
        // fitted.
        if (ratio > 1f)
        {
            //锁定一条边的长度
            nguiRoot.manualHeight = 640;
            nguiRoot.manualWidth = (int)(ratio * 640);

            // At 1024x768 the ratio is about 1.33, so both sides fit and the width is pinned to
            // 960 instead of 853.
            if (ratio < 3f / 2)
            {
                //宽高比小于3:2时宽高都适配，宽度锁定960
                nguiRoot.fitHeight = true;
                nguiRoot.fitWidth = true;
                nguiRoot.manualWidth = 960;
            }
            else if (ratio > 1.78f)
            {
                // Screens wider than about 16:9 are set to 1136x640 fullscreen here instead of
                // changing the fit flags.
                UnityEngine.Screen.SetResolution(1136, 640, true);
            }
            else
            {
                nguiRoot.fitHeight = true;
                nguiRoot.fitWidth = false;
            }

            Camera.main.GetComponent<Camera>().orthographicSize = Constance.getScreenHeight() / 2;
        }
        else
        {
            // Portrait screens taller than about 9:16 force width locking at runtime, overriding
            // the inspector value of manualWidth.
            if (ratio < 0.5624f && Application.isPlaying)
            {
                manualWidth = true;
            }
            if (manualWidth)
            {
                //宽度锁定640
                nguiRoot.manualWidth = 640;
                // For 640x1136 the ratio is about 0.563, giving a manual height of 1136 and an
                // orthographic size of 568, half the visible height.
                nguiRoot.manualHeight = (int)(640 / ratio);
                nguiRoot.fitHeight = false;
                nguiRoot.fitWidth = true;

                Camera.main.GetComponent<Camera>().orthographicSize = 640 / ratio / 2;
            }
            else
            {
                //高度锁定1136
                nguiRoot.manualWidth = (int)(ratio * 1136);
                nguiRoot.manualHeight = 1136;
                nguiRoot.fitHeight = true;
                nguiRoot.fitWidth = false;
                Camera.main.GetComponent<Camera>().orthographicSize = Constance.getScreenHeight() / 2;
            }
        }
        transform.localScale = new Vector3(1, 1, 1);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 显示主窗体
    /// </summary>
    /// <typeparam name="T">窗体类名</typeparam>
    /// <param name="prefabName">预设件名</param>
    /// <returns></returns>
    public T showWindow<T>(string prefabName) where T : UIWindow
    {
        T wind = createInstance<T>(prefabName);
        showWindow(wind);
        return wind;
    }

    public T showWindow<T>(T Instance) where T : UIWindow
    {
        // The previous top window is closed, not hidden; its entry stays on the list so
        // backToLastWindow can still reach its type.
        if (windows.Count > 0)
        {
            windows[windows.Count - 1].closewindow();
        }
        panelDepth++;
        // Panels with depth 100 or more keep their own depth; lower ones take the running counter
        // so each new window draws above earlier ones.
        if (Instance.GetComponent<UIPanel>().depth < 100)
        {
            Instance.GetComponent<UIPanel>().depth = panelDepth;
        }

        bool foundInStack = false;
        // Searching from the top with list A,B,C and a new B removes C and replaces the B entry
        // with the new instance, giving A,B.
        for (int i = windows.Count - 1; i >= 0; --i)
        {
            if (windows[i].GetType().Equals(Instance.GetType()))
            {
                for (int j = windows.Count - 1; j > i; --j)
                {
                    windows.RemoveAt(j);
                }
                foundInStack = true;
                windows[i] = Instance;
                break;
            }
        }
        if (!foundInStack)
            windows.Add(Instance);

        // Each shown window registers one back event; closeWindow unregisters it again for
        // non-static windows.
        BackKeyManager.registerBackEvent(uiTools.NullCallback);

        Instance.OnShow();

        return Instance;
    }

    /// <summary>
    /// 显示子窗体
    /// </summary>
    /// <typeparam name="T">窗体类名</typeparam>
    /// <param name="prefabName">预设件名</param>
    /// <returns></returns>
    public T showChildWindow<T>(string prefabName) where T : UIWindow
    {
        T wind = createInstance<T>(prefabName);
        showChildWindow(wind);
        return wind;
    }

    public T showChildWindow<T>(T Instance) where T : UIWindow
    {

        panelDepth++;
        if (Instance.GetComponent<UIPanel>().depth < 100)
        {
            Instance.GetComponent<UIPanel>().depth = panelDepth;
        }

        BackKeyManager.registerBackEvent(uiTools.NullCallback);

        Instance.isChild = true;

        // With no main window open the child is shown but not tracked, so no parent close will
        // remove it.
        if (windows.Count > 0)
        {
            windows[windows.Count - 1].childList.Add(Instance);
        }

        Instance.OnShow();

        return Instance;
    }

    /// <summary>
    /// 显示静态窗体
    /// </summary>
    /// <param name="prefabName"></param>
    /// <returns></returns>
    public T showStaticWindow<T>(string prefabName) where T : UIWindow
    {
        T wind = createInstance<T>(prefabName);
        showStaticWindow(wind);
        return wind;
    }

    public T showStaticWindow<T>(T Instance) where T : UIWindow
    {

        // Static windows take no depth and no back event, and closeWindow skips the matching
        // decrements for them.
        Instance.isStatic = true;

        Instance.OnShow();

        return Instance;
    }

    public T createInstance<T>(string prefabName) where T : UIWindow
    {
        // Prefabs must sit under a Resources/UI folder and carry a component of type T; the name
        // given is kept in wndName.
        GameObject prefab = (GameObject)Resources.Load("UI/" + prefabName);
        GameObject go = (GameObject)Instantiate(prefab, transform);
        T ui = go.GetComponent<T>();
        ui.wndName = prefabName;
        go.transform.localPosition = new Vector3(0, 0, 0);
        return ui;
    }

    public void backToLastWindow()
    {
        if (windows.Count > 1)
        {
            // With a null target, this calls a public method named Show on the previous window's
            // type as a static, parameterless method; nothing is removed from the list here.
            windows[windows.Count - 2].GetType().GetMethod("Show").Invoke(null, null);
        }
    }

    public void closeWindow<T>(T wind) where T : UIWindow
    {
        if (wind == null)
        {
            return;
        }

        if (wind.closeCallbacks.Count > 0)
        {
            // Close callbacks run before OnClose and are cleared afterwards, so a window closed
            // again would not run them twice.
            foreach (uiTools.Callback globalOnCloseFunc in wind.closeCallbacks)
            {
                globalOnCloseFunc();
            }
            wind.closeCallbacks.Clear();
        }

        wind.OnClose();
        if (!wind.isStatic)
        {
            BackKeyManager.unregisterBackEvent();
            panelDepth--;
        }
        Destroy(wind.gameObject);
    }

    public UIWindow getCurrentMainWindow()
    {
        // On an empty list the index is -1 and the access throws.
        return windows[windows.Count - 1];
    }
}
