/*
 * Register builds eight window prefabs in one pass and stores each under UI/ plus its root name.
 * Each builder starts with Window<T>, which makes an inactive root with a UIPanel, the window
 * component and an animated Content widget. The builder then hangs labels, pictures and buttons
 * under Content and puts the ones the window uses into its fields. Each button binds a UIButton
 * click to a handler method on the window, named by string. Add stores the finished root and then
 * activates it.
 */
using UnityEngine;

/// <summary>
/// The window prefabs that uiRoot loads from Resources ("UI/&lt;Name&gt;"): a UIPanel root with the window,
/// a content widget with its enter/close animation, the window's fields bound to child widgets, and each
/// button a child named after what it does, calling the window's handler, under the root the code toggles.
/// </summary>
public static class WindowPrefabs
{
    public static void Register()
    {
        // Prefabs are assets: they outlive the scene, so they are made once.
        if (Resources.Load("UI/LoadingWindow") != null)
        {
            return;
        }
        Add(Loading());
        Add(MainMenu());
        Add(Game());
        Add(Shop());
        Add(Setting());
        Add(OfflineEarnings());
        Add(GiftBag());
        Add(DailyBonus());
    }

    static UIWindow Loading()
    {
        GameObject content;
        // The start button is a child of NoticeRoot, so hiding NoticeRoot hides the button with
        // it.
        LoadingWindow w = Window<LoadingWindow>(EnterCloseAnim.AnimType.Alpha, out content);
        Label(content, "Title", "钓鱼达人");
        w.noticeRoot = Widget(content, "NoticeRoot");
        Button(w.noticeRoot.gameObject, "StartBtn", w, "OnStartBtnClick", "点击开始游戏");
        return w;
    }

    static UIWindow MainMenu()
    {
        GameObject content;
        MainMenuWindow w = Window<MainMenuWindow>(EnterCloseAnim.AnimType.Alpha, out content);
        // The money label belongs to a MoneyBehaviour on its own child, not to the window
        // directly.
        GameObject money = MainScene.Child(content, "Money");
        w.moneyBehaviour = money.AddComponent<MoneyBehaviour>();
        w.moneyBehaviour.moneyLabel = Label(money, "MoneyLabel", "");
        w.moneyRatioLabel = Label(content, "MoneyRatioLabel", "");

        w.menuBtnRoot = Widget(content, "MenuBtnRoot");
        GameObject menu = w.menuBtnRoot.gameObject;
        Button(menu, "ThrowBtn", w, "OnThrowBtnDown", "抛竿");
        // Each Upgrade call returns its Normal mark and fills the value and price label fields
        // through out parameters.
        w.lengthNormal = Upgrade(menu, "Length", w, "OnLengthBtnDown", "鱼线长度", out w.lengthValue, out w.lengthPrice);
        w.strengthNormal = Upgrade(menu, "Strength", w, "OnStrengthBtnDown", "钓鱼数量", out w.strengthValue, out w.strengthPrice);
        w.offlineEarningsNormal = Upgrade(menu, "OfflineEarnings", w, "OnOfflineEarningsBtnDown", "离线收益",
            out w.offlineEarningsValue, out w.offlineEarningsPrice);
        // Button returns the picture object, so its UISprite becomes hookSprite and starts with
        // the first hook image.
        w.hookSprite = Button(menu, "HookBtn", w, "OnClickHookBtn", "换鱼钩").GetComponent<UISprite>();
        w.hookSprite.spriteName = MainMenuWindow.HookSpriteNames[0];
        Button(menu, "SettingBtn", w, "OnSettingBtnClick", "设置");
        Button(menu, "ShopBtn", w, "OnShopBtnClick", "商店");
        Button(menu, "CoinShopBtn", w, "OnShowShopBtnClick", "金币商店");
        w.noAdsBtn = Button(menu, "NoAdsBtn", w, "OnNoAdsBtnDown", "去广告");
        w.freeMoneyBtn = Button(menu, "FreeCoinBtn", w, "OnFreeCoinBtnClick", "免费金币");

        w.resultBtnRoot = Widget(content, "ResultBtnRoot");
        GameObject result = w.resultBtnRoot.gameObject;
        // The result and collect roots start inactive, so only the menu buttons show at first.
        result.SetActive(false);
        UILabel addValue = Label(result, "AddValue", "");
        w.addValueBehaviour = addValue.gameObject.AddComponent<AddValueBehaviour>();
        w.addValueBehaviour.addValue = addValue;
        // The added-value label gets a disabled scale tween from 1.3 down to 1 over 0.2 seconds.
        MainScene.ScaleTween(addValue.gameObject, 1.3f, 0.2f);
        w.collectBtnRoot = Widget(result, "CollectBtnRoot");
        GameObject collect = w.collectBtnRoot.gameObject;
        collect.SetActive(false);
        Button(collect, "CollectBtn", w, "OnCollectBtnDown", "收获");
        w.collectDoubleByAd = Button(collect, "CollectX2Btn", w, "OnCollectDoubleBtnDown", "看广告双倍收获");
        w.collectX20ByMoney = Button(collect, "CollectX20Btn", w, "OnCollectX20ByMoneyBtnDown", "20倍收获");
        return w;
    }

    /// <summary>An upgrade button: its name, value and price labels, and the mark shown while it is affordable.</summary>
    static GameObject Upgrade(GameObject parent, string name, UIWindow w, string handler, string text,
        out UILabel value, out UILabel price)
    {
        GameObject button = Button(parent, name + "Btn", w, handler, text);
        value = Label(button, name + "Value", "");
        price = Label(button, name + "Price", "");
        // The mark's sprite is named after it, such as LengthNormal for the Length button.
        GameObject normal = Picture(button, name + "Normal").gameObject;
        Label(normal, "Label", "可升级");
        return normal;
    }

    static UIWindow Game()
    {
        GameObject content;
        GameWindow w = Window<GameWindow>(EnterCloseAnim.AnimType.Alpha, out content);
        w.fishCountLabel = Label(content, "FishCountLabel", "");
        GameObject tip = MainScene.Child(content, "OpTip");
        w.opTip = tip.AddComponent<OpTip>();
        // The tip text starts hidden inside OpTip's tip widget.
        w.opTip.tip = Widget(tip, "Tip");
        Label(w.opTip.tip.gameObject, "Label", "左右滑动控制鱼钩");
        w.opTip.tip.gameObject.SetActive(false);
        return w;
    }

    /// <summary>
    /// Shop reads these arrays by index 0 to 2; the part before the first space names the item.
    /// </summary>
    static readonly string[] HookNames = { "朴素的钩子 收益+50%", "青铜之钩 收益+100%", "漂亮金钩 收益+150%" };
    static readonly string[] LineNames = { "上帝专线 长度+30米", "冥界专线 长度+40米", "金刚专线 长度+50米" };
    static readonly string[] CoinNames = { "2,000金币", "5,000金币", "11,000金币" };

    static UIWindow Shop()
    {
        GameObject content;
        ShopWindow w = Window<ShopWindow>(EnterCloseAnim.AnimType.Scale, out content);
        Label(content, "Title", "商店");
        Button(content, "CloseBtn", w, "OnCloseBtnDown", "关闭");
        w.hookBtnNormal = Tab(content, "Hook", w, "鱼钩", out w.hookBtnGray);
        w.lineBtnNormal = Tab(content, "Line", w, "鱼线", out w.lineBtnGray);
        w.coinBtnNormal = Tab(content, "Coin", w, "金币", out w.coinBtnGray);
        w.hookRoot = MainScene.Child(content, "HookRoot");
        w.lineRoot = MainScene.Child(content, "LineRoot");
        w.coinRoot = MainScene.Child(content, "CoinRoot");
        w.selected = new GameObject[3];
        w.lineBuyNormal = new GameObject[3];
        w.lineBuyGray = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            string n = (i + 1).ToString();
            // Names are built from the 1-based number: i 0 gives the button BuyHook1 with the
            // handler OnBuyHookItem1.
            Button(w.hookRoot, "BuyHook" + n, w, "OnBuyHookItem" + n, HookNames[i]);
            w.selected[i] = Picture(w.hookRoot, "Selected" + n).gameObject;
            // The label keeps the text before the first space, so 青铜之钩 收益+100% becomes 青铜之钩 已装备.
            Label(w.selected[i], "Label", HookNames[i].Split(' ')[0] + " 已装备");
            w.selected[i].SetActive(false);
            w.lineBuyNormal[i] = Button(w.lineRoot, "BuyLine" + n, w, "OnBuyLineItem" + n, LineNames[i]);
            w.lineBuyGray[i] = Picture(w.lineRoot, "BuyLine" + n + "Gray").gameObject;
            Label(w.lineBuyGray[i], "Label", LineNames[i].Split(' ')[0] + " 已购买");
            w.lineBuyGray[i].SetActive(false);
            Button(w.coinRoot, "BuyCoin" + n, w, "OnBuyCoinItem" + n, CoinNames[i]);
        }
        return w;
    }

    /// <summary>A shop tab: the highlighted tab of the page shown (returned), and the gray tab that switches to it.</summary>
    static GameObject Tab(GameObject parent, string name, ShopWindow w, string text, out GameObject gray)
    {
        // The highlighted tab is a picture with no click and shows the text in brackets. The gray
        // tab calls Show plus the name plus Page, such as ShowHookPage.
        GameObject normal = Picture(parent, name + "TabOn").gameObject;
        Label(normal, "Label", "[" + text + "]");
        gray = Button(parent, name + "Tab", w, "Show" + name + "Page", text);
        return normal;
    }

    static UIWindow Setting()
    {
        GameObject content;
        SettingWindow w = Window<SettingWindow>(EnterCloseAnim.AnimType.Scale, out content);
        Label(content, "Title", "设置");
        w.bgmSwitch = Switch(content, "Bgm", w, "音乐");
        w.soundSwitch = Switch(content, "Sound", w, "音效");
        Button(content, "ExitBtn", w, "OnExitGameBtnDown", "退出游戏");
        Button(content, "CloseBtn", w, "OnCloseBtnDown", "关闭");
        return w;
    }

    /// <summary>A switch: the "on" button (tap to turn off) and the "off" button (tap to turn on).</summary>
    static SwitchBtn Switch(GameObject parent, string name, UIWindow w, string text)
    {
        GameObject go = MainScene.Child(parent, name + "Switch");
        SwitchBtn sw = go.AddComponent<SwitchBtn>();
        // Handlers follow On + name + OnBtnDown or OffBtnDown, such as OnBgmOnBtnDown. The off
        // button starts hidden, so each switch first shows its on state.
        sw.onBtn = Button(go, name + "OnBtn", w, "On" + name + "OnBtnDown", text + "：开");
        sw.offBtn = Button(go, name + "OffBtn", w, "On" + name + "OffBtnDown", text + "：关");
        sw.offBtn.SetActive(false);
        return sw;
    }

    static UIWindow OfflineEarnings()
    {
        GameObject content;
        OfflineEarniningWindow w = Window<OfflineEarniningWindow>(EnterCloseAnim.AnimType.Scale, out content);
        Label(content, "Title", "离线收益");
        w.moneyLabel = Label(content, "MoneyLabel", "");
        w.collectByAd = Button(content, "CollectByAdBtn", w, "OnCollectByAdBtnDown", "看广告领取");
        w.collectByMoney = Button(content, "CollectByMoneyBtn", w, "OnCollectByMoneyBtnDown", "领取");
        return w;
    }

    static UIWindow GiftBag()
    {
        GameObject content;
        GiftBagWindow w = Window<GiftBagWindow>(EnterCloseAnim.AnimType.Scale, out content);
        Label(content, "Title", "金币礼包");
        Button(content, "GetBtn", w, "OnGetBtnDown", "领取");
        Button(content, "CloseBtn", w, "OnCloseBtnDown", "关闭");
        return w;
    }

    static UIWindow DailyBonus()
    {
        GameObject content;
        DailyBonusWindow w = Window<DailyBonusWindow>(EnterCloseAnim.AnimType.Scale, out content);
        Label(content, "Title", "每日奖励");
        // There are seven day slots, Day1 to Day7, and the Already, Normal and Cannot pictures of
        // each all start active.
        w.items = new BonusItem[7];
        for (int i = 0; i < 7; i++)
        {
            GameObject day = MainScene.Child(content, "Day" + (i + 1));
            BonusItem item = day.AddComponent<BonusItem>();
            item.already = Picture(day, "Already").gameObject;
            Label(item.already, "Label", "已领取");
            item.normal = Picture(day, "Normal").gameObject;
            Label(item.normal, "Label", "可领取");
            item.cannot = Picture(day, "Cannot").gameObject;
            Label(item.cannot, "Label", "未到");
            item.dayLabel = Label(day, "DayLabel", "第" + (i + 1) + "天");
            w.items[i] = item;
        }
        Button(content, "GetBtn", w, "OnGetBtnDown", "领取");
        return w;
    }

    /// <summary>
    /// A window root: UIPanel and the window component, built inactive (so nothing wakes while it is wired);
    /// its content widget carries the enter/close animation that UIWindow.EnterAnim broadcasts to.
    /// </summary>
    static T Window<T>(EnterCloseAnim.AnimType anim, out GameObject content) where T : UIWindow
    {
        // The root is named after the type, and Add turns that name into the key: ShopWindow is
        // stored as UI/ShopWindow.
        GameObject root = new GameObject(typeof(T).Name);
        root.SetActive(false);
        root.AddComponent<UIPanel>();
        T window = root.AddComponent<T>();
        content = Widget(root, "Content").gameObject;
        EnterCloseAnim animation = content.AddComponent<EnterCloseAnim>();
        // Enter and close get the same animation type, with 0.3 seconds, alpha 0 and scale 0.8 for
        // both.
        animation._enterAnim = anim;
        animation._closeAnim = anim;
        animation.e_AnimTime = animation.c_AnimTime = 0.3f;
        animation.e_alpha = animation.c_alpha = 0f;
        animation.e_scale = animation.c_scale = 0.8f;
        return window;
    }

    static void Add(UIWindow window)
    {
        GameObject go = window.gameObject;
        // The root is stored before it is activated, so the stored prefab is the same object that
        // becomes active.
        Resources.Add("UI/" + go.name, go);
        go.SetActive(true);
    }

    static UIWidget Widget(GameObject parent, string name)
    {
        return MainScene.Child(parent, name).AddComponent<UIWidget>();
    }

    static UISprite Picture(GameObject parent, string name)
    {
        UISprite sprite = MainScene.Child(parent, name).AddComponent<UISprite>();
        // The sprite name is the object name, so ShopBtn shows the ShopBtn sprite.
        sprite.spriteName = name;
        return sprite;
    }

    static UILabel Label(GameObject parent, string name, string text)
    {
        UILabel label = MainScene.Child(parent, name).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    /// <summary>A button: sprite, UIButton calling window.handler (serialized, so each copy calls its own window), press effect, label.</summary>
    static GameObject Button(GameObject parent, string name, UIWindow window, string handler, string text)
    {
        GameObject go = Picture(parent, name).gameObject;
        go.AddComponent<UIButton>().onClick.Add(new EventDelegate(window, handler));
        go.AddComponent<ButtonEffectFunction>();
        Label(go, "Label", text);
        return go;
    }
}
