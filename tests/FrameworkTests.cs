// The framework under the game (window stack, window animations, AppMain's calls, tweens, uiTools, sounds)
// and the rules it rests on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test first calls one of Game's setup methods (Reset directly or through NewWindow, ToMenu,
/// or Launch), then drives frames, taps and keys through Game and checks the results.
/// </summary>
public class FrameworkTests
{
    /// <summary>A window of the test's own, with static Show and Close as the game's windows have.</summary>
    public class Plain : UIWindow
    {
        /// <summary>
        /// Loads the window by the name "Plain", so callers must first run AddPlainPrefab, which
        /// registers the object under "UI/Plain".
        /// </summary>
        public static Plain Show()
        {
            return uiRoot.root.showWindow<Plain>("Plain");
        }

        public void Close()
        {
            uiRoot.root.closeWindow(this);
        }

        /// <summary>
        /// Chooses between the first and second animation pairs; enter calls get 0.3f and close
        /// calls 0.2f, and done is passed to either. The cast to Action gives the conditional a
        /// delegate type, which two bare method groups would not have.
        /// </summary>
        public void Play(bool second, bool enter, uiTools.Callback done = null)
        {
            if (enter)
            {
                (second ? (Action<uiTools.Callback, float>)EnterAnim2 : EnterAnim)(done, 0.3f);
            }
            else
            {
                (second ? (Action<uiTools.Callback, float>)CloseAnim2 : CloseAnim)(done, 0.2f);
            }
        }
    }

    /// <summary>
    /// Concrete TweenIntValue whose value is a plain auto-property, so a test can read the tweened
    /// integer with no widget behind it.
    /// </summary>
    public class Counter : TweenIntValue
    {
        public override int value { get; set; }
    }

    /// <summary>
    /// The registered object carries a UIPanel and a Plain, as the window stack needs to show it
    /// like the game's own windows.
    /// </summary>
    static void AddPlainPrefab()
    {
        GameObject go = new GameObject("Plain");
        go.AddComponent<UIPanel>();
        go.AddComponent<Plain>();
        Resources.Add("UI/Plain", go);
    }

    /// <summary>
    /// Builds a Plain on a fresh object after a reset, outside the window stack, so its animations
    /// can be played directly.
    /// </summary>
    static Plain NewWindow()
    {
        Game.Reset();
        GameObject root = new GameObject("Window");
        root.AddComponent<UIPanel>();
        return root.AddComponent<Plain>();
    }

    static UISprite Sprite(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            // worldPositionStays false keeps the local position, rotation and scale as they are
            // under the new parent.
            go.transform.SetParent(parent.transform, false);
        }
        return go.AddComponent<UISprite>();
    }

    /// <summary>
    /// eulerAngles.z lies in 0..360; values above 180 are folded to negatives, so 350 reads as -10
    /// and 90 stays 90.
    /// </summary>
    static float AngleZ(GameObject go)
    {
        float z = go.transform.localRotation.eulerAngles.z;
        return z > 180 ? z - 360 : z;
    }

    /// <summary>
    /// Counts arrivals, not samples: a run of equal values counts once. For [1, 1.1, 1.1, 1, 1.1]
    /// and target 1.1 the result is 2.
    /// </summary>
    static int Reached(List<float> values, float target)
    {
        return values.Where((v, i) => v == target && (i == 0 || values[i - 1] != target)).Count();
    }

    [Fact]
    public void WindowStackClosesChildrenWithTheirMainWindowAndReplacesTheSameType()
    {
        Game.ToMenu();
        MainMenuWindow menu = MainMenuWindow.Instance;
        Game.Tap("SettingBtn");
        SettingWindow setting = Game.Window<SettingWindow>();
        Assert.True(setting.isChild);
        Assert.Same(setting, Assert.Single(menu.childList));
        Assert.Same(menu, uiRoot.root.getCurrentMainWindow());
        int closed = 0;
        menu.AddOnCloseFunc(() => closed++);

        // Showing another main window must close the menu together with its child SettingWindow
        // and run the menu's close callback exactly once.
        GameWindow game = GameWindow.Show();
        Game.Seconds(1);
        Assert.Null(Game.Window<SettingWindow>());
        Assert.Null(Game.Window<MainMenuWindow>());
        Assert.Equal(1, closed);
        Assert.Same(game, uiRoot.root.getCurrentMainWindow());

        // After this only LoadingWindow and the new MainMenuWindow stay on the stack, in that
        // order; the GameWindow is gone.
        MainMenuWindow again = MainMenuWindow.Show(true);
        Game.Frames(2);
        Assert.Null(Game.Window<GameWindow>());
        // The stack is a private field, read through reflection to check its exact contents.
        FieldInfo windows = typeof(uiRoot).GetField("windows", BindingFlags.NonPublic | BindingFlags.Instance);
        var stack = (List<UIWindow>)windows.GetValue(uiRoot.root);
        Assert.Equal(new[] { typeof(LoadingWindow), typeof(MainMenuWindow) }, stack.Select(w => w.GetType()));
        Assert.Same(again, uiRoot.root.getCurrentMainWindow());
        // Still 1: the callback belonged to the first menu and is not run again when the new menu
        // replaces the GameWindow.
        Assert.Equal(1, closed);
    }

    [Fact]
    public void StaticWindowsLeaveTheBackKeyToTheWindowsBelow()
    {
        Game.ToMenu();
        AddPlainPrefab();
        // A static window does not become a child of the menu and does not become the current main
        // window.
        Plain plain = uiRoot.root.showStaticWindow<Plain>("Plain");
        Assert.True(plain.isStatic);
        Assert.Empty(MainMenuWindow.Instance.childList);
        Assert.Same(MainMenuWindow.Instance, uiRoot.root.getCurrentMainWindow());
        Game.Tap("SettingBtn");
        plain.Close();
        // With the static window closed, the first Escape closes the SettingWindow child and does
        // not request a quit.
        Game.Key(KeyCode.Escape);
        Assert.Null(Game.Window<SettingWindow>());
        Assert.False(Engine.QuitRequested);
        // Only once no child is left does Escape reach the menu and request a quit.
        Game.Key(KeyCode.Escape);
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void BackOrCloseClosesAChildAndTakesAMainWindowBackToThePreviousOne()
    {
        Game.ToMenu();
        AddPlainPrefab();
        Game.Tap("ShopBtn");
        // On a child window BackOrClose just closes it.
        Game.Window<ShopWindow>().BackOrClose();
        Game.Seconds(1);
        Assert.Null(Game.Window<ShopWindow>());

        Plain.Show();
        // On a main window BackOrClose goes back to the main window shown before it, here the
        // Plain.
        GameWindow.Show().BackOrClose();
        Game.Seconds(1);
        Assert.Null(Game.Window<GameWindow>());
        Assert.IsType<Plain>(uiRoot.root.getCurrentMainWindow());
        Assert.NotNull(Game.Window<Plain>());
    }

    // Each part: animation type, settings (name, enter value, close value), what is read, the enter's start, the present
    // state (the enter's end) and the close's end.
    static readonly (int type, object[] set, Func<UISprite, Vector3> read, Vector3 start, Vector3 end, Vector3 closed)[] Parts =
    {
        (1, new object[] { "alpha", 0.25f, 0.5f }, s => V(s.alpha), V(0.25f), V(1), V(0.5f)),
        (2, new object[] { "scale", 0.5f, 2f }, s => s.transform.localScale, V(0.5f, 0.5f, 0.5f), V(1, 1, 1), V(2, 2, 2)),
        (3, new object[] { "dx", 30f, 60f, "dy", -40f, -80f }, s => s.transform.localPosition, V(40, -20), V(10, 20), V(70, -60)),
        (4, new object[] { "width", 20, 50 }, s => V(s.width), V(20), V(100), V(50)),
        (4, new object[] { "isHeight", true, true, "height", 30, 60 }, s => V(s.height), V(30), V(100), V(60)),
        (5, new object[0], s => V(s.fillAmount), V(0), V(1), V(0)),
        (6, new object[] { "rotZ", true, true, "rotAngle", 90f, 45f }, s => V(AngleZ(s.gameObject)), V(90), V(0), V(45)),
        (1001, new object[0], s => V(s.width, s.height), V(0), V(100, 100), V(0)),
        (321, new object[] { "alpha", 0.25f, 0.5f, "scale", 0.5f, 2f, "dx", 30f, 60f },
            s => V(s.alpha, s.transform.localScale.x, s.transform.localPosition.x), V(0.25f, 0.5f, 40), V(1, 1, 10), V(0.5f, 2, 70)),
    };

    /// <summary>
    /// Missing components default to 0, so one-, two- and three-value reads can all be compared as
    /// a Vector3.
    /// </summary>
    static Vector3 V(float x, float y = 0, float z = 0)
    {
        return new Vector3(x, y, z);
    }

    /// <summary>
    /// Gives _enterAnim and _closeAnim the same value, converted to each field's enum type. Then it
    /// reads set in triples of name, enter value and close value: "dx", 30f, 60f writes e_dx = 30
    /// and c_dx = 60. A name with no such field makes GetField return null and the call throw.
    /// </summary>
    static void Configure(Component anim, int type, object[] set)
    {
        Type t = anim.GetType();
        foreach (string side in new[] { "_enterAnim", "_closeAnim" })
        {
            FieldInfo field = t.GetField(side);
            field.SetValue(anim, Enum.ToObject(field.FieldType, type));
        }
        for (int i = 0; i < set.Length; i += 3)
        {
            t.GetField("e_" + set[i]).SetValue(anim, set[i + 1]);
            t.GetField("c_" + set[i]).SetValue(anim, set[i + 2]);
        }
    }

    /// <summary>
    /// Every row of Parts is put on both EnterCloseAnim and EnterCloseAnim2, and each pair is
    /// played in turn while the other must not move.
    /// </summary>
    [Fact]
    public void EnterAndCloseAnimationsGoFromTheirSettingToThePresentStateAndBack()
    {
        Plain window = NewWindow();
        var parts = new List<(bool second, int row, UISprite sprite)>();
        foreach (bool second in new[] { false, true })
        {
            for (int row = 0; row < Parts.Length; row++)
            {
                UISprite sprite = Sprite("Part" + row, window.gameObject);
                // This position is the present state that dx and dy offset from: row (30, -40)
                // starts the enter at (40, -20) and ends the close at (70, -60).
                sprite.transform.localPosition = new Vector3(10, 20, 0);
                Configure(sprite.gameObject.AddComponent(second ? typeof(EnterCloseAnim2) : typeof(EnterCloseAnim)),
                    Parts[row].type, Parts[row].set);
                parts.Add((second, row, sprite));
            }
        }

        foreach (bool second in new[] { false, true })
        {
            // Snapshot taken before playing; parts of the other animation kind are checked against
            // it, so they must stay unchanged.
            Vector3[] others = parts.Select(p => Parts[p.row].read(p.sprite)).ToArray();
            void Check(string stage, Func<int, Vector3> expected)
            {
                for (int i = 0; i < parts.Count; i++)
                {
                    Vector3 value = Parts[parts[i].row].read(parts[i].sprite);
                    Vector3 d = (parts[i].second == second ? expected(parts[i].row) : others[i]) - value;
                    // Squared distance under 0.0001, so every component must be within 0.01 of the
                    // expected value.
                    Assert.True(d.x * d.x + d.y * d.y + d.z * d.z < 0.0001f, stage + " " + parts[i] + ": " + value);
                }
            }
            int done = 0;
            // done counts the callback, which must fire exactly once by the end of the enter.
            window.Play(second, true, () => done++);
            Check("enter start", row => Parts[row].start);
            Game.Frames(10);
            Assert.Equal(1, done);
            Check("enter end", row => Parts[row].end);
            // The close is played with no callback and checked after eight frames.
            window.Play(second, false);
            Game.Frames(8);
            Check("close end", row => Parts[row].closed);
        }
    }

    [Fact]
    public void AppMainRunsUpdateDelayedGuiAndEndOfFrameCalls()
    {
        Game.Launch();
        int a = 0, b = 0;
        // a runs for two frames, then b replaces it for one frame, and after removal neither runs:
        // (2, 1).
        int id = AppMain.AddUpdateFunc(() => a++);
        Game.Frames(2);
        AppMain.ChangeUpdateFunc(id, () => b++);
        Game.Frames(1);
        AppMain.RemoveUpdateFunc(id);
        Game.Frames(2);
        Assert.Equal((2, 1), (a, b));
        int gone = 0, changed = 0;
        bool added = false;
        // An entry removed right after being added never runs.
        AppMain.RemoveUpdateFunc(AppMain.AddUpdateFunc(() => gone++));
        AppMain.AddUpdateFunc(() =>
        {
            if (!added)
            {
                added = true;
                // Added from inside an update with a null function and given one later. changed
                // ends at 2 over three frames, so the new entry does not run in the frame that
                // added it.
                AppMain.ChangeUpdateFunc(AppMain.AddUpdateFunc(null), () => changed++);
            }
        });
        Game.Frames(3);
        Assert.Equal((0, 2), (gone, changed));

        int once = 0, twice = 0;
        var always = new List<double>();
        Stopwatch clock = Stopwatch.StartNew();
        // Delays follow the wall clock, so the loop below sleeps between frames instead of
        // counting frames.
        AppMain.AddInvokeFunc(0.05f, () => once++);
        AppMain.AddInvokeFuncRepeat(0.05f, () => twice++, 2);
        int forever = AppMain.AddInvokeFuncRepeat(0.05f, () => always.Add(clock.Elapsed.TotalSeconds));
        int cancelled = 0, swapped = 0;
        AppMain.RemoveInvokeFunc(AppMain.AddInvokeFunc(0.05f, () => cancelled++));
        int swap = AppMain.AddInvokeFunc(0.05f, () => swapped--);
        // The timer is reset and its callback swapped before it fires, so swapped ends at +1 and
        // never goes to -1.
        AppMain.ResetInvokeFuncTime(swap);
        AppMain.ChangeInvokeFunc(swap, () => swapped++);
        // Runs until the endless repeat has fired four times, giving up after 5 seconds.
        while (always.Count < 4 && clock.Elapsed.TotalSeconds < 5)
        {
            Thread.Sleep(5);
            Game.Frames(1);
        }
        AppMain.RemoveInvokeFunc(forever);
        Game.Frames(1);
        int stopped = always.Count;
        // 150 ms is three repeat periods; always must not grow, showing the removed repeat stays
        // stopped.
        Thread.Sleep(150);
        Game.Frames(2);
        Assert.Equal((1, 2, stopped, 0, 1), (once, twice, always.Count, cancelled, swapped));
        Assert.True(stopped >= 4);
        // Each gap between consecutive repeat fires must exceed 0.02 s, so one frame cannot fire
        // the repeat several times.
        Assert.All(always.Skip(1).Zip(always, (t, before) => t - before), gap => Assert.True(gap > 0.02, "gap " + gap));

        // Each GUI and end-of-frame callback runs in the next frame and is then dropped: the
        // second frame leaves both counts at 2.
        int gui = 0, end = 0;
        AppMain.AddOnGUICallback(() => gui++);
        AppMain.AddOnGUICallback(() => gui++);
        AppMain.AddOnWaitForEndOfFrameCallback(() => end++);
        AppMain.AddOnWaitForEndOfFrameCallback(() => end++);
        Game.Frames(1);
        Assert.Equal((2, 2), (gui, end));
        Game.Frames(1);
        Assert.Equal((2, 2), (gui, end));
    }

    /// <summary>
    /// The delay is read on a Stopwatch while frames run about 10 ms apart; if nothing fires within
    /// 2 seconds, fired stays 0 and InRange fails.
    /// </summary>
    [Fact]
    public void AppMainDelaysFollowTheWallClock()
    {
        Game.Launch();
        double fired = 0;
        Stopwatch clock = Stopwatch.StartNew();
        AppMain.AddInvokeFunc(0.3f, () => fired = clock.Elapsed.TotalSeconds);
        while (fired == 0 && clock.Elapsed.TotalSeconds < 2)
        {
            Thread.Sleep(10);
            Game.Frames(1);
        }
        Assert.InRange(fired, 0.3, 0.6);
    }

    [Fact]
    public void TweensTakeTheirValueHalfWayThenToTheTarget()
    {
        Game.Reset();
        UISprite alpha = Sprite("Alpha");
        UIPanel panel = new GameObject("Panel").AddComponent<UIPanel>();
        UISprite colour = Sprite("Colour");
        UISprite rgba = Sprite("Rgba");
        UISprite fill = Sprite("Fill");
        UISlider slider = new GameObject("Slider").AddComponent<UISlider>();
        UISprite tall = Sprite("Tall");
        GameObject turn = new GameObject("Turn");
        turn.transform.localRotation = Quaternion.Euler(0, 0, 350);
        // NaN until the TweenUpdate callback first runs.
        float update = float.NaN;

        TweenA.Add(alpha.gameObject, 0.4f, 0);
        TweenA.Add(panel.gameObject, 0.4f, 0);
        TweenC.Add(colour.gameObject, 0.4f, Color.black);
        TweenCA.Add(rgba.gameObject, 0.4f, new Color(0, 0, 0, 0));
        TweenFillAmount.Add(fill.gameObject, 0.4f, 0);
        TweenFillSlider.Add(slider.gameObject, 0.4f, 0);
        TweenH.Add(tall.gameObject, 0.4f, 300);
        TweenRZ.Add(turn, 0.4f, 10);
        Counter counter = TweenIntValue.Add<Counter>(new GameObject("Count"), 0.4f, 100);
        TweenUpdate.Add(new GameObject("Update"), 0.4f, 10).From(-10).UpdateCallback = v => update = v;

        // Each value is rounded to 2 decimals so that exact array equality holds. Colours are
        // summed: white r+g+b is 3, and rgba with alpha is 4.
        Func<float[]> read = () => new[] { alpha.alpha, panel.alpha, colour.color.r + colour.color.g + colour.color.b,
            colour.color.a, rgba.color.r + rgba.color.g + rgba.color.b + rgba.color.a, fill.fillAmount, slider.value,
            tall.height, AngleZ(turn), update }.Select(v => (float)Math.Round(v, 2)).ToArray();

        Game.Frames(6);
        // Half-way values: alpha 1 to 0 gives 0.5, r+g+b 3 to 0 gives 1.5 with alpha kept at 1,
        // rgba 4 to 0 gives 2, height 100 to 300 gives 200. The rotation runs from -10 to 10 and
        // reads 0, so it passes through 0 and not the long way round. The update tween runs from
        // -10 to 10 and reads 0.
        Assert.Equal(new[] { 0.5f, 0.5f, 1.5f, 1, 2, 0.5f, 0.5f, 200, 0, 0 }, read());
        // The integer tween may round either way at half of 100.
        Assert.InRange(counter.value, 49, 50);
        Game.Frames(7);
        Assert.Equal(new[] { 0f, 0, 0, 1, 0, 0, 0, 300, 10, 10 }, read());
        Assert.Equal(100, counter.value);
    }

    [Fact]
    public void EffectFunctionsLoopAndButtonsShrinkWhilePressed()
    {
        Game.ToMenu();
        GameObject badge = new GameObject("Badge");
        badge.AddComponent<BadgeEffectFunction>();
        UISprite blink = Sprite("Blink");
        blink.gameObject.AddComponent<BlinkEffectFunction>();
        GameObject arrow = new GameObject("Arrow");
        arrow.transform.localPosition = new Vector3(0, 50, 0);
        arrow.AddComponent<DownArrowEffectFunction>();
        var scales = new List<float>();
        var alphas = new List<float>();
        var heights = new List<float>();
        // Eighty frames are sampled so each looping effect has time to reach both ends of its loop
        // several times.
        for (int i = 0; i < 80; i++)
        {
            Game.Frames(1);
            scales.Add(badge.transform.localScale.x);
            alphas.Add(blink.alpha);
            heights.Add(arrow.transform.localPosition.y);
        }
        // The badge scale must go back and forth between 1.1 and 1 at least three times each, the
        // blink alpha between 0.3 and 1, and the arrow between heights 60 and 50.
        Assert.True(Reached(scales, 1.1f) >= 3 && Reached(scales, 1f) >= 3);
        Assert.True(Reached(alphas, 0.3f) >= 2 && Reached(alphas, 1f) >= 2);
        Assert.True(Reached(heights, 60f) >= 2 && Reached(heights, 50f) >= 2);

        GameObject button = UICamera.Find("ShopBtn");
        // While the button is held it shrinks to 0.95 and keeps a white colour; on release it
        // returns to scale 1.
        button.SendMessage("OnPress", true, SendMessageOptions.RequireReceiver);
        Game.Frames(3);
        Assert.Equal(0.95f, button.transform.localScale.x);
        Assert.Equal(Color.white, button.GetComponent<UISprite>().color);
        button.SendMessage("OnPress", false, SendMessageOptions.RequireReceiver);
        Game.Frames(3);
        Assert.Equal(1f, button.transform.localScale.x);
    }

    [Fact]
    public void UiToolsPositionHelpersSetAndMoveTheLocalPosition()
    {
        Game.Reset();
        GameObject go = new GameObject("Go");
        Transform t = go.transform;
        t.localPosition = new Vector3(1, 2, 3);

        uiTools.setLocalPositionX(go, 10);
        uiTools.setLocalPositionY(t, 20);
        Assert.Equal(new Vector3(10, 20, 3), t.localPosition);
        // The change helpers add to the current position: (10, 20) plus (1, -1), then x+1, then
        // y+2, gives (12, 21), and z stays 3.
        uiTools.changeLocalPositionXY(go, 1, -1);
        uiTools.changeLocalPositionX(t, 1);
        uiTools.changeLocalPositionY(go, 2);
        Assert.Equal(new Vector3(12, 21, 3), t.localPosition);
        uiTools.setLocalPositionXY(t, 5, 6);
        Assert.Equal(new Vector3(5, 6, 3), t.localPosition);
        uiTools.setLocalRotationZ(go, 45);
        Assert.Equal(45f, AngleZ(go), 3);
    }

    [Fact]
    public void UiToolsClickAndPressHandlersOnButtonsAndPlainWidgets()
    {
        Game.Reset();
        UISprite button = Sprite("Button");
        button.gameObject.AddComponent<UIButton>();
        UISprite plain = Sprite("Plain");
        plain.width = 80;
        plain.height = 40;
        int clicks = 0, plainClicks = 0;
        var presses = new List<bool>();

        uiTools.setOnClick(button.gameObject, () => clicks++);
        // Both handlers on the button run: one tap gives 1 + 10 = 11.
        uiTools.setOnClick(button.GetComponent<UIButton>(), () => clicks += 10);
        uiTools.setOnClick(plain.gameObject, () => plainClicks++);
        uiTools.setOnPress(plain.gameObject, p => presses.Add(p));
        // A tap on the plain widget reports a press then a release, so presses reads true, false.
        UICamera.Tap(button.gameObject);
        UICamera.Tap(plain.gameObject);
        Assert.Equal((11, 1), (clicks, plainClicks));
        Assert.Equal(new[] { true, false }, presses);
        // A button gets its handlers without a UIEventListener; the plain widget instead gets a
        // BoxCollider2D sized to its 80 x 40.
        Assert.Null(button.GetComponent<UIEventListener>());
        Assert.Equal(new Vector2(80, 40), plain.GetComponent<BoxCollider2D>().size);

        // After clearing, taps change neither count.
        uiTools.clearOnClick(button.gameObject);
        uiTools.clearOnClick(plain.gameObject);
        UICamera.Tap(button.gameObject);
        UICamera.Tap(plain.gameObject);
        Assert.Equal((11, 1), (clicks, plainClicks));
    }

    [Fact]
    public void SoundsFollowTheSwitchAndGoBackToThePoolWhenDone()
    {
        Game.ToMenu();
        SoundMgr sound = SoundMgr.Instance;
        SoundEffectPool pool = sound.GetSoundEffectPool();
        // The pool holds four unused effects before anything plays.
        Assert.Equal(4, pool.unusedObjects.Count);
        UserData.SetSoundState(false);
        sound.PlayRewardSound();
        sound.PlayFishOutSound();
        sound.PlayButtonSound();
        Game.Frames(1);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<SoundEffect>());
        Assert.Equal(4, pool.unusedObjects.Count);

        UserData.SetSoundState(true);
        // Five rewards are one more than the pool's four, yet all five must play and the pool ends
        // empty.
        for (int i = 0; i < 5; i++)
        {
            sound.PlayRewardSound();
        }
        Game.Frames(1);
        SoundEffect[] playing = UnityEngine.Object.FindObjectsOfType<SoundEffect>();
        Assert.Equal(5, playing.Length);
        Assert.All(playing.Select(e => e.GetComponent<AudioSource>()), a => Assert.True(a.isPlaying && a.clip == sound.rewardClip));
        Assert.Empty(pool.unusedObjects);

        // After 0.6 s every effect has finished, and all five, including the extra one, are back
        // in the pool.
        Game.Seconds(0.6f);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<SoundEffect>());
        Assert.Equal(5, pool.unusedObjects.Count);
    }
}
