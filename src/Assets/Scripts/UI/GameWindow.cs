/*
 * Instance holds the window while it is shown. Show stores what uiRoot returns, and Close closes
 * the window and clears the field. ShowFishCount writes count/max, such as 3/5, only while a
 * window exists. Each OnShow clears isTouched, sets the label to 0 over the strength level, shows
 * the tip and plays the enter animation over 0.3.
 */
using UnityEngine;

public class GameWindow : UIWindow {
    public static GameWindow Instance = null;

    /// <summary>
    /// 玩家是否已拖动过鱼线
    /// </summary>
    public bool isTouched = false;

    /// <summary>
    /// 拖动操作提示
    /// </summary>
    public OpTip opTip;

    /// <summary>
    /// 已钓到的鱼数/最多可钓的鱼数
    /// </summary>
    public UILabel fishCountLabel;

    public static GameWindow Show()
    {
        Instance = uiRoot.root.showWindow<GameWindow>("GameWindow");
        return Instance;
    }

    /// <summary>
    /// 立即关闭：结果窗体打开时同步关闭，返回键事件按顺序出栈
    /// </summary>
    public static void Close()
    {
        if (Instance != null)
        {
            uiRoot.root.closeWindow<GameWindow>(Instance);
            Instance = null;
        }
    }

    public static void ShowFishCount(int count, int max)
    {
        if (Instance != null)
        {
            Instance.fishCountLabel.text = count + "/" + max;
        }
    }

    public void HideTip()
    {
        opTip.Hide();
    }

    public override void OnShow()
    {
        isTouched = false;
        fishCountLabel.text = 0 + "/" + UserData.GetStrengthLevel();
        opTip.Show();
        EnterAnim(null, 0.3f);
    }
}
