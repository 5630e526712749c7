/*
 * Settings dialog that copies the stored music and sound flags onto two switches and writes
 * changes back when they are tapped. Show opens it at panel depth 7 so it draws above the
 * offline-earnings window. OnShow syncs the switches, binds the back key to Close and plays the
 * entry animation, and OnClose removes that binding. Exiting records the quit time and quits after
 * a gift bag, after an Android-side exit prompt reports "0", or directly.
 */
using UnityEngine;
using DG.Tweening;

public class SettingWindow : UIWindow {

	static SettingWindow Instance = null;

    public SwitchBtn bgmSwitch;
    public SwitchBtn soundSwitch;

    bool isClosing = false;
    public static SettingWindow Show()
    {
        Instance = uiRoot.root.showChildWindow <SettingWindow>("SettingWindow");
        Instance.gameObject.GetComponent<UIPanel>().depth = 7;

        return Instance;
    }

    public static void Close()
    {
        if (Instance != null)
        {
            if (!Instance.isClosing)
            {
                Instance.isClosing = true;
                TweenA.Add(Instance.gameObject, 0.3f, 0.0f).Then(
                    () =>
                    {
                        Instance.isClosing = false;
                        uiRoot.root.closeWindow<SettingWindow>(Instance);
                        Instance = null;
                    }
                    );
            }
        }
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public override void OnShow()
    {
        if (UserData.HasBgm())
        {
            bgmSwitch.SetState(true);
        }
        else
        {
            bgmSwitch.SetState(false);
        }

        if (UserData.HasSound())
        {
            soundSwitch.SetState(true);
        }
        else
        {
            soundSwitch.SetState(false);
        }

        BackKeyManager.registerBackEvent(() =>
        {
            Close();
        });

        EnterAnim(null);
    }

    public override void OnClose()
    {
        BackKeyManager.unregisterBackEvent();
    }

    public void OnCloseBtnDown()
    {
        Close();
    }

    /// <summary>
    /// Handler for the button shown while music is on: the switch, the saved flag and playback are
    /// all turned off together.
    /// </summary>
    public void OnBgmOnBtnDown()
    {
        bgmSwitch.SetState(false);
        UserData.SetBgmState(false);
        SoundMgr.Instance.StopBgm();
    }

    public void OnBgmOffBtnDown()
    {
        bgmSwitch.SetState(true);
        UserData.SetBgmState(true);
        SoundMgr.Instance.PlayBgm();
    }

    public void OnSoundOnBtnDown()
    {
        soundSwitch.SetState(false);
        UserData.SetSoundState(false);
    }

    public void OnSoundOffBtnDown()
    {
        soundSwitch.SetState(true);
        UserData.SetSoundState(true);
    }


    public void OnExitGameBtnDown()
    {
         // Close only starts a fade, so the exit steps below run without waiting for it to finish.
         Close();
        if (AdsMgr.showGift == true)
        {
            GiftBagWindow.Show(() =>
            {
                UserData.SetQuitTime(System.DateTime.Now.Ticks);
                Application.Quit();
            });

        }
        else
        {
            if (UserData.HasAds())
            {
                // Calls Exit_Gift_OnClick on the current Android activity; the game quits only if
                // Exit_Gift_CallBack later receives "0".
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        jo.Call("Exit_Gift_OnClick");
                    }
                }
            }
            else
            {
                OnAdsShowSuccess();
            }
        }
    }

    void Exit_Gift_CallBack(string num)
    {
        // 点击广告
        if (num == "0")
        {
            OnAdsShowSuccess();
        }
    }

    public void OnAdsShowSuccess()
    {
        // The quit time is stored as local DateTime ticks (100 ns units) before Application.Quit,
        // so it is saved before the app ends.
        UserData.SetQuitTime(System.DateTime.Now.Ticks);
        Application.Quit();
    }
}
