/*
 * Gift bag dialog shown at panel depth 8. Several copies may be open at once, and the static
 * Instance points only at the latest one. The buttons and the back key close their own window
 * through Close(wind). That call runs a 0.3 s TweenA toward 0 on the window, removes it, clears
 * Instance if it still points there, and runs the Show callback only after Get was pressed.
 */
using UnityEngine;

public class GiftBagWindow : UIWindow {

    static GiftBagWindow Instance = null;

    uiTools.Callback callback;

    bool isClosing = false;

    public static GiftBagWindow Show(uiTools.Callback callback)
    {
        Instance = uiRoot.root.showChildWindow<GiftBagWindow>("GiftBagWindow");
        Instance.gameObject.GetComponent<UIPanel>().depth = 8;
        Instance.callback = callback;

        return Instance;
    }

    /// <summary>
    /// Closes only the newest window, and does nothing when none is open.
    /// </summary>
    public static void Close()
    {
        Close(Instance);
    }

    //同时打开多个礼包时，按钮和返回键只关闭各自的窗体
    static void Close(GiftBagWindow wind)
    {
        if (wind != null)
        {
            if (!wind.isClosing)
            {
                wind.isClosing = true;
                TweenA.Add(wind.gameObject, 0.3f, 0.0f).Then(
                    () =>
                    {
                        wind.isClosing = false;
                        uiRoot.root.closeWindow<GiftBagWindow>(wind);
                        if (Instance == wind)
                        {
                            Instance = null;
                        }
                        //关闭完成后再回调，回调中打开的窗体注册的返回键事件不会被本窗体注销
                        if (wind.beCollected && wind.callback != null)
                        {
                            wind.callback();
                        }
                    }
                    );
            }
        }
    }

    bool beCollected = false;

    public override void OnShow()
    {
        // Each open window registers its own handler, bound to this window rather than Instance.
        // unregisterBackEvent in OnClose takes no handler.
        BackKeyManager.registerBackEvent(() =>
        {
            Close(this);
        });

        EnterAnim(null);
    }

    public override void OnClose()
    {
        BackKeyManager.unregisterBackEvent();
    }

    public void OnGetBtnDown()
    {
        if (!beCollected && !isClosing)
        {
            beCollected = true;
            Close(this);
        }
    }

    /// <summary>
    /// Closes the window without setting beCollected, so the Show callback is not run.
    /// </summary>
    public void OnCloseBtnDown()
    {
        Close(this);
    }
}
