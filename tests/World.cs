using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using GameJamEngine;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty world and reads what a player would see and hear from the log.
/// </summary>
public abstract class World : IDisposable
{
    protected readonly List<string> log = new List<string>();

    protected World()
    {
        SingletonManager.ReleaseAll();
        UnityHost.Reset();
        Application.logMessageReceived += OnLog;
    }

    void OnLog(string message, string stackTrace, LogType type) => log.Add(message);

    public void Dispose() => Application.logMessageReceived -= OnLog;

    /// <summary>A component on a new object; inactive, so its fields can be wired before Awake.</summary>
    protected static T Make<T>(string name, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>Runs frames in real time until done, for work that finishes off the frame thread.</summary>
    protected static void RunUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done() && watch.Elapsed.TotalSeconds < 10)
        {
            UnityHost.RunFrame(0.02f);
            Thread.Sleep(1);
        }
        Assert.True(done());
    }

    protected static cfg.Tables Tables(string global = "[]", string npc = "[]", string dialog = "[]") =>
        new cfg.Tables(file => JSON.Parse(file == "table_tbglobalstatic" ? global : file == "table_tbnpc" ? npc : dialog));

    /// <summary>The screen mask as the first scene holds it, with audio set up.</summary>
    protected static RCanvasController Mask()
    {
        Singleton<AudioManager>.Instance.Setup();
        RCanvasController mask = Make<RCanvasController>("RCanvas", false);
        mask.gameObject.AddComponent<Animator>();
        mask.bg = mask.gameObject.AddComponent<Image>();
        mask.maskSound = new AudioClip { name = "Mask" };
        mask.noMaskSound = new AudioClip { name = "NoMask" };
        mask.gameObject.SetActive(true);
        return mask;
    }
}
