/*
 * Tests the GameJamEngine core: events of each arity through GameEventCenter, what happens when
 * listeners are added or removed during a send, plain and Unity singletons and their release,
 * SingletonManager retention across scene loads, CSTimer cool-downs, AssetManager scene loading
 * and AudioManager volume. Changes to scenes and destruction only show up after
 * UnityHost.RunFrame, so the tests run frames between acting and checking.
 */
using System;
using GameJamEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EngineTests : World
{
    /// <summary>
    /// Counts OnInit calls so the test can tell when Instance has built a new object.
    /// </summary>
    class Counted : Singleton<Counted>
    {
        public static int inits;
        protected override void OnInit() => inits++;
    }

    /// <summary>
    /// A SingletonCommon that the test shows outlives SingletonManager.ReleaseAll.
    /// </summary>
    public class Plain : SingletonCommon<Plain>
    {
    }

    [Fact]
    public void EventsReachTheirListenersForEachArity()
    {
        string heard = "";
        var none = new GameEvent.Event("Arity0");
        var one = new GameEvent.Event<int>("Arity1");
        var two = new GameEvent.Event<int, int>("Arity2");
        var three = new GameEvent.Event<int, int, int>("Arity3");
        var four = new GameEvent.Event<int, int, int, int>("Arity4");
        Action zero = () => heard += "0 ";
        GameEventCenter.AddListener(none, zero);
        GameEventCenter.AddListener(one, a => heard += a + " ");
        GameEventCenter.AddListener(two, (a, b) => heard += a + b + " ");
        GameEventCenter.AddListener(three, (a, b, c) => heard += a + b + c + " ");
        GameEventCenter.AddListener(four, (a, b, c, d) => heard += a + b + c + d + " ");

        GameEventCenter.SendEvent(none);
        GameEventCenter.SendEvent(one, 1);
        GameEventCenter.SendEvent(two, 1, 1);
        GameEventCenter.SendEvent(three, 1, 1, 1);
        GameEventCenter.SendEvent(four, 1, 1, 1, 1);
        // Each listener adds up its arguments, so sending n ones to the arity-n event writes n.
        Assert.Equal("0 1 2 3 4 ", heard);
        Assert.True(GameEventCenter.CheckHaveListen(four));

        GameEventCenter.RemoveListener(none, zero);
        Assert.False(GameEventCenter.CheckHaveListen(none));
        GameEventCenter.SendEvent(none);
        // Once its only listener is removed, sending the arity-0 event leaves heard unchanged.
        Assert.Equal("0 1 2 3 4 ", heard);
    }

    [Fact]
    public void AListenerAddedTwiceRunsOnceAndChangesDuringASendApplyFromTheNext()
    {
        var hit = new GameEvent.Event<string>("Hit");
        int first = 0, second = 0, late = 0;
        Action<string> secondListener = s => second++;
        Action<string> lateListener = s => late++;
        Action<string> firstListener = s =>
        {
            first++;
            GameEventCenter.RemoveListener(hit, secondListener);
            GameEventCenter.AddListener(hit, lateListener);
            // Calling CheckHaveListen mid-send does not apply the pending changes early:
            // secondListener still runs in this send.
            GameEventCenter.CheckHaveListen(hit);
        };
        GameEventCenter.AddListener(hit, firstListener);
        GameEventCenter.AddListener(hit, firstListener);
        GameEventCenter.AddListener(hit, secondListener);

        GameEventCenter.SendEvent(hit, "a");
        // firstListener was added twice but runs once. Within this send, the removed second
        // listener still runs and the newly added late listener does not.
        Assert.Equal((1, 1, 0), (first, second, late));
        GameEventCenter.SendEvent(hit, "b");
        // From the next send on, the changes hold: the second listener stays at 1 and the late one
        // runs.
        Assert.Equal((2, 1, 1), (first, second, late));

        // Removing by name drops every string listener of "Hit", and a name that was never added
        // is simply ignored.
        EventAgent<string>.Instance.RemoveListener("Hit");
        EventAgent<string>.Instance.RemoveListener("NeverAdded");
        Assert.False(GameEventCenter.CheckHaveListen(hit));
        GameEventCenter.SendEvent(hit, "c");
        Assert.Equal((2, 1, 1), (first, second, late));

        var pair = new GameEvent.Event<int, int>("Pair");
        string heard = "";
        Action<int, int> b = (x, y) => heard += "b";
        Action<int, int> a = (x, y) =>
        {
            heard += "a";
            GameEventCenter.RemoveListener(pair, b);
            GameEventCenter.CheckHaveListen(pair);
        };
        GameEventCenter.AddListener(pair, a);
        GameEventCenter.AddListener(pair, b);
        GameEventCenter.SendEvent(pair, 1, 2);
        GameEventCenter.SendEvent(pair, 1, 2);
        // In the first send, b is removed by a but still runs ("ab"); in the second, only a runs,
        // giving "aba".
        Assert.Equal("aba", heard);
    }

    [Fact]
    public void SingletonInitsOnceAndIsNewAfterARelease()
    {
        Counted counted = Counted.Instance;
        int inits = Counted.inits;
        Assert.Same(counted, Counted.Instance);
        Assert.Equal(inits, Counted.inits);

        // Release makes the next Instance a new object and calls OnInit again; ReleaseAll does the
        // same for every Singleton.
        counted.Release();
        Counted next = Counted.Instance;
        Assert.NotSame(counted, next);
        Assert.Equal(inits + 1, Counted.inits);
        SingletonManager.ReleaseAll();
        Assert.NotSame(next, Counted.Instance);

        Plain plain = Plain.Instance;
        SingletonManager.ReleaseAll();
        // ReleaseAll leaves the SingletonCommon instance in place.
        Assert.Same(plain, Plain.Instance);
    }

    [Fact]
    public void UnitySingletonIsAKeptObjectUntilReleased()
    {
        CSTimer timer = UnitySingleton<CSTimer>.Instance;
        // The singleton's GameObject is named after the type, in brackets.
        Assert.Equal("[CSTimer]", timer.gameObject.name);
        SceneManager.LoadSceneAsync("Any");
        UnityHost.RunFrame(0.02f);
        Assert.Same(timer, UnitySingleton<CSTimer>.Instance);

        UnitySingleton<CSTimer>.Release();
        // Release only queues the destruction, so a frame has to run before the object compares
        // equal to null.
        UnityHost.RunFrame(0.02f);
        Assert.True(timer == null);
        Assert.NotSame(timer, UnitySingleton<CSTimer>.Instance);
    }

    [Fact]
    public void RetainKeepsOneObjectForEachName()
    {
        GameObject kept = new GameObject("Kept"), namesake = new GameObject("Kept");
        SingletonManager.Retain(kept);
        SingletonManager.Retain(namesake);
        SceneManager.LoadSceneAsync("Any");
        UnityHost.RunFrame(0.02f);
        Assert.True(kept != null);
        // Of two objects with the same name, only the first one retained survives the Single-mode
        // load.
        Assert.True(namesake == null);

        SingletonManager.Release(kept);
        UnityHost.RunFrame(0.02f);
        Assert.True(kept == null);
    }

    [Fact]
    public void CoolDownCallsBackWhenItsTimeIsUp()
    {
        int ticks = 0;
        bool done = false;
        UnitySingleton<CSTimer>.Instance.SetupCoolDown("Test", 0.1f, left => ticks++, () => done = true);

        UnityHost.Run(0.06f);
        Assert.False(done);
        // Each 0.02 s frame ticks once: three frames give three ticks, and 0.06 s is still short
        // of 0.1 s.
        Assert.Equal(3, ticks);
        UnityHost.Run(0.06f);
        // By 0.12 s the cool-down is over and the done callback has run.
        Assert.True(done);
    }

    [Fact]
    public void LoadSceneAsyncCallsBackOnceTheSceneIsLoaded()
    {
        GameObject old = new GameObject("Old");
        AsyncOperation loaded = null;
        UnitySingleton<AssetManager>.Instance.LoadSceneAsync("Next", LoadSceneMode.Single, operation => loaded = operation);
        // The callback waits for the load, which only happens in the next frame.
        Assert.Null(loaded);

        UnityHost.RunFrame(0.02f);
        Assert.True(loaded.isDone);
        Assert.Contains("Scene Next loaded", log);
        // The load is Single mode, so the unkept root object "Old" is destroyed.
        Assert.True(old == null);
    }

    [Fact]
    public void SoundsPlayThroughTheKeptSourceAtTheMasterVolume()
    {
        AudioManager audio = Singleton<AudioManager>.Instance;
        audio.Setup();
        audio.Volume = 0.5f;
        // A scene load runs first to show the audio source survives it.
        SceneManager.LoadSceneAsync("Any");
        UnityHost.RunFrame(0.02f);

        audio.PlaySound(new AudioClip { name = "Hit" }, 0.5f);
        Assert.Equal(0.5f, AudioListener.volume);
        // Volume sets the master volume, so the clip's 0.5 times the master 0.5 gives 0.25.
        Assert.Contains("Sound Hit at volume 0.25", log);
    }
}
