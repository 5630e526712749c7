// Test harness: starts the game as the console host does (scenes registered, "Begin" loaded), steps the engine
// stand-in's player loop and delivers taps through NGUI's UICamera path; each launch on its own save folder.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// <summary>
    /// 30 frames per second. Seconds rounds up, so 0.5 s is 15 frames.
    /// </summary>
    public const float Frame = 1f / 30;

    public static string NewSaveFolder()
    {
        // A fresh folder per launch keeps saved data from passing between tests.
        string dir = Path.Combine(Path.GetTempPath(), "fishing-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    /// <summary>An empty engine on the save folder (a new one when null), for setting saved data or building parts.</summary>
    public static string Reset(string dir = null)
    {
        dir = dir ?? NewSaveFolder();
        Engine.Reset(dir);
        // These switches are static and would carry over from the previous test.
        AdsMgr.showGift = false;
        AdsMgr.showFreeCoinBtn = false;
        return dir;
    }

    /// <summary>Launches the game up to its loading window; hei stands for the Android side's remote switch.</summary>
    public static string Launch(string dir = null, int hei = -1)
    {
        dir = Reset(dir);
        if (hei >= 0)
        {
            // hei 1 shows the gift, hei 0 the free-coin button, and a negative value leaves both
            // off.
            AdsMgr.showGift = hei == 1;
            AdsMgr.showFreeCoinBtn = hei == 0;
        }
        SceneManager.AddScene("Begin", MainScene.BuildBegin);
        SceneManager.AddScene("main", MainScene.Build);
        SceneManager.LoadScene("Begin");
        Frames(5);
        return dir;
    }

    /// <summary>Launches with the week's bonus already taken and taps start: the main menu, nothing over it.</summary>
    public static string ToMenu(int money = 0, int hei = -1, string dir = null)
    {
        dir = Reset(dir);
        UserData.SetMoney(money);
        // A bonus count of 7 keeps the daily bonus window from showing.
        UserData.SetBounsCount(7);
        UserData.SetLastLoginTime(0);
        Launch(dir, hei);
        Tap("StartBtn", 1f);
        return dir;
    }

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Engine.Step(Frame);
        }
        // Any exception the engine caught during these frames fails the test.
        Assert.Empty(Engine.Exceptions);
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds / Frame));
    }

    public static bool Shown(string button)
    {
        return UICamera.Find(button) != null;
    }

    public static void Tap(string name, float settle = 0.5f)
    {
        GameObject go = UICamera.Find(name);
        Assert.True(go != null, "no button " + name);
        UICamera.Tap(go);
        Seconds(settle);
    }

    public static void Key(KeyCode key)
    {
        Input.SimulateKeyDown(key);
        // 15 frames (0.5 s) let the window that handles the key finish closing.
        Frames(15);
    }

    public static T Window<T>() where T : UIWindow
    {
        return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault();
    }

    /// <summary>Casts with the fish lined up under the hook and waits for the result; returns the price of the catch.</summary>
    public static int CatchFish()
    {
        Tap("ThrowBtn", 0.1f);
        int sum = 0;
        int strength = UserData.GetStrengthLevel();
        foreach (Fish fish in GamePlay.Instance.fishMgr.GetComponentsInChildren<Fish>())
        {
            // Stopped and set at x 0, under the hook's resting position. Only fish shallower than
            // 400 + 1000 × strength count; strength 3 gives 3400.
            fish.moveSpeed = 0;
            fish.transform.localPosition = new Vector3(0, fish.transform.localPosition.y, -3);
            if (-fish.transform.localPosition.y < 400 + 1000 * strength)
            {
                sum += fish.price;
            }
        }
        // 25 s covers the cast, the haul and the price effects.
        Seconds(25);
        return sum;
    }
}
