/*
 * Daily reward dialog. Show opens it through uiRoot at panel depth 6 and stores it in the static
 * Instance. OnShow marks each reward slot as claimed, claimable or locked from the saved bonus
 * count. OnGetBtnDown pays the reward, saves the new count and login time, refreshes the main
 * menu's money and then calls Close. Close runs a 0.3 s TweenA toward 0 on the window, removes it,
 * and runs the Show callback only when the reward was taken.
 */
using UnityEngine;

public class DailyBonusWindow : UIWindow {

    static DailyBonusWindow Instance = null;

    /// <summary>
    /// 七天的奖励项
    /// </summary>
    public BonusItem[] items;

    uiTools.Callback callback;

    /// <summary>
    /// True from the start of Close until its tween completes: a second Close and a late Get tap
    /// are both ignored during this time.
    /// </summary>
    bool isClosing = false;

    public static DailyBonusWindow Show(uiTools.Callback callback)
    {
        Instance = uiRoot.root.showChildWindow<DailyBonusWindow>("DailyBonusWindow");
        Instance.gameObject.GetComponent<UIPanel>().depth = 6;
        Instance.callback = callback;

        return Instance;
    }

    public static void Close()
    {
        if (Instance != null)
        {
            if (!Instance.isClosing)
            {
                // The lambda keeps this local copy, so it closes this window even if Show has
                // replaced Instance before the tween ends.
                DailyBonusWindow wind = Instance;
                wind.isClosing = true;
                TweenA.Add(wind.gameObject, 0.3f, 0.0f).Then(
                    () =>
                    {
                        wind.isClosing = false;
                        uiRoot.root.closeWindow<DailyBonusWindow>(wind);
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

    /// <summary>
    /// Set only by OnGetBtnDown. Without it, Close removes the window but skips the callback.
    /// </summary>
    bool beCollected = false;

    public override void OnShow()
    {
        int count = UserData.GetBonusCount();
        // Example: with a count of 2, slots 0 and 1 are Already, slot 2 is Normal and the rest are
        // Cannot. A count at or past items.Length leaves no Normal slot.
        for (int i = 0; i < items.Length; i++)
        {
            if (i < count)
            {
                items[i].SetState(BonusState.Already);
            }
            else if (i == count)
            {
                items[i].SetState(BonusState.Normal);
            }
            else
            {
                items[i].SetState(BonusState.Cannot);
            }
        }

        EnterAnim(null);
    }

    public void OnGetBtnDown()
    {
        if (!beCollected && !isClosing)
        {
            beCollected = true;

            int count = UserData.GetBonusCount();
            // The three upgrade levels are averaged with integer division. For example, levels 4,
            // 5 and 7 give 16 / 3 = 5.
            int level = UserData.GetLengthLevel() + UserData.GetStrengthLevel() + UserData.GetOfflineEarniningsLevel();
            level = level / 3;
            // The reward grows with the day: at count 2 it pays 3 × GetPrice(level).
            int money = (count + 1) * MainMenuWindow.Instance.GetPrice(level);
            UserData.AddMoney(money);
            // The old count is read before this line, so the money above uses the day being
            // claimed, not the next one.
            UserData.SetBounsCount(count + 1);
            UserData.SetLastLoginTime(AppMain.Instance.LoginTime);
            MainMenuWindow.Instance.UpdateMoney(false);

            Close();
        }
    }
}
