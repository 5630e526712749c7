// The helper libraries (ControllerTable, NativeUtil, UIReuseContent, UILabelEllipsis, PageGuide), their objects
// built the way a window or scroll view builds them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// Builds the helper components by hand, the way a window or scroll view would, and checks the
/// objects and text they produce. Objects are mostly created inactive, filled in and only then
/// activated, so each component starts with its fields already set. Most tests begin with
/// Game.Reset for a fresh engine and use Game.Frames to advance it, which also fails on any
/// recorded engine exception. The Shown and Dots helpers turn a layout into strings, so the asserts
/// read as positions, ids and focus marks.
/// </summary>
public class LibraryTests
{
    /// <summary>
    /// Creates the named object as a child of parent, so name lookups through the hierarchy can
    /// reach it.
    /// </summary>
    internal static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void ControllerTableFindsKeysAndMergesNamedSubTables()
    {
        Game.Reset();
        GameObject root = new GameObject("Window");
        // The root stays inactive until both tables are filled. The sub-table already answers its
        // own Name-prefixed key while inactive.
        root.SetActive(false);
        GameObject title = Child(root, "Title");
        GameObject icon = Child(title, "Icon");
        GameObject page = Child(root, "Page");
        GameObject ok = Child(page, "Ok");
        ControllerTable table = root.AddComponent<ControllerTable>();
        table.KeyList.AddRange(new[] { "title", "empty" });
        table.ValueList.AddRange(new GameObject[] { title, null });
        ControllerTable sub = page.AddComponent<ControllerTable>();
        sub.Name = "Page";
        sub.KeyList.Add("ok");
        sub.ValueList.Add(ok);
        Assert.Same(ok, sub.GetValue("Page:ok"));
        root.SetActive(true);

        // Once active, the root resolves its own keys and, through the sub-table's Name prefix,
        // Page:ok. A bare ok is not found at the root, the key with a null value is dropped, and
        // an object without a table is searched by child name.
        Assert.Same(title, ControllerTable.GetObject(root, "title"));
        Assert.Same(ok, ControllerTable.GetObject(root, "Page:ok"));
        Assert.Null(table.GetValue("ok"));
        Assert.False(table.KeyValueMap.ContainsKey("empty"));
        Assert.Same(icon, ControllerTable.GetObject(title, "Icon"));
    }

    [Fact]
    public void NativeUtilHashesAndEncodesRoundTrip()
    {
        // Checks the string overload and the byte-array overload against fixed expected results.
        Assert.Equal("kAFQmDzST7DWlj99KOF/cg==", NativeUtil.GetMD5("abc"));
        Assert.Equal("NOlr94SgZBfYQAyexRC4uw==", NativeUtil.GetMD5(Encoding.UTF8.GetBytes("钓鱼")));

        string plain = "{\"money\":1200,\"name\":\"钓鱼\"}";
        // The encoded form must differ from the plain JSON and hide its field names, yet decode
        // back to it exactly, non-ASCII name included.
        string encoded = NativeUtil.encodeString(plain);
        Assert.NotEqual(plain, encoded);
        Assert.DoesNotContain("money", encoded);
        Assert.Equal(plain, NativeUtil.decodeString(encoded));
    }

    // The active items along the list (x for a horizontal list, y for a vertical one): "position:id".
    static string[] Shown(GameObject content)
    {
        // Ordering by x minus y sorts left to right and top to bottom alike; because the other
        // axis is zero, x plus y gives the position along the list.
        return content.GetComponentsInChildren<UILabel>()
            .OrderBy(l => l.transform.localPosition.x - l.transform.localPosition.y)
            .Select(l => l.transform.localPosition.x + l.transform.localPosition.y + ":" + l.text).ToArray();
    }

    static UIReuseContent ReuseList(UIScrollView.Movement movement, Vector4 clip, bool cull)
    {
        GameObject prefab = new GameObject("Item");
        prefab.SetActive(false);
        prefab.AddComponent<UILabel>();
        GameObject list = new GameObject("List");
        list.SetActive(false);
        list.AddComponent<UIPanel>().baseClipRegion = clip;
        list.AddComponent<UIScrollView>().movement = movement;
        UIReuseContent reuse = Child(list, "Content").AddComponent<UIReuseContent>();
        reuse.itemPrefab = prefab;
        reuse.cachedItemCount = 4;
        reuse.cullContent = cull;
        reuse.onInitializeItem = (go, id, view, data) => go.GetComponent<UILabel>().text = id.ToString();
        list.SetActive(true);
        // Four cached items serve ten ids, 100 to 109, and each item's label shows its id.
        reuse.SetData(Enumerable.Range(100, 10).ToList());
        return reuse;
    }

    [Fact]
    public void ReuseContentReusesCachedItemsAsTheListScrolls()
    {
        Game.Reset();
        UIReuseContent reuse = ReuseList(UIScrollView.Movement.Vertical, new Vector4(0, 0, 100, 300), false);
        UIScrollView scroll = reuse.ScrollView;
        GameObject content = reuse.gameObject;
        // Items sit 100 apart. Scrolling 200 starts the shown run at 101, and 600 in total reaches
        // the last four, while the content never holds more than the four cached children.
        Assert.Equal(new[] { "0:100", "-100:101", "-200:102", "-300:103" }, Shown(content));

        scroll.MoveRelative(new Vector3(0, 200, 0));
        Assert.Equal(new[] { "-100:101", "-200:102", "-300:103", "-400:104" }, Shown(content));
        scroll.MoveRelative(new Vector3(0, 400, 0));
        Assert.Equal(new[] { "-600:106", "-700:107", "-800:108", "-900:109" }, Shown(content));
        Assert.Equal(4, content.transform.childCount);

        // Removing 107 closes the gap: 108 and 109 move up to -700 and -800, and the shown run
        // pulls back to end at the new last item.
        reuse.RemoveId(107);
        Assert.Equal(new[] { "-500:105", "-600:106", "-700:108", "-800:109" }, Shown(content));
        scroll.MoveRelative(new Vector3(0, -500, 0));
        Assert.Equal(new[] { "0:100", "-100:101", "-200:102", "-300:103" }, Shown(content));

        scroll.MoveRelative(new Vector3(0, 200, 0));
        reuse.ShowItemByIndex(5);
        // After ShowItemByIndex(5), the panel's top edge is at -450 in content space, 50 above
        // item 5's position.
        Assert.Equal(-450f, content.transform.InverseTransformPoint(scroll.panel.worldCorners[1]).y);  // item 5 at the top
        reuse.ShowItemByIndex(8);
        // Six removals leave three ids, which slide up to 0, -100 and -200. Item views are named
        // item_ followed by their id.
        reuse.RemoveIdList(new List<int> { 101, 102, 103, 104, 105, 106 });
        Assert.Equal(new[] { "0:100", "-100:108", "-200:109" }, Shown(content));
        Assert.Equal("item_109", reuse.GetItemView(109).name);

        Game.Reset();
        reuse = ReuseList(UIScrollView.Movement.Horizontal, new Vector4(0, 0, 300, 100), true);
        // With culling on, scrolling the horizontal list 350 left shows ids 103 to 106 at 300 to
        // 600.
        reuse.ScrollView.MoveRelative(new Vector3(-350, 0, 0));
        Assert.Equal(new[] { "300:103", "400:104", "500:105", "600:106" }, Shown(reuse.gameObject));
    }

    [Fact]
    public void LabelEllipsisCutsTextThatDoesNotFit()
    {
        Game.Reset();
        GameObject go = new GameObject("Name");
        go.SetActive(false);
        UILabel label = go.AddComponent<UILabel>();
        // Here a 96 × 32 label holds two lines of six characters, so long text becomes six
        // characters, then four plus an ellipsis. Text that fits is left alone, and each change is
        // rechecked on the next frame.
        label.width = 96;
        label.height = 32;
        label.text = "abcdefghijklmnopqrstuvwxyz";
        go.AddComponent<UILabelEllipsis>();
        go.SetActive(true);
        Game.Frames(1);
        Assert.Equal("abcdef\nghij...", label.text);

        label.text = "abc";
        Game.Frames(1);
        Assert.Equal("abc", label.text);
        label.text = "0123456789abcdef";
        Game.Frames(1);
        Assert.Equal("012345\n6789...", label.text);
    }

    static void SetField(object target, string field, object value)
    {
        // Sets a private instance field by name; a wrong name makes GetField return null, so
        // SetValue throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // The dots left to right: a focused dot shows only its focus sprite, the others only their unfocus sprite.
    static string Dots(Transform dots)
    {
        // Marks are * for focused and o for unfocused, and ? when both sprites or neither are
        // active.
        return string.Concat(dots.GetComponentsInChildren<PageGuidePoint>()
            .OrderBy(p => p.transform.localPosition.x)
            .Select(p => p.transform.Find("Focus").gameObject.activeSelf == p.transform.Find("Unfocus").gameObject.activeSelf
                ? '?' : p.transform.Find("Focus").gameObject.activeSelf ? '*' : 'o'));
    }

    [Fact]
    public void PageGuideShowsADotAPageAndStepsWithItsButtons()
    {
        Game.Reset();
        GameObject window = new GameObject("Window");
        window.SetActive(false);
        GameObject root = Child(window, "Pages");
        // A 200-wide clip over three items 200 apart gives one page per item.
        root.AddComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, 200, 200);
        UIScrollView scroll = root.AddComponent<UIScrollView>();
        GameObject grid = Child(root, "Grid");
        UIScrollViewTool tool = grid.AddComponent<UIScrollViewTool>();
        tool.centerOnChild = grid.AddComponent<UICenterOnChild>();
        List<GameObject> items = new List<GameObject>();
        for (int i = 0; i < 3; i++)
        {
            GameObject item = Child(grid, "Item" + i);
            item.transform.localPosition = new Vector3(200 * i, 0, 0);
            item.AddComponent<UIWidget>();
            item.AddComponent<ScrollViewItem>();
            items.Add(item);
        }

        GameObject guideGo = Child(window, "Guide");
        PageGuide guide = guideGo.AddComponent<PageGuide>();
        tool.pageGuide = guide;
        GameObject dot = Child(guideGo, "Dot");
        // The dot prefab is inactive with only its focus sprite on; the guide makes one dot per
        // page under spPa.
        dot.SetActive(false);
        PageGuidePoint point = dot.AddComponent<PageGuidePoint>();
        UISprite focus = Child(dot, "Focus").AddComponent<UISprite>();
        focus.width = 20;
        SetField(point, "focusPageSprite", focus);
        GameObject unfocus = Child(dot, "Unfocus");
        unfocus.SetActive(false);
        SetField(point, "unFocusPageSprite", unfocus.AddComponent<UISprite>());
        guide.guidePointPrefab = point;
        guide.spPa = Child(guideGo, "Dots").transform;
        guide.btnPre = Child(guideGo, "PreBtn");
        guide.btnPre.AddComponent<UIButton>();
        guide.btnNext = Child(guideGo, "NextBtn");
        guide.btnNext.AddComponent<UIButton>();
        window.SetActive(true);
        Game.Frames(1);

        // The three dots are laid out 40 apart around 0. The first page is focused, so only the
        // next button shows.
        Assert.Equal(new[] { -40f, 0f, 40f }, guide.spPa.GetComponentsInChildren<PageGuidePoint>()
            .Select(p => p.transform.localPosition.x).OrderBy(x => x));
        Assert.Equal("*oo", Dots(guide.spPa));
        Assert.False(guide.btnPre.activeSelf);
        Assert.True(guide.btnNext.activeSelf);

        // Next centres item 1 by moving the panel 200 left and moves the focus with it; both
        // buttons show between the ends, and next hides on the last page.
        UICamera.Tap(guide.btnNext);
        Assert.Same(items[1], tool.centerOnChild.centeredObject);
        Assert.Equal(-200, root.transform.localPosition.x, 3);
        Assert.Equal("o*o", Dots(guide.spPa));
        Assert.True(guide.btnPre.activeSelf);
        Assert.True(guide.btnNext.activeSelf);

        UICamera.Tap(guide.btnNext);
        Assert.Equal("oo*", Dots(guide.spPa));
        Assert.False(guide.btnNext.activeSelf);
        UICamera.Tap(guide.btnPre);
        Assert.Same(items[1], tool.centerOnChild.centeredObject);
        Assert.True(guide.btnNext.activeSelf);
        // One more frame, so any exception from the last tap's settling fails the test.
        Game.Frames(1);
    }
}
