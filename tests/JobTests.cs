// What a player does in the game, played through the start code as a user plays it.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game end to end through the Game harness. Each test starts on a new save folder, taps
/// buttons by name and checks the saved UserData values and the labels the windows show. Passing a
/// folder back into Launch or ToMenu relaunches on the same saved data, which is how the tests
/// check that settings and progress persist. Purchases go through only once
/// UnityPlayerActivity.Paid is set. The hei argument sets the AdsMgr switches that decide whether
/// the gift bag or the free-coin buttons appear. Every frame step also fails the test if the engine
/// recorded an exception.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchShowsLoadingThenMainMenu()
    {
        Game.Launch();
        Assert.NotNull(LoadingWindow.Instance);
        // Until start is tapped only the loading window is up, so the gameplay cast button is not
        // on screen yet.
        Assert.False(Game.Shown("ThrowBtn"));

        Game.Tap("StartBtn", 1f);

        Assert.Null(LoadingWindow.Instance);
        // A first launch sits at the starting length level, whose next upgrade costs 120, the same
        // amount the first daily bonus pays.
        Assert.Equal("30米", MainMenuWindow.Instance.lengthValue.text);
        Assert.Equal("$120", MainMenuWindow.Instance.lengthPrice.text);
        Assert.Equal("$0", MainMenuWindow.Instance.moneyBehaviour.moneyLabel.text);
        Assert.Equal(25, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Count(p => p.isPlaying));
    }

    [Fact]
    public void DailyBonusPaysTheDayOncePerDayForSevenDays()
    {
        // Launch, unlike ToMenu, leaves the bonus count at its fresh value, so the daily bonus
        // window appears after start.
        string dir = Game.Launch();
        Game.Tap("StartBtn", 1f);
        DailyBonusWindow bonus = Game.Window<DailyBonusWindow>();
        Assert.True(bonus.items[0].normal.activeSelf);
        Assert.True(bonus.items[1].cannot.activeSelf);
        Game.Tap("GetBtn", 1f);
        Assert.Equal(120, UserData.GetMoney());
        Assert.Equal(1, UserData.GetBonusCount());
        Assert.Null(Game.Window<DailyBonusWindow>());

        // A relaunch on the same folder on the same day shows no window, so the day's bonus is
        // paid only once.
        Game.Launch(dir);
        Game.Tap("StartBtn", 1f);
        Assert.Null(Game.Window<DailyBonusWindow>());

        // Moving the saved login back one day makes the next launch a new day. The second slot
        // becomes claimable and pays 2 × 120.
        UserData.SetLastLoginTime(DateTime.Now.AddDays(-1).ToBinary());
        Game.Launch(dir);
        Game.Tap("StartBtn", 1f);
        bonus = Game.Window<DailyBonusWindow>();
        Assert.True(bonus.items[0].already.activeSelf);
        Assert.True(bonus.items[1].normal.activeSelf);
        Game.Tap("GetBtn", 1f);
        Assert.Equal(120 + 2 * 120, UserData.GetMoney());

        // With all seven days claimed, a new day shows no window; ToMenu relies on this to reach a
        // bare menu.
        UserData.SetBounsCount(7);
        UserData.SetLastLoginTime(DateTime.Now.AddDays(-1).ToBinary());
        Game.Launch(dir);
        Game.Tap("StartBtn", 1f);
        Assert.Null(Game.Window<DailyBonusWindow>());
    }

    [Fact]
    public void CastSteersCountsTheCatchAndListsEachPrice()
    {
        Game.ToMenu();
        // The 2-second settle lets the throw animation start and the game window open with a 0/3
        // count.
        Game.Tap("ThrowBtn", 2f);
        Assert.NotNull(GameWindow.Instance);
        Assert.Equal("0/3", GameWindow.Instance.fishCountLabel.text);
        Player player = GamePlay.Instance.GetPlayer();
        Assert.True(player.playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("throw"));

        // A horizontal drag of 50 units puts the hook at x = 100, so the drag reaches the hook
        // doubled.
        Input.SimulateTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(50, 0) });
        Game.Frames(1);
        Assert.True(GameWindow.Instance.isTouched);
        Assert.Equal(100, player.GetHookPosition().x, 3);

        Fish[] fishes = GamePlay.Instance.fishMgr.GetComponentsInChildren<Fish>();
        foreach (Fish fish in fishes)
        {
            // Stopping every fish and moving it onto the hook's x leaves depth as the only thing
            // that decides which fish are caught.
            fish.moveSpeed = 0;
            fish.transform.localPosition = new Vector3(100, fish.transform.localPosition.y, -3);
        }
        // Only fish above -3000 are expected to be reached; exactly three must qualify, matching
        // the final 3/3.
        int[] prices = fishes.Where(f => f.transform.localPosition.y > -3000).Select(f => f.price).ToArray();
        Assert.Equal(3, prices.Length);
        // Waits at most 600 frames, 20 seconds at 1/30 s each, for the line to start coming back.
        for (int i = 0; i < 600 && player.line.GetLineState() != LineState.TakeBack; i++)
        {
            Game.Frames(1);
        }
        Assert.Equal("3/3", GameWindow.Instance.fishCountLabel.text);

        string[] shown = new string[0];
        // Gathers the floating price labels as they appear and strips the rare marker so they
        // compare by price alone. Sorting both sides makes the order of appearance irrelevant.
        for (int i = 0; i < 900 && shown.Length < 3; i++)
        {
            Game.Frames(1);
            shown = UnityEngine.Object.FindObjectsOfType<FishPriceShowEffect>().Select(e => e.tm.text.Replace(" 稀有!", "")).ToArray();
        }
        Assert.Equal(prices.Select(p => "+$" + p).OrderBy(s => s), shown.OrderBy(s => s));
        Game.Seconds(2);
        Assert.Null(GameWindow.Instance);
        Assert.True(player.playerAnimator.GetCurrentAnimatorStateInfo(0).IsName("caught"));
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<FishPriceShowEffect>());
        Assert.Equal("+$" + prices.Sum(), MainMenuWindow.Instance.addValueBehaviour.addValue.text);
        Assert.True(Game.Shown("CollectBtn"));
    }

    [Fact]
    public void CollectPaysOnceTwiceAfterTheAdAndTwentyTimesOnlyWhenPaid()
    {
        // hei 0 turns the free-coin switch on, which the double collect below depends on.
        Game.ToMenu(hei: 0);
        int sum = Game.CatchFish();
        // The second tap, 0.1 s after the first, must not pay again: money ends at the catch's
        // price counted once.
        Game.Tap("CollectBtn", 0.1f);
        Game.Tap("CollectBtn");
        Assert.Equal(sum, UserData.GetMoney());
        Assert.False(Game.Shown("CollectBtn"));

        int before = UserData.GetMoney();
        sum = Game.CatchFish();
        Game.Tap("CollectX2Btn");
        Assert.Equal(before + 2 * sum, UserData.GetMoney());

        // With the free-coin switch off, the twenty-fold collect goes through payment. Unpaid, it
        // pays nothing and the button stays for the second tap.
        AdsMgr.showFreeCoinBtn = false;
        before = UserData.GetMoney();
        sum = Game.CatchFish();
        Game.Tap("CollectX20Btn");
        Assert.Equal(before, UserData.GetMoney());
        UnityPlayerActivity.Paid = true;
        Game.Tap("CollectX20Btn");
        Assert.Equal(before + 20 * sum, UserData.GetMoney());
    }

    [Fact]
    public void UpgradesCostTheLevelsPriceAndNeedTheMoney()
    {
        // Starting from 1000: the length upgrade costs 120 (880 left), raises the level to 4 and
        // the next price to 150. The strength and offline upgrades then cost 240 together (640
        // left).
        string dir = Game.ToMenu(money: 1000);
        Game.Tap("LengthBtn");
        Assert.Equal(4, UserData.GetLengthLevel());
        Assert.Equal(880, UserData.GetMoney());
        Assert.Equal("40米", MainMenuWindow.Instance.lengthValue.text);
        Assert.Equal("$150", MainMenuWindow.Instance.lengthPrice.text);
        Game.Tap("StrengthBtn");
        Game.Tap("OfflineEarningsBtn");
        Assert.Equal(4, UserData.GetStrengthLevel());
        Assert.Equal("+$4/分钟", MainMenuWindow.Instance.offlineEarningsValue.text);
        Assert.Equal(640, UserData.GetMoney());

        // The relaunch keeps level 4. With 100 below the 150 price, the button is drawn disabled
        // and a tap changes neither the level nor the money.
        Game.ToMenu(money: 100, dir: dir);
        Assert.False(MainMenuWindow.Instance.lengthNormal.activeSelf);
        Game.Tap("LengthBtn");
        Assert.Equal(4, UserData.GetLengthLevel());
        Assert.Equal(100, UserData.GetMoney());
    }

    [Fact]
    public void HookButtonSkipsLockedHooks()
    {
        Game.ToMenu();
        Game.Tap("HookBtn");
        Assert.Equal(0, UserData.GetHookType());

        // With only hook 2 unlocked, the button skips locked hook 1. Type 2 shows the hook3
        // object, and the next tap wraps back to 0.
        UserData.SetHookLockState(2, false);
        Game.Tap("HookBtn");
        Assert.Equal(2, UserData.GetHookType());
        Assert.Equal("hook2", MainMenuWindow.Instance.hookSprite.spriteName);
        Assert.True(GamePlay.Instance.player.hook3.activeSelf);
        Assert.False(GamePlay.Instance.player.hook1.activeSelf);

        Game.Tap("HookBtn");
        Assert.Equal(0, UserData.GetHookType());
    }

    [Fact]
    public void ShopPagesAndPurchasesOnlyWhenPaid()
    {
        Game.ToMenu();
        Game.Tap("ShopBtn");
        Assert.True(Game.Shown("BuyHook1"));
        Game.Tap("LineTab");
        Assert.True(Game.Shown("BuyLine1"));
        Assert.False(Game.Shown("BuyHook1"));
        Game.Tap("CoinTab");
        // Unpaid, the coin purchase adds nothing; after Paid is set, the same button adds 2000.
        Game.Tap("BuyCoin1");
        Assert.Equal(0, UserData.GetMoney());

        UnityPlayerActivity.Paid = true;
        Game.Tap("BuyCoin1");
        Assert.Equal(2000, UserData.GetMoney());
        Game.Tap("HookTab");
        Game.Tap("BuyHook1");
        Assert.Equal(1.5f, UserData.GetMoneyRatio());
        Assert.Equal(1, UserData.GetHookType());
        Assert.Equal("$×1.5", MainMenuWindow.Instance.moneyRatioLabel.text);
        Assert.True(Game.Window<ShopWindow>().selected[0].activeSelf);
        Game.Tap("LineTab");
        // The line purchase sets length level 6 and line type 1, hides its own buy button and
        // recolours the drawn line.
        Game.Tap("BuyLine1");
        Assert.Equal(6, UserData.GetLengthLevel());
        Assert.Equal(1, UserData.GetLineType());
        Assert.False(Game.Shown("BuyLine1"));
        Color pink = new Color(0xF4 / 255f, 0x2D / 255f, 0x83 / 255f);
        Assert.Equal(pink, GamePlay.Instance.player.line.lineRenderer.material.GetColor("_Color"));
    }

    [Fact]
    public void SettingsSwitchesAreSavedAndExitSavesTheQuitTime()
    {
        string dir = Game.ToMenu();
        Game.Tap("SettingBtn");
        // Tapping the on buttons switches music and sound off: the saved flag, the playing music
        // and NGUI's sound volume all follow.
        Game.Tap("BgmOnBtn");
        Game.Tap("SoundOnBtn");
        Assert.False(UserData.HasBgm());
        Assert.False(SoundMgr.Instance.bgm.isPlaying);
        Assert.Equal(0, NGUITools.soundVolume);

        Game.ToMenu(dir: dir);
        Game.Tap("SettingBtn");
        Assert.True(Game.Shown("BgmOffBtn"));
        Assert.True(Game.Shown("SoundOffBtn"));
        Game.Tap("SoundOffBtn");
        Assert.True(UserData.HasSound());

        // Exit requests a quit and stores the quit time in ticks, which must fall within the last
        // minute.
        Game.Tap("ExitBtn");
        Assert.True(Engine.QuitRequested);
        Assert.InRange(UserData.GetQuitTime(), DateTime.Now.AddMinutes(-1).Ticks, DateTime.Now.Ticks);

        Game.ToMenu(dir: dir);
        // With ads off and the quit time cleared, exit still stores a quit time.
        UserData.SetAds(false);
        UserData.SetQuitTime(0);
        Game.Tap("SettingBtn");
        Game.Tap("ExitBtn");
        Assert.True(Engine.QuitRequested);
        Assert.NotEqual(0, UserData.GetQuitTime());
    }

    [Fact]
    public void OfflineEarningsPayMinutesTimesLevelOnTheNextLaunch()
    {
        string dir = Game.Reset();
        // The quit time is saved before launch, 5 minutes 10 seconds back. The window offers $15,
        // which is 5 whole minutes × 3 with the extra seconds dropped.
        UserData.SetQuitTime(DateTime.Now.AddMinutes(-5).AddSeconds(-10).Ticks);
        // hei 1 puts the gift bag in front first; taking it pays 120 and uncovers the offline
        // window.
        Game.ToMenu(hei: 1, dir: dir);
        Game.Tap("GetBtn", 1f);
        Assert.Equal(120, UserData.GetMoney());
        Assert.Equal("$15", Game.Window<OfflineEarniningWindow>().moneyLabel.text);
        // Collecting adds the 15 and clears the saved quit time, so these earnings are paid only
        // once.
        Game.Tap("CollectByMoneyBtn", 1f);
        Assert.Equal(135, UserData.GetMoney());
        Assert.Equal(0, UserData.GetQuitTime());

        UserData.SetQuitTime(DateTime.Now.AddMinutes(-2).AddSeconds(-10).Ticks);
        Game.ToMenu(money: 135, dir: dir);
        // 2 minutes 10 seconds gives $6, again whole minutes × 3.
        Assert.Equal("$6", Game.Window<OfflineEarniningWindow>().moneyLabel.text);
    }

    [Fact]
    public void RemovingAdsNeedsThePurchase()
    {
        Game.ToMenu();
        // Calls the handler directly rather than tapping; while unpaid, ads stay on.
        MainMenuWindow.Instance.OnNoAdsBtnDown();
        Game.Frames(2);
        Assert.True(UserData.HasAds());

        UnityPlayerActivity.Paid = true;
        MainMenuWindow.Instance.OnNoAdsBtnDown();
        Game.Frames(2);
        Assert.False(UserData.HasAds());
    }

    [Fact]
    public void GiftBagShowsOnlyWhenTheRemoteSwitchIsOn()
    {
        Game.ToMenu();
        Assert.Null(Game.Window<GiftBagWindow>());

        Game.ToMenu(hei: 1);
        Assert.NotNull(Game.Window<GiftBagWindow>());
        Game.Tap("GetBtn", 1f);
        Assert.Equal(120, UserData.GetMoney());
        Assert.Null(Game.Window<GiftBagWindow>());
    }

    [Fact]
    public void GiftBagComesBackEvery150SecondsOfPlay()
    {
        Game.ToMenu(hei: 1);
        // One bag opens at launch; by 151 seconds of play a second one is stacked on it.
        Game.Seconds(140);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GiftBagWindow>());
        Game.Seconds(11);
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<GiftBagWindow>().Length);

        Game.Tap("GetBtn", 1f);
        Assert.Equal(120, UserData.GetMoney());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GiftBagWindow>());
        // Escape closes the remaining bag without paying. With no window left, the next Escape
        // quits.
        Game.Key(KeyCode.Escape);
        Assert.Null(Game.Window<GiftBagWindow>());
        Assert.Equal(120, UserData.GetMoney());
        Game.Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackKeyClosesTheChildWindowThenQuits()
    {
        Game.ToMenu();
        Game.CatchFish();
        Game.Tap("CollectBtn");
        Game.Tap("SettingBtn");
        // Escape closes the settings window and then the shop one at a time. Only when nothing is
        // open does it quit and save the quit time.
        Game.Key(KeyCode.Escape);
        Assert.Null(Game.Window<SettingWindow>());
        Game.Tap("ShopBtn");
        Game.Key(KeyCode.Escape);
        Assert.Null(Game.Window<ShopWindow>());
        Assert.False(Engine.QuitRequested);

        Game.Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
        Assert.NotEqual(0, UserData.GetQuitTime());
    }

    [Fact]
    public void KeyCResetsPurchasesAndBonus()
    {
        Game.ToMenu();
        UserData.SetMoneyRatio(2f);
        UserData.SetHookLockState(1, false);
        UserData.SetHookType(1);
        // Key C drops the bought ratio and hook, locks hook 1 again and zeroes the bonus count.
        Game.Key(KeyCode.C);
        Assert.Equal(1f, UserData.GetMoneyRatio());
        Assert.Equal(0, UserData.GetHookType());
        Assert.True(UserData.IsHookLocked(1));
        Assert.Equal(0, UserData.GetBonusCount());
    }
}
