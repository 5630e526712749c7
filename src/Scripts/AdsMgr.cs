/*
 * Controls ad display. Update advances a timer that delays showing the banner again, and
 * full-screen and video ads are requested from the current Android activity through Unity's
 * AndroidJavaClass bridge. Each request stores a success callback, and the matching private
 * callback method runs it when it receives the string "0". Banner time only advances while
 * UserData.HasAds() returns true.
 */
using UnityEngine;

public class AdsMgr : MonoBehaviour {
    public static AdsMgr Instance = null;

    private bool bannerWaitShow = false;
    private float bannerTime = 0;
    /// <summary>
    /// Seconds to wait before the pending banner is shown; WaitAndShowBanner overwrites it.
    /// </summary>
    private float BannerWaitTime = 15;

    public static bool showGift = false;
    public static bool showFreeCoinBtn = false;

    public System.Action watchAdsSuccess;
    //全屏广告成功回调
    private System.Action fullscreenCb;

    void Awake() {
        Instance = this;
    }

    // Use this for initialization
    void Start() {
    }

    /// <summary>
    /// "0" hides the gift and shows the free-coin button; any other string does the reverse, and
    /// both refresh the main menu's no-ads button.
    /// </summary>
    private void Hei_CallBack(string num) {
        if (num == "0") {
            showGift = false;
            showFreeCoinBtn = true;
            MainMenuWindow.Instance.UpdateNoAdsBtn();
        }
        else {
            showGift = true;
            showFreeCoinBtn = false;
            MainMenuWindow.Instance.UpdateNoAdsBtn();
        }
    }


    // Update is called once per frame
    void Update() {
        if (UserData.HasAds() && bannerWaitShow) {
            bannerTime += Time.deltaTime;
            // Shows the banner once per arming: clearing bannerWaitShow stops counting until
            // WaitAndShowBanner runs again.
            if (bannerTime >= BannerWaitTime) {
                bannerWaitShow = false;

                ShowBanner();
            }
        }
    }

    //移除所有类型的广告展示
    public void RemoveAds() {
        UserData.SetAds(false);

        HideBanner();
        HideFullScreenAds();
    }

    //展示Banner广告
    public void ShowBanner() {
        Debug.Log("展示Banner广告");
    }

    //隐藏banner广告
    public void HideBanner() {
        Debug.Log("隐藏bannner广告");

        OnHideBanner();
    }

    public void OnHideBanner() {
        //等待15秒再展示banner 防止连击
        WaitAndShowBanner(15);
    }

    /// <summary>
    /// Starts the banner timer from zero; calling it again before it fires restarts the full wait.
    /// </summary>
    public void WaitAndShowBanner(float waitTime) {
        bannerWaitShow = true;
        bannerTime = 0;
        BannerWaitTime = waitTime;
    }

    //展示全屏广告
    public void ShowFullScreenAds(System.Action successCb = null) {
        //记录成功回调
        fullscreenCb = successCb;

        // Each call replaces the stored callback, so only the latest request's callback runs. The
        // callback is also kept after it fires, so a second "0" runs it again.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("Gift1_OnClick");
            }
        }
        Debug.Log("展示全屏广告");
    }

    //全屏广告关闭回调
    private void Gift1_CallBack(string num) {
        // Only "0" counts as success; any other status leaves the callback unfired.
        if (num == "0") {
            OnFullScreenAdsSuccess();
        }
    }

    /// <summary>
    ///  全屏广告播放完成
    /// </summary>
    public void OnFullScreenAdsSuccess() {
        if (fullscreenCb != null) {
            fullscreenCb();
        }
    }

    //隐藏全屏广告
    public void HideFullScreenAds() {
    }

    //展示视频广告
    public void ShowVideoAds(System.Action successCallback) {

        watchAdsSuccess = successCallback;

        Debug.Log("展示视频广告");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShouHuo_GuangGao_OnClick");
            }
        }
    }

    private void ShouHuo_GuangGao_CallBack(string num) {
        if (num == "0") {
            OnWatchVideoAdsSuccess();
        }
    }

    //观看视频广告成功回调
    public void OnWatchVideoAdsSuccess() {

        Debug.Log("观看视频广告完成");

        if (watchAdsSuccess != null) {
            watchAdsSuccess();
        }
    }
}
