/*
 * Shows the amount earned while away and credits it to the player's money once the visible collect
 * button completes. Show opens the window through the UI root, stores the amount and displays it.
 * OnShow then sets up back-key handling, picks which one collect button is visible and plays the
 * entry animation. Both collect paths add the stored amount, refresh the main menu, play the
 * reward sound and call the static Close, which fades the window before removing it. Afterwards
 * either a gift bag with a level-based bonus or a full-screen ad may follow.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public enum CollectBtnType
{
    CollectX2ByAd,
    CollectX20ByAd,
    CollectX10ByMoney,
    CollectX20ByMoney,
    CollectX200ByGold
}

public class OfflineEarniningWindow : UIWindow {

    /// <summary>
    /// Holds the one open window; Show, Close and the fade callback all go through it, so only one
    /// of these windows is tracked at a time.
    /// </summary>
    static OfflineEarniningWindow Instance = null;

    public UILabel moneyLabel;
    int money;

    public GameObject collectByAd;
    public GameObject collectByMoney;

    bool isClosing = false;
    public void ShowMoney(int money)
    {
        // N0 groups thousands with no decimals, so 1234567 shows as $1,234,567 under a
        // comma-grouping culture.
        moneyLabel.text = "$" + string.Format("{0:N0}", money);
    }
    public static OfflineEarniningWindow Show(int money)
    {
        Instance = uiRoot.root.showChildWindow<OfflineEarniningWindow>("OfflineEarniningWindow");
        // Depth 5 keeps this NGUI panel below the settings window, which uses 7.
        Instance.gameObject.GetComponent<UIPanel>().depth = 5;
        Instance.money = money;
        Instance.ShowMoney(money);

        return Instance;
    }

    public static void Close()
    {
        if (Instance != null)
        {
            if (!Instance.isClosing)
            {
                // Set before the 0.3 s fade so that repeated Close calls during the fade do
                // nothing; the callback resets it so a later window can close.
                Instance.isClosing = true;
                TweenA.Add(Instance.gameObject, 0.3f, 0.0f).Then(
                    () =>
                    {
                        Instance.isClosing = false;
                        uiRoot.root.closeWindow<OfflineEarniningWindow>(Instance);
                        Instance = null;
                    }
                    );
            }
        }
    }

    /// <summary>
    /// Guards both collect paths so the amount is credited at most once per window, even if the ad
    /// callback fires again.
    /// </summary>
    bool beCollected = false;

    // Use this for initialization
    void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}

    public override void OnShow()
    {
        BackKeyManager.AddQuitOfflineEarningWindow();

        float f = UnityEngine.Random.Range(0.0f, 1.0f);
        if (f > 1.0f)
        {
            ShowCollectType(CollectBtnType.CollectX2ByAd);
        }
        else
        {
            ShowCollectType(CollectBtnType.CollectX20ByMoney);
        }

        EnterAnim(null);
    }

    public override void OnClose()
    {
        BackKeyManager.unregisterBackEvent();
    }


    public void OnCollectByAdBtnDown()
    {
        AdsMgr.Instance.ShowVideoAds(OnShowVideoAdsSuccess);
    }

    public void OnShowVideoAdsSuccess()
    {
        if (!beCollected)
        {
            beCollected = true;

            UserData.SetMoney(UserData.GetMoney() + money);
            MainMenuWindow.Instance.UpdateMoney();
            MainMenuWindow.Instance.UpdateBehaviour();

            SoundMgr.Instance.PlayRewardSound();
            Close();
            if (AdsMgr.showGift)
            {
                GiftBagWindow.Show(()=>{
                    // The bonus level is the integer average of the three upgrade levels, e.g. 4 +
                    // 4 + 5 = 13 and 13 / 3 = 4; the price for that level is added as extra money.
                    int level = UserData.GetLengthLevel() + UserData.GetStrengthLevel () + UserData.GetOfflineEarniningsLevel ();
                    level = level/3;
                    int money = MainMenuWindow.Instance.GetPrice(level);
                    UserData.AddMoney(money);
                    MainMenuWindow.Instance.UpdateMoney();
                });
            }
            else
            {
                if (UserData.HasAds())
                {
                    AdsMgr.Instance.ShowFullScreenAds();
                }
            }
        }
    }

    public void OnCollectByMoneyBtnDown()
    {
    	PayForCollectSuccess();
    }

    public void PayForCollectSuccess()
    {
        if (!beCollected)
        {
            beCollected = true;

            UserData.SetMoney(UserData.GetMoney() + money);
            MainMenuWindow.Instance.UpdateMoney();
            MainMenuWindow.Instance.UpdateBehaviour();

            SoundMgr.Instance.PlayRewardSound();
            Close();
            if (AdsMgr.showGift)
            {
                GiftBagWindow.Show(()=>{
                    int level = UserData.GetLengthLevel() + UserData.GetStrengthLevel () + UserData.GetOfflineEarniningsLevel ();
                    level = level/3;
                    int money = MainMenuWindow.Instance.GetPrice(level);
                    UserData.AddMoney(money);
                    MainMenuWindow.Instance.UpdateMoney();
                });
            }
            else
            {
                if (UserData.HasAds())
                {
                    AdsMgr.Instance.ShowFullScreenAds();
                }
            }
        }
    }

    /// <summary>
    /// Only these two types change visibility; the other enum values leave both buttons as they
    /// were.
    /// </summary>
    public void ShowCollectType(CollectBtnType type)
    {
        switch (type)
        {
            case CollectBtnType.CollectX2ByAd:
                collectByAd.SetActive(true);
                collectByMoney.SetActive(false);
                break;
            case CollectBtnType.CollectX20ByMoney:
                collectByAd.SetActive(false);
                collectByMoney.SetActive(true);
                break;
        }
    }
}
