// The Unity stand-in's own host side, not Unity's: it runs frames as Unity's player loop would,
// presses keys, and resets the world between tests.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class UnityHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static int frameCount;
        static readonly FrameContext context = new FrameContext();

        /// <summary>
        /// One frame: scene loads, posted continuations, Start, Update, coroutines, LateUpdate, then
        /// the objects destroyed during the frame.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            // Unity keeps its synchronization context installed on the main thread for the whole
            // run; here FrameContext is current only inside RunFrame, so an await begun outside a
            // frame does not resume through it.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                frameCount++;
                Time.deltaTime = deltaTime;
                Time.time += deltaTime;
                Input.down.Clear();
                Input.down.UnionWith(Input.pressed);
                Input.pressed.Clear();
                SceneManager.LoadPending();
                context.RunPosted();
                ForEachLive(c => c.isEnabled && !c.started, c => { c.started = true; c.Call("Start"); });
                ForEachLive(c => c.isEnabled && c.started, c => c.Call("Update"));
                ForEachLive(c => c.coroutines.Count > 0, c =>
                {
                    foreach (Coroutine coroutine in c.coroutines.ToArray())
                    {
                        if (coroutine.frame < frameCount && Time.time >= coroutine.resumeAt && c.coroutines.Contains(coroutine)) coroutine.Step();
                    }
                });
                ForEachLive(c => c.isEnabled && c.started, c => c.Call("LateUpdate"));
                while (destroyQueue.Count > 0)
                {
                    Object target = destroyQueue[0];
                    destroyQueue.RemoveAt(0);
                    DestroyNow(target);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Runs frames of the given length for the given number of seconds.</summary>
        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-3); frames > 0; frames--) RunFrame(deltaTime);
        }

        /// <summary>The key reads as down in the next frame only.</summary>
        public static void Press(KeyCode key) => Input.pressed.Add(key);

        /// <summary>Destroys every object and clears time, input, prefs, volume and pending loads.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            destroyQueue.Clear();
            SceneManager.Reset();
            context.Clear();
            Input.pressed.Clear();
            Input.down.Clear();
            PlayerPrefs.ints.Clear();
            AudioListener.volume = 1;
            Time.time = Time.deltaTime = 0;
            frameCount = 0;
        }

        static void ForEachLive(Func<Component, bool> due, Action<Component> act)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (!c.destroyed && c.awoken && go.activeInHierarchy && due(c)) act(c);
                }
            }
        }

        internal static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyNow(c);
                go.transform.parent?.children.Remove(go.transform);
                go.transform.destroyed = go.destroyed = true;
                objects.Remove(go);
            }
            else if (target is Component c)
            {
                if (c.gameObject.activeInHierarchy) c.Sleep();
                if (c.awoken) c.Call("OnDestroy");
                c.destroyed = true;
                c.coroutines.Clear();
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>Runs continuations posted from any thread on the frame thread, in the next frame.</summary>
        sealed class FrameContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

            internal void RunPosted()
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var item); n--) item.callback(item.state);
            }

            internal void Clear() => posted.Clear();
        }
    }
}
