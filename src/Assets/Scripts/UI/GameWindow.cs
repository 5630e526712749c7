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

    private bool isClosing;

    public static GameWindow Show()
    {
        Instance = uiRoot.root.showWindow<GameWindow>("GameWindow");
        return Instance;
    }

    public static void Close()
    {
        if (Instance != null && !Instance.isClosing)
        {
            GameWindow wind = Instance;
            wind.isClosing = true;
            TweenA.Add(wind.gameObject, 0.3f, 0).Then(() => {
                wind.isClosing = false;
                uiRoot.root.closeWindow<GameWindow>(wind);
                if (Instance == wind)
                {
                    Instance = null;
                }
            });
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
