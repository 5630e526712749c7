using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FrameworkTests
{
    readonly ITestOutputHelper o;
    public FrameworkTests(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void ExpBackAfterCatch()
    {
        Game.ToMenu();
        Game.CatchFish();
        Game.Tap("CollectBtn");
        Game.Key(KeyCode.Escape);
        o.WriteLine("quit after catch: " + Engine.QuitRequested);
    }

    [Fact]
    public void ExpAppMain()
    {
        Game.Launch();
        int a = 0, b = 0;
        int id = AppMain.AddUpdateFunc(() => a++);
        AppMain.RemoveUpdateFunc(id);
        Game.Frames(3);
        o.WriteLine("add+remove ran: " + a);
        int id2 = AppMain.AddUpdateFunc(() => a++);
        AppMain.ChangeUpdateFunc(id2, () => b++);
        Game.Frames(3);
        o.WriteLine("add+change a " + a + " b " + b);
        int c = 0;
        int id3 = -1;
        id3 = AppMain.AddUpdateFunc(() => { c++; AppMain.ChangeUpdateFunc(id3, () => c += 10); });
        Game.Frames(3);
        o.WriteLine("self change c " + c + " exc " + Engine.Exceptions.Count);
        for (int i = 0; i < 5; i++)
        {
            double t0 = Constance.GetCurrentTime();
            Stopwatch sw = Stopwatch.StartNew();
            Thread.Sleep(100);
            o.WriteLine("clock " + (Constance.GetCurrentTime() - t0) + " real " + sw.Elapsed.TotalSeconds);
        }
    }
}
