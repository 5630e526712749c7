/*
 * Back-key handlers live on one static stack. callEvnet runs the top handler without popping it,
 * so the same handler answers every press until unregisterBackEvent removes it. A null handler may
 * be pushed; while it is on top, presses do nothing. Popping or calling on an empty stack does
 * nothing. The quit handler stores the current local time in ticks before it quits.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 返回键管理，后注册的事件先响应
/// </summary>
public class BackKeyManager
{
    /// <summary>
    /// 返回键事件栈
    /// </summary>
    static Stack<uiTools.Callback> backEvents = new Stack<uiTools.Callback>();

    /// <summary>
    /// 注册返回键事件
    /// </summary>
    /// <param name="callback"></param>
    public static void registerBackEvent(uiTools.Callback callback)
    {
        backEvents.Push(callback);
    }

    /// <summary>
    /// 注销最后注册的返回键事件
    /// </summary>
    public static void unregisterBackEvent()
    {
        if (backEvents.Count > 0)
        {
            backEvents.Pop();
        }
    }

    /// <summary>
    /// 响应返回键，执行最后注册的事件
    /// </summary>
    public static void callEvnet()
    {
        if (backEvents.Count > 0)
        {
            uiTools.Callback callback = backEvents.Peek();
            if (callback != null)
            {
                callback();
            }
        }
    }

    /// <summary>
    /// 注册退出游戏
    /// </summary>
    public static void AddQuitGame()
    {
        registerBackEvent(() =>
        {
            UserData.SetQuitTime(System.DateTime.Now.Ticks);
            Application.Quit();
        });
    }

    /// <summary>
    /// 注册关闭离线收益窗体
    /// </summary>
    public static void AddQuitOfflineEarningWindow()
    {
        registerBackEvent(() =>
        {
            OfflineEarniningWindow.Close();
        });
    }
}
