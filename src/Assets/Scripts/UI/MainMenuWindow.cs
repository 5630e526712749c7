/*
 * Drives the main menu and the end-of-round result screen. The menu side sells three upgrades
 * (length, strength, offline earnings), which are priced by GetPrice and enabled by
 * UpdateBehaviour only when affordable. The result side takes the caught fish through
 * ShowAddMoney, animates their prices and then offers collect buttons. OnCollectBtnDown,
 * OnShowVideoAdsSuccess and OnPayForX20Success pay the sum of those fish ×1, ×2 or ×20, then clear
 * the list. Purchases that go through Android are started by calling Java methods on the current
 * activity, and their results arrive through the string-argument callback methods. The static
 * Instance is set by Show and cleared by Close after its fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainMenuWindow : UIWindow {
    public static MainMenuWindow Instance = null;
    /// <summary>
    /// Indexed by hook type, so valid types are 0 to 3; OnClickHookBtn keeps its candidates in
    /// range with modulo 4.
    /// </summary>
    public static readonly string[] HookSpriteNames = new string[] {
        "hook", "hook1", "hook2", "hook3"
    };



    public UISprite hookSprite;
    public UILabel moneyRatioLabel;
    public UIWidget menuBtnRoot;
    public UIWidget resultBtnRoot;
    public UIWidget collectBtnRoot;
    public GameObject lengthNormal;
    public GameObject strengthNormal;
    public GameObject offlineEarningsNormal;
    public GameObject noAdsBtn;

    public GameObject freeMoneyBtn;

    public UILabel lengthValue;
    public UILabel lengthPrice;

    public UILabel strengthValue;
    public UILabel strengthPrice;

    public UILabel offlineEarningsValue;
    public UILabel offlineEarningsPrice;

    public MoneyBehaviour moneyBehaviour;

    public AddValueBehaviour addValueBehaviour;

    public GameObject collectDoubleByAd;

    public GameObject collectX20ByMoney;

    private bool isClosing;

    public MainMenuWindow()
    {

    }

    private void SetLengthValue(int length)
    {
        lengthValue.text = "" + length + "米";
    }

    private void SetLengthPrice(int price)
    {
        // N0 inserts group separators and drops decimals, e.g. 1234 becomes "$1,234" under a
        // comma-grouping culture.
        lengthPrice.text = "$" + string.Format("{0:N0}", price);
    }

    private void SetStrengthValue(int fish)
    {
        strengthValue.text = "" + fish + "条鱼";
    }

    private void SetStrengthPrice(int price)
    {
        strengthPrice.text = "$" + string.Format("{0:N0}", price);
    }

    private void SetOfflineEarningsValue(int value)
    {
        offlineEarningsValue.text = "+$" + value + "/分钟";
    }

    private void SetOfflineEarningsPrice(int price)
    {
        offlineEarningsPrice.text = "$" + string.Format("{0:N0}", price);
    }

    /// <summary>
    /// Recursive price: level 1 costs 90, and each level n adds (n - 1) × 10 to the previous price,
    /// giving 90, 100, 120, 150, 190 for levels 1 to 5.
    /// </summary>
    public int GetPrice(int level)
    {
        if (level == 1)
        {
            return 90;
        }
        else
        {
            return GetPrice(level - 1) + (level - 1) * 10;
        }
    }

    public void UpdateBehaviour()
    {
        
        int money = UserData.GetMoney();



        // The displayed length is ten times the level, e.g. level 3 shows 30.
        SetLengthValue(UserData.GetLengthLevel() * 10);
        int lengthPrice = GetPrice(UserData.GetLengthLevel());
        SetLengthPrice(lengthPrice);
        // The "normal" object for each upgrade is active only while the current money covers that
        // upgrade's price.
        if(lengthPrice <= money)
        {
            lengthNormal.SetActive(true);
        }
        else
        {
            lengthNormal.SetActive(false);
        }


        SetStrengthValue(UserData.GetStrengthLevel());
        int strengthPrice = GetPrice(UserData.GetStrengthLevel());
        SetStrengthPrice(strengthPrice);
        if (strengthPrice <= money)
        {
            strengthNormal.SetActive(true);
        }
        else
        {
            strengthNormal.SetActive(false);
        }


        // The offline value shown is the level itself, matching ShowOfflineEarning, which pays
        // minutes × level.
        SetOfflineEarningsValue(UserData.GetOfflineEarniningsLevel());
        int offlinePrice = GetPrice(UserData.GetOfflineEarniningsLevel());
        SetOfflineEarningsPrice(offlinePrice);
        if (offlinePrice <= money)
        {
            offlineEarningsNormal.SetActive(true);
        }
        else
        {
            offlineEarningsNormal.SetActive(false);
        }
    }

    public void UpdateMoney(bool direct = false)
    {
        // direct is passed to MoneyBehaviour.ChangeTo; OnShow passes true, and every in-menu
        // change passes false.
        moneyBehaviour.ChangeTo(UserData.GetMoney(), direct);
    }

    private void Start()
    {

    }

    private void Update()
    {
        
    }

    public static MainMenuWindow Show(bool isMenu)
    {
        Instance = uiRoot.root.showWindow<MainMenuWindow>("MainMenuWindow");
        if(isMenu)
        {
            Instance.ShowMenu();
        }
        else
        {
            Instance.ShowResult();
        }
        return Instance;
    }

    /// <summary>
    /// Fish from the last round, set by ShowAddMoney and cleared to null by whichever collect
    /// handler pays first.
    /// </summary>
    private List<FishData> fishes;

    public void ShowAddMoney(List<FishData> fishes)
    {
        this.fishes = fishes;
        // Started by name, so the coroutine method must keep the name RealShowAddMoney.
        StartCoroutine("RealShowAddMoney");
    }

    IEnumerator RealShowAddMoney()
    {
        addValueBehaviour.ClearValue();

        // Each fish adds its price to the running total and plays a price pop-up, tagged when it
        // is gold, with 0.05 s between fish.
        for (int i = 0; i < fishes.Count; i++)
        {
            addValueBehaviour.AddValue(fishes[i].price);

            Sprite fishSprite = GamePlay.Instance.GetSpriteByName(
                GlobalValues.GetFishSpriteNameByType(fishes[i].type, fishes[i].gold));

            GamePlay.Instance.GetFishPriceShowPool().GetOne().Play(
                fishes[i].price,
                fishes[i].gold ? " 稀有!" : string.Empty,
                fishSprite);

            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(0.3f);


        // The collect buttons appear only after every pop-up has played and a further 0.3 s has
        // passed.
        ShowCollectBtn();
    }

    public void ShowCollectBtn()
    {
        if (AdsMgr.showFreeCoinBtn)
        {
            print("看广告");
            ShowCollectType(CollectBtnType.CollectX2ByAd);
        }
        else
        {
            print("付费");
            ShowCollectType(CollectBtnType.CollectX20ByMoney);
        }

        collectBtnRoot.gameObject.SetActive(true);
        collectBtnRoot.alpha = 0;
        TweenA.Add(collectBtnRoot.gameObject, 0.3f, 1.0f);
        // playCount is incremented in OnThrowBtnDown, so this fires on every third round: a gift
        // bag if enabled, otherwise a full-screen ad when ads are on.
        if (GamePlay.Instance.playCount % 3 == 0)
        {
            if (AdsMgr.showGift)
            {
                GiftBagWindow.Show(() => {
                    int lvl = UserData.GetLengthLevel() + UserData.GetStrengthLevel() + UserData.GetOfflineEarniningsLevel();
                    lvl /= 3;
                    int money = MainMenuWindow.Instance.GetPrice(lvl);
                    UserData.AddMoney(money);
                    MainMenuWindow.Instance.UpdateMoney(false);
                });
            }
            else if (UserData.HasAds())
            {
                AdsMgr.Instance.ShowFullScreenAds(null);
            }
        }
    }

    private void ShowMenu()
    {
        menuBtnRoot.gameObject.SetActive(true);
        menuBtnRoot.alpha = 0;
        TweenA.Add(menuBtnRoot.gameObject, 0.3f, 1.0f);

        UpdateNoAdsBtn();

        // The result buttons fade out first and are deactivated only once the 0.2 s tween ends.
        TweenA.Add(resultBtnRoot.gameObject, 0.2f, 0).Then(() => {
            resultBtnRoot.gameObject.SetActive(false);
        });
    }

    private void ShowResult()
    {
        menuBtnRoot.gameObject.SetActive(false);
        resultBtnRoot.gameObject.SetActive(true);
        resultBtnRoot.alpha = 0;
        TweenA.Add(resultBtnRoot.gameObject, 0.3f, 1.0f);
    }

    public static void Close()
    {
        if (Instance != null && !Instance.isClosing)
        {
            Instance.isClosing = true;
            // As in LoadingWindow.Close, isClosing blocks a repeat close until the fade completes
            // and Instance is cleared.
            TweenA.Add(Instance.gameObject, 0.3f, 0).Then(() => {
                Instance.isClosing = false;
                uiRoot.root.closeWindow<MainMenuWindow>(Instance);
                Instance = null;
            });
        }
    }

    public override void OnShow()
    {
        // Registers the back key to quit while the menu is open; OnClose unregisters it.
        BackKeyManager.AddQuitGame();
        UpdateMoneyRatio();
        UpdateBehaviour();
        UpdateFreeCoinBtn();
        UpdateNoAdsBtn();
        UpdateMoney(true);
        EnterAnim(null, 0.3f);
    }

    public override void OnClose()
    {
        BackKeyManager.unregisterBackEvent();
    }

    public void OnThrowBtnDown()
    {
        // The persistent play count and GamePlay's in-memory count are both incremented; the
        // in-memory one drives the every-third-round check.
        int playCount = UserData.GetPlayCount();
        UserData.SetPlayCount(playCount + 1);
        GamePlay.Instance.playCount++;
        GamePlay.Instance.GetPlayer().Throw();
        Close();
        GameWindow.Show();
    }

    private bool ConsumeMoney(int value)
    {
        // Deducts and saves only when money covers the full value; otherwise money is untouched
        // and false is returned.
        int money = UserData.GetMoney();
        if (money >= value)
        {
            money -= value;
            UserData.SetMoney(money);
            UpdateMoney(false);

            return true;
        }
        return false;
    }

    public void OnLengthBtnDown()
    {
        int lvl = UserData.GetLengthLevel();

        // The price is that of the current level. On success the level rises by one and
        // UpdateBehaviour refreshes all prices and button states.
        int price = GetPrice(lvl);

        if (ConsumeMoney(price))
        {
            lvl++;
            UserData.SetLengthLevel(lvl);

            UpdateBehaviour();
        }
    }

    public void OnStrengthBtnDown()
    {
        int lvl = UserData.GetStrengthLevel();

        int price = GetPrice(lvl);

        if (ConsumeMoney(price))
        {
            lvl++;
            UserData.SetStrengthLevel(lvl);

            UpdateBehaviour();
        }
    }

    public void OnOfflineEarningsBtnDown()
    {
        int lvl = UserData.GetOfflineEarniningsLevel();

        int price = GetPrice(lvl);

        if (ConsumeMoney(price))
        {
            lvl++;
            UserData.SetOfflineEarniningsLevel(lvl);
            UpdateBehaviour();
        }
    }

    public void OnCollectBtnDown()
    {
        ShowMenu();

        int money = 0;
        // Clearing fishes means a second press adds nothing, because a null list sums to 0.
        if (fishes != null)
        {
            for (int i = 0; i < fishes.Count; i++)
            {
                money += fishes[i].price;
            }
            fishes = null;
        }

        UserData.SetMoney(UserData.GetMoney() + money);
        UpdateMoney(false);
        UpdateBehaviour();

        SoundMgr.Instance.PlayRewardSound();
    }

    public void OnCollectDoubleBtnDown()
    {
        // The reward is paid only by OnShowVideoAdsSuccess, run as the video callback.
        AdsMgr.Instance.ShowVideoAds(OnShowVideoAdsSuccess);
    }

    public void OnShowVideoAdsSuccess()
    {
        ShowMenu();

        int money = 0;
        if (fishes != null)
        {
            for (int i = 0; i < fishes.Count; i++)
            {
                money += fishes[i].price;
            }
            fishes = null;
        }

        money *= 2;
        UserData.SetMoney(UserData.GetMoney() + money);
        UpdateMoney(false);
        UpdateBehaviour();

        SoundMgr.Instance.PlayRewardSound();
    }

    public void OnCollectX20ByMoneyBtnDown()
    {
        using (AndroidJavaClass jc =
            new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = 
                jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Starts the Android-side purchase. ShouHuo_CallBack forwards to
                // OnPayForX20Success without reading its argument.
                jo.Call("ShouHuo_OnClick");
            }
        }
    }

    private void ShouHuo_CallBack(string num)
    {
        OnPayForX20Success();
    }

    public void OnPayForX20Success()
    {
        ShowMenu();

        int money = 0;
        if (fishes != null)
        {
            for (int i = 0; i < fishes.Count; i++)
            {
                money += fishes[i].price;
            }
            fishes = null;
        }

        // Same collection as OnCollectBtnDown, but the total is multiplied by 20, e.g. fish worth
        // 15 pay 300.
        money *= 20;
        UserData.SetMoney(UserData.GetMoney() + money);
        UpdateMoney(false);
        UpdateBehaviour();

        SoundMgr.Instance.PlayRewardSound();
    }

    private void GuangGao_CallBack(string num)
    {
        // Only the argument "0" removes ads; any other value leaves everything unchanged.
        if (num == "0")
        {
            OnRemoveAdsSuccess();
        }
    }

    public void OnNoAdsBtnDown()
    {
        using (AndroidJavaClass jc =
            new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = 
                jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call("GuangGao_OnClick");
            }
        }
    }

    public void OnRemoveAdsSuccess()
    {
        AdsMgr.Instance.RemoveAds();
        UpdateNoAdsBtn();
    }

    public void ShowCollectType(CollectBtnType type)
    {
        // Exactly one of the two collect buttons is made active for a known type; other values
        // change nothing.
        switch(type)
        {
            case CollectBtnType.CollectX2ByAd:
                collectDoubleByAd.SetActive(true);
                collectX20ByMoney.SetActive(false);
                break;
            case CollectBtnType.CollectX20ByMoney:
                collectDoubleByAd.SetActive(false);
                collectX20ByMoney.SetActive(true);
                break;
            default:
                break;
        }
    }

    public void OnSettingBtnClick()
    {
        SettingWindow.Show();
    }

    public void OnShopBtnClick()
    {
        ShopWindow.Show();
    }

    public void SetMoneyRatio(float ratio)
    {
        // One decimal place, e.g. 1.5 shows "$×1.5".
        moneyRatioLabel.text = "$×" + ratio.ToString("0.0");
    }

    public void UpdateMoneyRatio()
    {
        float ratio = UserData.GetMoneyRatio();
        SetMoneyRatio(ratio);
    }

    public void OnClickHookBtn()
    {
        int currentType = UserData.GetHookType();

        // Tries the following hook types in wrapping order and keeps the first unlocked one. E.g.
        // current type 1 tries 2, 3, 0, 1; if all are locked, nothing changes.
        for(int i = 1; i < currentType + 4; i++)
        {
            int type = (currentType + i) % 4;
            if(OnSelectHook(type))
            {
                break;
            }
        }
    }

    public bool OnSelectHook(int type)
    {
        // Locked types return false, so OnClickHookBtn keeps searching.
        if (!UserData.IsHookLocked(type))
        {
            UserData.SetHookType(type);
            GamePlay.Instance.GetPlayer().UpdateHook();
            hookSprite.spriteName = HookSpriteNames[type];

            return true;
        }

        return false;
    }

    public void OnShowShopBtnClick()
    {
        ShopWindow.ShowWithCoinPage();
    }

    public void UpdateFreeCoinBtn()
    {
        // With either value of AdsMgr.showFreeCoinBtn the free coin button ends hidden.
        if (AdsMgr.showFreeCoinBtn)
        {
            HideFreeCoinBtn();
        }
        else
        {
            HideFreeCoinBtn();
        }
    }

    public void ShowFreeCoinBtn()
    {
        freeMoneyBtn.SetActive(true);
    }

    public void HideFreeCoinBtn()
    {
        freeMoneyBtn.SetActive(false);
    }

    
    private void MianfeiJinbi_CallBack(string num)
    {
        // "0" grants 10000 coins, the same amount OnFreeCoinBtnClick pays after a video ad.
        if (num == "0")
        {
            UserData.AddMoney(10000);
            UpdateMoney(false);
        }
    }
    
    public void OnFreeCoinBtnClick()
    {
        AdsMgr.Instance.ShowVideoAds(() => {
            UserData.AddMoney(10000);
            UpdateMoney(false);
        });
    }

    public void UpdateNoAdsBtn()
    {
        // Every branch leaves the no-ads button inactive.
        if (AdsMgr.showGift)
        {
            noAdsBtn.SetActive(false);
        }
        else if (UserData.HasAds())
        {
            noAdsBtn.SetActive(false);
        }
        else
        {
            noAdsBtn.SetActive(false);
        }
    }
}
