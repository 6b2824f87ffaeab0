/*
 * Delivers named events to registered callbacks, with one agent class for each argument count:
 * none, one typed argument, or two. Each agent is created lazily as a single instance per closed
 * type, and it registers itself with GameEventCenter the first time Instance is read. Listeners
 * are stored per string key in a nested EventDelegate. That holder keeps a multicast delegate plus
 * a cached copy of its invocation list, rebuilt only when a flag set by Add or Remove marks it
 * stale. Invoke walks the cached copy, and an event raised on a key with no listeners is silently
 * dropped.
 */
using System;
using System.Collections.Generic;

namespace GameJamEngine
{
    /// <summary>
    /// What GameEventCenter keeps: one agent per argument types, each with its own listeners by key.
    /// </summary>
    public interface IEventAgent
    {
    }

    /// <summary>
    /// Agents for events with no argument and with one, the same as the two-argument agent below.
    /// </summary>
    public class EventAgent : IEventAgent
    {
        /// <summary>
        /// Backing field for the lazily created instance; it stays null until Instance is first
        /// read.
        /// </summary>
        private static EventAgent instance;
        public static EventAgent Instance
        {
            get
            {
                // The first read creates the agent and hands it to GameEventCenter in the same
                // step, so the center receives this agent exactly once, at the moment it comes
                // into use.
                if (instance == null)
                {
                    instance = new EventAgent();
                    Singleton<GameEventCenter>.Instance.AddGameEventAgent(instance);
                }
                return instance;
            }

        }

        /// <summary>
        /// Maps each event key to its listener holder; a key gets an entry the first time
        /// AddListener is called with it.
        /// </summary>
        Dictionary<string, EventDelegate> eventDic = new Dictionary<string, EventDelegate>();

        /// <summary>
        /// Private, so the only way to get an agent is through Instance, which also performs the
        /// registration with GameEventCenter.
        /// </summary>
        EventAgent()
        {

        }

        #region Invoke
        /// <summary>
        /// A key that was never added is ignored rather than raising an error, so firing an event
        /// with nobody listening is harmless.
        /// </summary>
        public void Invoke(string key)
        {
            EventDelegate eventDelegate;
            if (eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Invoke();
            }
        }
        #endregion

        #region Listener
        /// <summary>
        /// Creates the holder for a new key on demand; repeated calls with the same handler and key
        /// still leave only one registration (see EventDelegate.Add).
        /// </summary>
        public void AddListener(string key, Action action)
        {
            EventDelegate eventDelegate;
            if (!eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate = new EventDelegate();
                eventDic.Add(key, eventDelegate);
            }
            eventDelegate.Add(action);
        }

        /// <summary>
        /// Removing a handler never deletes the key's entry, even when it was the last handler; the
        /// empty holder stays and Invoke on it returns at once.
        /// </summary>
        public void RemoveListener(string key, Action action)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                eventDelegate.Remove(action);
            }
        }
        /// <summary>
        /// Drops the whole entry, with every handler under the key, but only when the key still has
        /// at least one handler; a key whose handlers were all removed one by one keeps its empty
        /// entry.
        /// </summary>
        public void RemoveListener(string key)
        {
            if (CheckHaveListener(key))
            {
                eventDic.Remove(key);
            }
        }
        /// <summary>
        /// Walks every key and removes each handler whose delegate target is the given object, so
        /// all of one object's instance-method handlers go at once. Static-method handlers have a
        /// null target, so passing null would match those instead.
        /// </summary>
        void RemoveListener(object pListener)
        {
            var dicEr = eventDic.GetEnumerator();
            while (dicEr.MoveNext())
            {
                var kv = dicEr.Current;
                kv.Value.Remove(pListener);
            }
        }
        /// <summary>
        /// Reads the refreshed invocation array, so the result reflects every Add and Remove made
        /// so far; an unknown key or a key whose handlers were all removed gives false.
        /// </summary>
        public bool CheckHaveListener(string key)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                Delegate[] invokeArr = eventDelegate.GetInvokArr();
                if (invokeArr != null && invokeArr.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Holds one key's handlers and caches the invocation list, so the array is not rebuilt on
        /// every Invoke.
        /// </summary>
        class EventDelegate
        {
            Action action;
            /// <summary>
            /// Set by every Add and Remove; CheckUpdate clears it once it has rebuilt delegateArr.
            /// </summary>
            bool needUpdate;
            /// <summary>
            /// Cached invocation list of action, or null when no handlers remain. It is replaced by
            /// a new array and never changed in place, which Invoke relies on.
            /// </summary>
            Delegate[] delegateArr;

            /// <summary>
            /// Removing before adding keeps a handler from being registered twice, and it moves an
            /// existing handler to the end. Example: with handlers A then B, adding A again leaves
            /// the order B, A, and A runs once per Invoke.
            /// </summary>
            public void Add(Action pAction)
            {
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action pAction)
            {
                action -= pAction;
                needUpdate = true;
            }
            /// <summary>
            /// The loop runs over the array fetched here; Remove(Action) changes only action and
            /// the flag, not delegateArr, so the loop is not disturbed. The cast cannot fail
            /// because every entry comes from an Action's invocation list.
            /// </summary>
            public void Remove(object pListener)
            {
                CheckUpdate();
                if (delegateArr == null)
                {
                    return;
                }
                for (int i = 0; i < delegateArr.Length; i++)
                {
                    Delegate del = delegateArr[i];
                    if (del.Target == pListener)
                    {
                        Remove(del as Action);
                    }
                }
            }

            /// <summary>
            /// Returning when action is null skips the rebuild once every handler is gone, so a
            /// stale non-null delegateArr is never walked.
            /// </summary>
            public void Invoke()
            {
                if (action == null)
                {
                    return;
                }

                CheckUpdate();

                if (delegateArr == null)
                {
                    return;
                }

                // Because of this local copy, a handler that adds or removes listeners during the
                // call does not change the current round: a removed handler still runs this time,
                // and a new one first runs on the next Invoke. An exception from any handler stops
                // the loop and skips the handlers after it.
                Delegate[] invokeArr = delegateArr;
                for (int i = 0; i < invokeArr.Length; i++)
                {
                    (invokeArr[i] as Action)();
                }
            }
            public Delegate[] GetInvokArr()
            {
                CheckUpdate();
                return delegateArr;
            }
            /// <summary>
            /// Rebuilds at most once per batch of changes. For example, three Adds followed by one
            /// Invoke cause a single GetInvocationList call.
            /// </summary>
            void CheckUpdate()
            {
                if (needUpdate)
                {
                    needUpdate = false;
                    if (action != null)
                    {
                        delegateArr = action.GetInvocationList();
                    }
                    else
                    {
                        delegateArr = null;
                    }
                }
            }
        }
    }

    public class EventAgent<T> : IEventAgent
    {
        /// <summary>
        /// Each closed type, such as EventAgent&lt;int&gt; and EventAgent&lt;string&gt;, has its
        /// own static field, so each argument type gets its own agent and its own set of keys.
        /// </summary>
        private static EventAgent<T> instance;
        public static EventAgent<T> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventAgent<T>();
                    Singleton<GameEventCenter>.Instance.AddGameEventAgent(instance);
                }
                return instance;
            }

        }

        Dictionary<string, EventDelegate> eventDic = new Dictionary<string, EventDelegate>();

        EventAgent()
        {

        }

        #region Invoke
        /// <summary>
        /// The argument is passed unchanged to every handler under the key; an unknown key is
        /// ignored.
        /// </summary>
        public void Invoke(string key, T param)
        {
            EventDelegate eventDelegate;
            if (eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Invoke(param);
            }
        }
        #endregion

        #region Listener
        /// <summary>
        /// Works like the no-argument AddListener; handlers under a key here live apart from the
        /// same key on agents of other argument types.
        /// </summary>
        public void AddListener(string key, Action<T> action)
        {
            EventDelegate eventDelegate;
            if (!eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate = new EventDelegate();
                eventDic.Add(key, eventDelegate);
            }
            eventDelegate.Add(action);
        }

        public void RemoveListener(string key, Action<T> action)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                eventDelegate.Remove(action);
            }
        }
        public void RemoveListener(string key)
        {
            if (CheckHaveListener(key))
            {
                eventDic.Remove(key);
            }
        }
        /// <summary>
        /// Removes the given object's handlers from every key of this closed type only; agents for
        /// other type arguments are unaffected.
        /// </summary>
        void RemoveListener(object pListener)
        {
            var dicEr = eventDic.GetEnumerator();
            while (dicEr.MoveNext())
            {
                var kv = dicEr.Current;
                kv.Value.Remove(pListener);
            }
        }
        public bool CheckHaveListener(string key)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                Delegate[] invokeArr = eventDelegate.GetInvokArr();
                if (invokeArr != null && invokeArr.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        class EventDelegate
        {
            Action<T> action;
            bool needUpdate;
            Delegate[] delegateArr;

            public void Add(Action<T> pAction)
            {
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action<T> pAction)
            {
                action -= pAction;
                needUpdate = true;
            }
            /// <summary>
            /// As in the no-argument holder, this iterates the array fetched here while
            /// Remove(Action&lt;T&gt;) changes only action, so every matching entry is visited.
            /// </summary>
            public void Remove(object pListener)
            {
                CheckUpdate();
                if (delegateArr == null)
                {
                    return;
                }
                for (int i = 0; i < delegateArr.Length; i++)
                {
                    Delegate del = delegateArr[i];
                    if (del.Target == pListener)
                    {
                        Remove(del as Action<T>);
                    }
                }
            }

            /// <summary>
            /// The same param value goes to each handler in turn, so a reference-type argument
            /// changed by one handler is seen changed by the next.
            /// </summary>
            public void Invoke(T param)
            {
                if (action == null)
                {
                    return;
                }

                CheckUpdate();

                if (delegateArr == null)
                {
                    return;
                }

                // A snapshot, as in the no-argument holder: changes made by handlers during this
                // loop take effect on the next Invoke.
                Delegate[] invokeArr = delegateArr;
                for (int i = 0; i < invokeArr.Length; i++)
                {
                    (invokeArr[i] as Action<T>)(param);
                }
            }
            public Delegate[] GetInvokArr()
            {
                CheckUpdate();
                return delegateArr;
            }
            /// <summary>
            /// Rebuilds the cached array only after Add or Remove has marked it stale.
            /// </summary>
            void CheckUpdate()
            {
                if (needUpdate)
                {
                    needUpdate = false;
                    if (action != null)
                    {
                        delegateArr = action.GetInvocationList();
                    }
                    else
                    {
                        delegateArr = null;
                    }
                }
            }
        }
    }

    // 基于委托的事件通信系统
    public class EventAgent<T1, T2> : IEventAgent
    {
        /// <summary>
        /// One instance per pair of type arguments; EventAgent&lt;int, string&gt; and
        /// EventAgent&lt;string, int&gt; are separate agents with separate keys.
        /// </summary>
        private static EventAgent<T1, T2> instance;
        public static EventAgent<T1, T2> Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new EventAgent<T1, T2>();
                    Singleton<GameEventCenter>.Instance.AddGameEventAgent(instance);
                }
                return instance;
            }

        }

        Dictionary<string, EventDelegate> eventDic = new Dictionary<string, EventDelegate>();

        EventAgent()
        {

        }

        #region Invoke
        /// <summary>
        /// Both arguments go in the same order to every handler under the key; an unknown key is
        /// ignored.
        /// </summary>
        public void Invoke(string key, T1 param1, T2 param2)
        {
            EventDelegate eventDelegate;
            if (eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Invoke(param1, param2);
            }
        }
        #endregion

        #region Listener
        /// <summary>
        /// Uses the same remove-then-add rule as the other agents, so a handler is registered at
        /// most once per key.
        /// </summary>
        public void AddListener(string key, Action<T1, T2> action)
        {
            EventDelegate eventDelegate;
            if (!eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate = new EventDelegate();
                eventDic.Add(key, eventDelegate);
            }
            eventDelegate.Add(action);
        }

        public void RemoveListener(string key, Action<T1, T2> action)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                eventDelegate.Remove(action);
            }
        }
        /// <summary>
        /// Clears the key only while it still has handlers, in the same way as the other agents.
        /// </summary>
        public void RemoveListener(string key)
        {
            if (CheckHaveListener(key))
            {
                eventDic.Remove(key);
            }
        }
        void RemoveListener(object pListener)
        {
            var dicEr = eventDic.GetEnumerator();
            while (dicEr.MoveNext())
            {
                var kv = dicEr.Current;
                kv.Value.Remove(pListener);
            }
        }
        public bool CheckHaveListener(string key)
        {
            if (eventDic.TryGetValue(key, out EventDelegate eventDelegate))
            {
                Delegate[] invokeArr = eventDelegate.GetInvokArr();
                if (invokeArr != null && invokeArr.Length > 0)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion


        // 多播委托
        class EventDelegate
        {
            /// <summary>
            /// The live multicast delegate; delegateArr mirrors it only after CheckUpdate has run.
            /// </summary>
            Action<T1, T2> action;
            bool needUpdate;
            Delegate[] delegateArr;

            public void Add(Action<T1, T2> pAction)
            {
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action<T1, T2> pAction)
            {
                action -= pAction;
                needUpdate = true;
            }
            /// <summary>
            /// Removes every entry whose target is the given object, iterating the snapshot so that
            /// changes to action during the loop are safe.
            /// </summary>
            public void Remove(object pListener)
            {
                CheckUpdate();
                if (delegateArr == null)
                {
                    return;
                }
                for (int i = 0; i < delegateArr.Length; i++)
                {
                    Delegate del = delegateArr[i];
                    if (del.Target == pListener)
                    {
                        Remove(del as Action<T1, T2>);
                    }
                }
            }


            public void Invoke(T1 param1, T2 param2)
            {
                if (action == null)
                {
                    return;
                }

                CheckUpdate();

                if (delegateArr == null)
                {
                    return;
                }

                // Handlers run in the order of the invocation list, which is the order of their
                // latest Add.
                Delegate[] invokeArr = delegateArr;
                for (int i = 0; i < invokeArr.Length; i++)
                {
                    (invokeArr[i] as Action<T1, T2>)(param1, param2);
                }
            }
            public Delegate[] GetInvokArr()
            {
                CheckUpdate();
                return delegateArr;
            }
            /// <summary>
            /// Uses the same lazy rebuild as the other holders; a null action leaves delegateArr
            /// null, so GetInvokArr callers must check for null.
            /// </summary>
            void CheckUpdate()
            {
                if (needUpdate)
                {
                    needUpdate = false;
                    if (action != null)
                    {
                        delegateArr = action.GetInvocationList();
                    }
                    else
                    {
                        delegateArr = null;
                    }
                }
            }
        }
    }
}
