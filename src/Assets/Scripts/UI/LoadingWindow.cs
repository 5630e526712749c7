/*
 * Runs the loading screen and, once it closes, the start-up sequence. Show opens the window and
 * fades its notice in. Close fades the notice out, removes the window and calls StartGame.
 * StartGame opens the main menu and then chains the remaining pop-ups through callbacks: daily
 * bonus if due, then gift bag or full-screen ad, then offline earnings. The static Instance is
 * shared by Show and Close, and isClosing stops a second Close from starting another fade while
 * one is already running.
 */
using UnityEngine;
using System.Collections;

public class LoadingWindow : UIWindow {
    public static LoadingWindow Instance = null;
    private bool isClosing;
	public UIWidget noticeRoot;



    public static LoadingWindow Show()
    {
        // Instance is set here, so the later lines and any Close call work on the window just
        // opened.
        Instance = uiRoot.root.showWindow<LoadingWindow>("LoadingWindow");
        Instance.GetComponent<UIPanel>().depth = 9;
        // The notice starts fully transparent so the one-second tween fades it in from zero.
        Instance.noticeRoot.GetComponent<UIWidget>().alpha = 0;
        TweenA.Add(Instance.noticeRoot.gameObject, 1f, 1);
        return Instance;
    }



    public static void Close()
    {
        if(Instance != null && !Instance.isClosing)
        {
            Instance.isClosing = true;
            // The window is removed and Instance cleared only after the 0.3 s fade finishes, so
            // StartGame runs once per completed close.
            TweenA.Add(Instance.noticeRoot.gameObject, 0.3f, 0).Then(() => {
                Instance.isClosing = false;
                uiRoot.root.closeWindow<LoadingWindow>(Instance);
                Instance = null;
                StartGame();
            });
        }
    }

    private static void StartGame()
    {
        MainMenuWindow.Show(true);
        // The daily bonus appears only when the stored last login is on a different day from this
        // login and fewer than 7 bonuses have been claimed; the gift bag follows it in either
        // case.
        if (UserData.IsSameToday(UserData.GetLastLoginTime(), AppMain.Instance.LoginTime) == false
            && UserData.GetBonusCount() < 7)
        {
            DailyBonusWindow.Show(() => {
                ShowGiftBag();
            });
        }
        else
        {
            ShowGiftBag();
        }
        
        SoundMgr.Instance.PlayBgm();
		
        if (UserData.HasAds())
        {
            AdsMgr.Instance.ShowBanner();
        }
    }

    public static void ShowGiftBag()
    {
		
        if (AdsMgr.showGift)
        {
            GiftBagWindow.Show(() => {
                // The reward is the upgrade price at the integer average of the three levels, e.g.
                // levels 4, 5 and 6 give 15 / 3 = 5 and GetPrice(5) = 190.
                int lvl = UserData.GetLengthLevel() + UserData.GetStrengthLevel() + UserData.GetOfflineEarniningsLevel();
                lvl /= 3;
                int money = MainMenuWindow.Instance.GetPrice(lvl);
                UserData.AddMoney(money);
                MainMenuWindow.Instance.UpdateMoney(false);

                ShowOfflineEarning();
            });
        }
        else
        {
            if (UserData.HasAds())
            {
                AdsMgr.Instance.ShowFullScreenAds(null);
            }
            ShowOfflineEarning();
        }



    }


    public static void ShowOfflineEarning()
    {
        long lastQuitTime = UserData.GetQuitTime();
        
        // Zero means no quit time is stored. It is reset before the payout so the same absence is
        // never paid twice.
        if (lastQuitTime != 0)
        {
            UserData.SetQuitTime(0);

            long curTicks = System.DateTime.Now.Ticks;
            // The stored quit time is treated as DateTime ticks; e.g. 90 minutes away at offline
            // level 3 gives a benefit of 270.
            int minutes = (int)((curTicks - lastQuitTime) /
                System.TimeSpan.TicksPerMinute);



            int benefit = minutes * UserData.GetOfflineEarniningsLevel();
            // Nothing is shown when the benefit is zero or negative.
            if (benefit > 0)             
            {
                OfflineEarniningWindow.Show(benefit);
            }
        }
    }


    public override void OnShow()
    {
        EnterAnim(null, 0.3f);
    }

    public override void OnClose()
    {
       
    }

	public void OnStartBtnClick()
	{
		Close ();
	}

	/// <summary>
	/// Coroutine that closes the loading screen after a fixed 2 second wait.
	/// </summary>
	public IEnumerator WaitAndChangeToMenu()
	{
		yield return new WaitForSeconds (2f);
		Close ();
	
	}

}
