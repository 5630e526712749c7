// The game's rules and error paths: prices, fish values, the hook, money, days, the line and hooks.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    /// <summary>
    /// GetPrice(1) is 90, and each step from level L-1 to L adds (L-1)*10. Level 30 is therefore 90
    /// plus 10 times the sum 1..29, which is 90 + 4350 = 4440.
    /// </summary>
    [Fact]
    public void PriceStartsAt90AndEachLevelAddsTenTimesTheLevelBefore()
    {
        Game.Reset();
        GameObject go = new GameObject("MainMenuWindow");
        // The object stays inactive, so the menu's Awake and Start never run here and only
        // GetPrice itself is exercised.
        go.SetActive(false);
        MainMenuWindow menu = go.AddComponent<MainMenuWindow>();
        Assert.Equal(90, menu.GetPrice(1));
        Assert.Equal(100, menu.GetPrice(2));
        for (int level = 2; level <= 30; level++)
        {
            Assert.Equal((level - 1) * 10, menu.GetPrice(level) - menu.GetPrice(level - 1));
        }
        Assert.Equal(90 + 10 * 29 * 30 / 2, menu.GetPrice(30));
    }

    [Fact]
    public void GlobalValuesTypeByDepthPriceAndNamesOutOfRange()
    {
        Game.Reset();
        int types = GlobalValues.fishSpriteNames.Length;
        // Depth goes up in fortieths of seaDepth, and each depth is drawn ten times because the
        // type is random.
        for (float depth = 0; depth <= GlobalValues.seaDepth; depth += GlobalValues.seaDepth / 40)
        {
            for (int i = 0; i < 10; i++)
            {
                int type = GlobalValues.GetRandomTypeByDepth(depth);
                Assert.InRange(type, 0, types - 1);
                // The allowed type grows linearly with depth. With, say, 20 types at half depth
                // the mean is 10, so a draw must lie in 8..12.
                float mean = depth / GlobalValues.seaDepth * types;
                Assert.InRange(type, Math.Floor(mean - 2), mean + 2);
            }
        }
        // A depth past the sea floor still gives the last type.
        Assert.Equal(types - 1, GlobalValues.GetRandomTypeByDepth(GlobalValues.seaDepth * 2));

        // At the default ratio type 0 is worth 20, and the true flag doubles it.
        Assert.Equal(20, GlobalValues.GetFishPriceByType(0, false));
        Assert.Equal(40, GlobalValues.GetFishPriceByType(0, true));
        // The new ratio holds for every later price in this test, which is why it comes after the
        // default-ratio checks.
        UserData.SetMoneyRatio(1.5f);
        Assert.Equal(37, GlobalValues.GetFishPriceByType(1, false));
        Assert.Equal(465, GlobalValues.GetFishPriceByType(types - 1, true));
        // Types outside 0..types-1 price to 0, and the sprite-name lookup returns null for them.
        Assert.Equal(0, GlobalValues.GetFishPriceByType(-1, false));
        Assert.Equal(0, GlobalValues.GetFishPriceByType(types, true));

        Assert.Equal("Fish_7", GlobalValues.GetFishSpriteNameByType(0, false));
        // At least for the last type, the true flag picks the name with a "_Gold" suffix.
        Assert.Equal("Fish_47_Gold", GlobalValues.GetFishSpriteNameByType(types - 1, true));
        Assert.Null(GlobalValues.GetFishSpriteNameByType(-1, false));
        Assert.Null(GlobalValues.GetFishSpriteNameByType(types, true));
    }

    [Fact]
    public void CheckHookCatchesOnlyWithin50OnBothAxes()
    {
        Game.ToMenu();
        FishMgr mgr = GamePlay.Instance.fishMgr;
        // Ordering by height fixes which two fish are moved. Their y is truncated to a whole
        // number and their x set to +100 and -100, 200 apart.
        Fish[] fishes = mgr.GetComponentsInChildren<Fish>().OrderByDescending(f => f.transform.position.y).ToArray();
        Fish first = fishes[0];
        Fish second = fishes[1];
        first.transform.position = new Vector3(100, (int)first.transform.position.y, -3);
        second.transform.position = new Vector3(-100, (int)second.transform.position.y, -3);
        Vector3 p = first.transform.position;
        Vector3 q = second.transform.position;

        // An offset of exactly 50 on either axis misses, so a catch needs both offsets strictly
        // under 50.
        Assert.Null(mgr.CheckHook(p + new Vector3(50, 0, 0)));
        Assert.Null(mgr.CheckHook(p + new Vector3(0, -50, 0)));
        Assert.Null(mgr.CheckHook(q + new Vector3(-60, 10, 0)));
        Assert.Same(first, mgr.CheckHook(p + new Vector3(49, -49, 0)));
        // Once caught, the first fish no longer answers CheckHook, even at its own centre.
        Assert.Null(mgr.CheckHook(p));
        Assert.Same(second, mgr.CheckHook(q + new Vector3(-49, 49, 0)));
        // A hooked fish's sprite is turned to 90 degrees about z, compared to three decimal
        // places.
        Assert.Equal(90, second.fishSprite.transform.localEulerAngles.z, 3);
    }

    static int Shown(MoneyBehaviour money)
    {
        // Drops the leading sign and the thousands separators, so "$1,777" becomes 1777.
        return int.Parse(money.moneyLabel.text.Substring(1).Replace(",", ""));
    }

    [Fact]
    public void MoneyCountsUpAndDownToTheExactValue()
    {
        Game.Reset();
        GameObject go = new GameObject("Money");
        go.SetActive(false);
        MoneyBehaviour money = go.AddComponent<MoneyBehaviour>();
        money.moneyLabel = LibraryTests.Child(go, "Label").AddComponent<UILabel>();
        go.SetActive(true);

        // The true flag writes the label at once, with separators.
        money.ChangeTo(1000, true);
        Assert.Equal("$1,000", money.moneyLabel.text);
        // With false the label counts. After one frame it lies strictly between the old and new
        // values, and within a second it lands exactly.
        money.ChangeTo(1777, false);
        Game.Frames(1);
        Assert.InRange(Shown(money), 1001, 1776);
        Game.Seconds(1);
        Assert.Equal(1777, Shown(money));
        money.ChangeTo(5, false);
        Game.Frames(3);
        Assert.InRange(Shown(money), 6, 1776);
        Game.Seconds(1);
        Assert.Equal(5, Shown(money));

        // An immediate ChangeTo issued while a count is running wins, and the count toward 900
        // does not resume.
        money.ChangeTo(900, false);
        Game.Frames(2);
        money.ChangeTo(42, true);
        Game.Seconds(1);
        Assert.Equal("$42", money.moneyLabel.text);
    }

    [Fact]
    public void IsSameTodayComparesTheCalendarDay()
    {
        // Builds local-time binary values in the form IsSameToday takes.
        Func<int, int, int, int, int, int, long> at = (y, mo, d, h, mi, s) =>
            new DateTime(y, mo, d, h, mi, s, DateTimeKind.Local).ToBinary();
        Assert.True(UserData.IsSameToday(at(2024, 1, 15, 0, 0, 0), at(2024, 1, 15, 23, 59, 59)));
        // Adjacent seconds across midnight, a month end or a year end all differ. So do the same
        // day in another month or year, so year, month and day must all match.
        Assert.False(UserData.IsSameToday(at(2024, 1, 15, 23, 59, 59), at(2024, 1, 16, 0, 0, 0)));
        Assert.False(UserData.IsSameToday(at(2024, 1, 15, 12, 0, 0), at(2024, 1, 14, 12, 0, 0)));
        Assert.False(UserData.IsSameToday(at(2024, 1, 15, 12, 0, 0), at(2024, 2, 15, 12, 0, 0)));
        Assert.False(UserData.IsSameToday(at(2023, 12, 31, 23, 59, 59), at(2024, 1, 1, 0, 0, 0)));
        Assert.False(UserData.IsSameToday(at(2023, 1, 15, 12, 0, 0), at(2024, 1, 15, 12, 0, 0)));
    }

    [Fact]
    public void LineStatesColoursAndHook()
    {
        Game.Reset();
        GameObject go = new GameObject("Line");
        go.SetActive(false);
        // The line sits at y 100, which shifts every expected hook position below.
        go.transform.position = new Vector3(0, 100, 0);
        Line line = go.AddComponent<Line>();
        line.lineRenderer = go.AddComponent<LineRenderer>();
        line.hook = new GameObject("Hook");
        go.SetActive(true);
        Func<Color> color = () => line.lineRenderer.material.GetColor("_Color");

        // Types 1 and 2 are fixed colours, and type 0 resets to black.
        line.SetLineType(1);
        Assert.Equal(new Color(0xF4 / 255f, 0x2D / 255f, 0x83 / 255f), color());
        line.SetLineType(2);
        Color purple = new Color(0x9D / 255f, 0x13 / 255f, 0xDA / 255f);
        Assert.Equal(purple, color());
        line.SetLineType(0);
        Assert.Equal(Color.black, color());

        line.ChangeToDrag();
        Assert.Equal(LineState.Drag, line.GetLineState());
        // At length 2000 the renderer points are at -1000 and -2000. The hook's y is the line's
        // 100 minus 2000.
        line.SetLength(2000);
        Assert.Equal(new Vector3(0, -1000, 0), line.lineRenderer.GetPosition(0));
        Assert.Equal(new Vector3(0, -2000, 0), line.lineRenderer.GetPosition(1));
        Assert.Equal(new Vector3(0, -1900, 0), line.hook.transform.position);
        line.SetLength(500);
        // At length 500 point 0 is at 0, not at half the length, so the halfway rule does not hold
        // at every length.
        Assert.Equal(0, line.lineRenderer.GetPosition(0).y);
        // The hook jumps to x 120, and point 0 follows over time, reaching 110..120 within two
        // seconds.
        line.DragToX(120);
        Assert.Equal(new Vector3(120, -400, 0), line.hook.transform.position);
        Game.Seconds(2);
        Assert.InRange(line.lineRenderer.GetPosition(0).x, 110, 120);
        Assert.Equal(Color.black, color());

        // Taking back pulls both the hook and the line's end toward x 0, so after a second both
        // are strictly inside 1..119.
        line.ChangeToTackBack();
        Assert.Equal(LineState.TakeBack, line.GetLineState());
        Game.Seconds(1);
        Assert.InRange(line.hook.transform.position.x, 1, 119);
        Assert.InRange(line.lineRenderer.GetPosition(1).x, 1, 119);

        // Type 3 changes colour from frame to frame. Setting type 0 brings it back to black within
        // 40 frames.
        line.SetLineType(3);
        Game.Frames(10);
        Color before = color();
        Assert.NotEqual(Color.black, before);
        Game.Frames(10);
        Assert.NotEqual(before, color());
        line.SetLineType(0);
        Game.Frames(40);
        Assert.Equal(Color.black, color());

        // Wait deactivates both the line and the hook, and ChangeToDrag reactivates the hook.
        line.ChangeToWait();
        Assert.Equal(LineState.Wait, line.GetLineState());
        Assert.False(go.activeSelf);
        Assert.False(line.hook.activeSelf);
        line.ChangeToDrag();
        Assert.True(line.hook.activeSelf);
        // After reactivation, SetLength(500) puts point 0 at the origin and the hook at x 0, so
        // the earlier drag to 120 no longer applies.
        Game.Frames(2);
        line.SetLength(500);
        Assert.Equal(Vector3.zero, line.lineRenderer.GetPosition(0));
        Assert.Equal(0, line.hook.transform.position.x);
    }
}
