// Console host: plays Unity's part for the game and no more: the scene list, the player loop at 30 frames
// a second, taps, drags and keys, and a text print of the screen. Commands, one a line, on standard input:
//   tap NAME | drag DX | key NAME | wait SECONDS | screen
// Options: --data DIR (save folder, default ./savedata), --hei 0|1 (the Android side's remote switch).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// All state is static: the stopwatch and the next frame time are shared by every call to Frames,
/// so pacing carries over from one command to the next.
/// </summary>
public static class Program
{
    /// <summary>
    /// Also turns wait seconds into a frame count: wait 0.5 gives 0.5 × 30 = 15 frames.
    /// </summary>
    const int FramesPerSecond = 30;
    const float FrameTime = 1f / FramesPerSecond;

    static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
    static double nextFrameMs;

    /// <summary>
    /// An unknown argument, or an option without a valid value, prints the usage line and returns 2
    /// before anything is created. Otherwise it returns 0 once input ends or the game quits.
    /// </summary>
    public static int Main(string[] args)
    {
        string dataDir = "savedata";
        string hei = null;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length)
            {
                dataDir = args[++i];
            }
            else if (args[i] == "--hei" && i + 1 < args.Length && (args[i + 1] == "0" || args[i + 1] == "1"))
            {
                hei = args[++i];
            }
            else
            {
                Console.Error.WriteLine("usage: Host [--data DIR] [--hei 0|1]");
                return 2;
            }
        }
        // A relative DIR is resolved against the current directory, and CreateDirectory leaves an
        // existing folder as it is.
        dataDir = Path.GetFullPath(dataDir);
        Directory.CreateDirectory(dataDir);

        Engine.Reset(dataDir);
        // Without --hei the two flags are left as they are. With it they are always opposite, so 1
        // gives showGift true and showFreeCoinBtn false.
        if (hei != null)
        {
            // What AdsMgr.Hei_CallBack sets when the Android side sends the switch.
            AdsMgr.showGift = hei == "1";
            AdsMgr.showFreeCoinBtn = hei == "0";
        }
        SceneManager.AddScene("Begin", MainScene.BuildBegin);
        SceneManager.AddScene("main", MainScene.Build);
        SceneManager.LoadScene("Begin");
        // One second of frames runs before the first command is read.
        Frames(FramesPerSecond);

        string line;
        // QuitRequested is tested before each read, so once the game quits no further line is
        // consumed.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line.Trim());
        }
        // When input runs out first, Application.Quit is called here so the run still ends through
        // the quit call.
        if (!Engine.QuitRequested)
        {
            Application.Quit();
        }
        return 0;
    }

    static void Run(string line)
    {
        if (line.Length == 0)
        {
            return;
        }
        // Splits the line into the command and the rest. The rest is trimmed again because extra
        // spaces after the command can stay at its start. The line is already trimmed and
        // non-empty, so parts[0] always exists.
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        float number;
        KeyCode key;
        switch (parts[0])
        {
            case "tap":
                // One frame is stepped whether or not a button of that name is found.
                GameObject button = UICamera.Find(arg);
                if (button == null)
                {
                    Console.WriteLine("no button " + arg);
                }
                else
                {
                    UICamera.Tap(button);
                }
                Frames(1);
                break;
            case "drag":
                // Input errors return before Frames, so a bad drag, key or wait advances no time;
                // an unknown command also steps no frame.
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                {
                    Console.WriteLine("drag needs a number: " + arg);
                    return;
                }
                // A single Moved touch with a horizontal delta only: drag -40 gives deltaPosition
                // (-40, 0).
                Touch touch = new Touch();
                touch.phase = TouchPhase.Moved;
                touch.deltaPosition = new Vector2(number, 0);
                Input.SimulateTouch(touch);
                Frames(1);
                break;
            case "key":
                // Case is ignored, so key escape matches KeyCode.Escape.
                if (!Enum.TryParse(arg, true, out key))
                {
                    Console.WriteLine("no key " + arg);
                    return;
                }
                Input.SimulateKeyDown(key);
                Frames(1);
                break;
            case "wait":
                if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out number) || number < 0)
                {
                    Console.WriteLine("wait needs seconds: " + arg);
                    return;
                }
                // Rounded to whole frames, with at least one: wait 0 still steps 1 frame, and wait
                // 2 steps 60.
                Frames(Math.Max(1, (int)Math.Round(number * FramesPerSecond)));
                break;
            case "screen":
                PrintScreen();
                Frames(1);
                break;
            default:
                Console.WriteLine("unknown command " + parts[0] + " (tap NAME, drag DX, key NAME, wait SECONDS, screen)");
                break;
        }
    }

    /// <summary>Steps the player loop n frames, paced at 30 a second of wall-clock time (the game's timers read it).</summary>
    static void Frames(int n)
    {
        // Stops early once the game asks to quit, so a long wait does not keep stepping a closed
        // game.
        for (int i = 0; i < n && !Engine.QuitRequested; i++)
        {
            double now = clock.Elapsed.TotalMilliseconds;
            // When behind schedule, the target is reset to now so missed frames are not caught up
            // in a burst. Example: at 100 ms with a target of 120 ms, it sleeps 20 ms and moves
            // the target to about 153.3 ms.
            if (nextFrameMs < now)
            {
                nextFrameMs = now;
            }
            Thread.Sleep((int)(nextFrameMs - now));
            nextFrameMs += 1000.0 / FramesPerSecond;
            Engine.Step(FrameTime);
        }
    }

    /// <summary>
    /// Sort key for PrintScreen: the depth of the nearest UIPanel on the object or its parents, or
    /// 0 when there is none.
    /// </summary>
    static int Depth(GameObject go)
    {
        UIPanel panel = go.GetComponentInParent<UIPanel>();
        return panel == null ? 0 : panel.depth;
    }

    /// <summary>Prints the open windows (bottom first), each with its visible labels and tappable buttons.</summary>
    static void PrintScreen()
    {
        List<UIWindow> windows = new List<UIWindow>(UnityEngine.Object.FindObjectsOfType<UIWindow>());
        // Ascending depth puts the lowest panel first, which gives the bottom-first order that is
        // printed.
        windows.Sort((a, b) => Depth(a.gameObject).CompareTo(Depth(b.gameObject)));
        Console.WriteLine("-- screen");
        foreach (UIWindow w in windows)
        {
            Console.WriteLine("window " + w.wndName);
            PrintWidgets(w.transform);
        }
    }

    static void PrintWidgets(Transform t)
    {
        // An inactive object hides its whole subtree, so the recursion stops here; its parents
        // were already checked on the way down.
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        UILabel label = t.GetComponent<UILabel>();
        // A label is printed only when it is enabled, non-empty and not fully transparent. Line
        // breaks become spaces so each label stays on one line.
        if (label != null && label.enabled && !string.IsNullOrEmpty(label.text) && label.finalAlpha > 0)
        {
            Console.WriteLine("  label " + label.text.Replace("\n", " "));
        }
        UIButton button = t.GetComponent<UIButton>();
        UIEventListener listener = t.GetComponent<UIEventListener>();
        // Either an enabled UIButton or an enabled UIEventListener makes the object count as
        // tappable, and its object name is printed.
        if ((button != null && button.enabled) || (listener != null && listener.enabled))
        {
            Console.WriteLine("  button " + t.name);
        }
        for (int i = 0; i < t.childCount; i++)
        {
            PrintWidgets(t.GetChild(i));
        }
    }
}
