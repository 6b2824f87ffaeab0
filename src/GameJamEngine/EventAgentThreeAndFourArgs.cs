/*
 * Routes string-keyed events carrying three or four typed arguments to their registered handlers.
 * Each type-argument combination gets one lazily created agent that registers itself with
 * GameEventCenter on first use. An agent maps each key to an EventDelegate, which keeps the live
 * multicast delegate plus a cached invocation array. That array is rebuilt only after Add or
 * Remove mark it stale. Handlers are called from the cached array, so subscriptions changed during
 * a dispatch take effect on the next Invoke.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameJamEngine
{
    public class EventAgent<T1,T2,T3> : IEventAgent
    {
        static EventAgent<T1,T2,T3> instance;
        /// <summary>
        /// Created on first access only; with the constructor private this is the sole source of
        /// agents, so registration with GameEventCenter happens once per type-argument combination.
        /// </summary>
        public static EventAgent<T1,T2,T3> Instance{
            get{
                if(instance == null){
                    instance = new EventAgent<T1,T2,T3>();
                    Singleton<GameEventCenter>.Instance.AddGameEventAgent(instance);
                }
                return instance;
            }
        }
        
        private class EventDelegate
        {
            private Action<T1,T2,T3> action;
            /// <summary>
            /// Set by every Add or Remove so CheckUpdate knows delegateArr is stale; starting false
            /// with a null array means a fresh entry reports no handlers.
            /// </summary>
            private bool needUpdate; 
            private Delegate[] delegateArr;

            public void Add(Action<T1,T2,T3> pAction)
            {
                // Removing first keeps each handler at most once: adding A twice leaves one A, and
                // a single RemoveListener then drops it entirely.
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action<T1,T2,T3> pAction)
            {
                action -= pAction;
                needUpdate = true;
            }

            /// <summary>
            /// Drops every handler whose Target is pListener, meaning all instance methods bound to
            /// that object; a null pListener matches static methods, whose Target is null.
            /// </summary>
            public void Remove(object pListener)
            {
                CheckUpdate();
                if (this.delegateArr == null)
                {
                    return;
                }

                // Loops over the array cached before the loop; each inner Remove only marks it
                // stale, so the array is not replaced mid-loop.
                for (int i = 0; i < this.delegateArr.Length; i++)
                {
                    Delegate item = this.delegateArr[i];
                    if (item.Target == pListener)
                    {
                        this.Remove(item as Action<T1,T2,T3>);
                    }
                }
            }

            public void Invoke(T1 param1,T2 param2,T3 param3)
            {
                if (this.action == null)
                {
                    return;
                }
                // The null check above skips all work when nothing is subscribed; CheckUpdate then
                // refreshes the snapshot if handlers changed since the last call.
                this.CheckUpdate();
                if (this.delegateArr == null)
                {
                    return;
                }

                // The local copy keeps this dispatch on one snapshot even if a handler triggers a
                // rebuild; with handlers A and B where A removes B, B still runs this time and is
                // gone next time.
                Delegate[] invokeArr = this.delegateArr;
                for (int i = 0; i < invokeArr.Length; i++)
                {
                    (invokeArr[i] as Action<T1,T2,T3>)(param1,param2,param3);
                }
            }

            public Delegate[] GetInvokArr() 
            {
                CheckUpdate();
                return delegateArr;
            }

            /// <summary>
            /// Rebuilds delegateArr only when marked stale; GetInvocationList returns handlers in
            /// subscription order, and since Add removes before adding, re-adding an existing
            /// handler moves it to the end.
            /// </summary>
            private void CheckUpdate()
            {
                if (needUpdate)
                {
                    needUpdate = false;
                    if (this.action != null)
                    {
                        this.delegateArr = this.action.GetInvocationList();
                    }
                    else
                    {
                        this.delegateArr = null;
                    }
                }
            }
        }

        /// <summary>
        /// One entry per key; entries are created by AddListener and stay after their last handler
        /// is removed.
        /// </summary>
        private Dictionary<string, EventDelegate> eventDic = new Dictionary<string, EventDelegate>();

        private EventAgent() { }

        /// <summary>
        /// An unknown key is ignored, so sending with no subscribers does nothing.
        /// </summary>
        public void Invoke(string key,T1 param1,T2 param2,T3 param3)
        {
            EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Invoke(param1,param2,param3);
            }
        }
        public void AddListener(string key, Action<T1,T2,T3> action)
        {
            EventDelegate eventDelegate;
            if (!this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate = new EventDelegate();
                this.eventDic.Add(key, eventDelegate);
            }

            eventDelegate.Add(action);
        }

        public void RemoveListener(string key,Action<T1,T2,T3> action)
        {
            EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Remove(action);
            }
        }

        public void RemoveListener(string key)
        {
            // Deletes the entry only when it still has a handler; an entry already emptied by
            // RemoveListener(key, action) is left in place.
            if (CheckHaveListener(key))
            {
                this.eventDic.Remove(key);
            }
        }


        /// <summary>
        /// Sweeps every key, removing all handlers bound to pListener; the entries themselves are
        /// kept even if emptied.
        /// </summary>
        private void RemoveListener(object pListener)
        {   
            Dictionary<string, EventDelegate>.Enumerator enumerator = this.eventDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.Remove(pListener);
            }
        }

        public bool CheckHaveListener(string key)
        {
             EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                Delegate[] delegateArr = eventDelegate.GetInvokArr();
                // True only when the key exists and its refreshed snapshot holds at least one
                // handler; an emptied entry counts as no listener.
                if(delegateArr != null && delegateArr.Length > 0){
                    return true;
                }
            }
            return false;
        }
    }


    /// <summary>
    /// Four-argument counterpart of the class above with the same dedupe, snapshot and removal
    /// rules; only the Action arity differs.
    /// </summary>
    public class EventAgent<T1,T2,T3,T4> : IEventAgent 
    {
        static EventAgent<T1,T2,T3,T4> instance;
        public static EventAgent<T1,T2,T3,T4> Instance{
            get{
                if(instance == null){
                    instance = new EventAgent<T1,T2,T3,T4>();
                    Singleton<GameEventCenter>.Instance.AddGameEventAgent(instance);
                }
                return instance;
            }
        }
        
        private class EventDelegate
        {
            private Action<T1,T2,T3,T4> action;
            private bool needUpdate; 
            private Delegate[] delegateArr;

            public void Add(Action<T1,T2,T3,T4> pAction)
            {
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action<T1,T2,T3,T4> pAction)
            {
                action -= pAction;
                needUpdate = true;
            }

            public void Remove(object pListener)
            {
                CheckUpdate();
                if (this.delegateArr == null)
                {
                    return;
                }

                for (int i = 0; i < this.delegateArr.Length; i++)
                {
                    Delegate item = this.delegateArr[i];
                    if (item.Target == pListener)
                    {
                        this.Remove(item as Action<T1,T2,T3,T4>);
                    }
                }
            }

            public void Invoke(T1 param1,T2 param2,T3 param3,T4 param4)
            {
                if (this.action == null)
                {
                    return;
                }
                this.CheckUpdate();
                if (this.delegateArr == null)
                {
                    return;
                }

                // As in the three-argument version, dispatch runs over a local snapshot of the
                // cached array.
                Delegate[] invokeArr = this.delegateArr;
                for (int i = 0; i < invokeArr.Length; i++)
                {
                    (invokeArr[i] as Action<T1,T2,T3,T4>)(param1,param2,param3,param4);
                }
            }

            public Delegate[] GetInvokArr() 
            {
                CheckUpdate();
                return delegateArr;
            }

            private void CheckUpdate()
            {
                if (needUpdate)
                {
                    needUpdate = false;
                    if (this.action != null)
                    {
                        this.delegateArr = this.action.GetInvocationList();
                    }
                    else
                    {
                        this.delegateArr = null;
                    }
                }
            }
        }

        private Dictionary<string, EventDelegate> eventDic = new Dictionary<string, EventDelegate>();

        private EventAgent() { }

        public void Invoke(string key,T1 param1,T2 param2,T3 param3,T4 param4)
        {
            EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Invoke(param1,param2,param3,param4);
            }
        }
        public void AddListener(string key, Action<T1,T2,T3,T4> action)
        {
            EventDelegate eventDelegate;
            if (!this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate = new EventDelegate();
                this.eventDic.Add(key, eventDelegate);
            }

            eventDelegate.Add(action);
        }

        public void RemoveListener(string key,Action<T1,T2,T3,T4> action)
        {
            EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                eventDelegate.Remove(action);
            }
        }

        public void RemoveListener(string key)
        {
            if (CheckHaveListener(key))
            {
                this.eventDic.Remove(key);
            }
        }


        private void RemoveListener(object pListener)
        {   
            Dictionary<string, EventDelegate>.Enumerator enumerator = this.eventDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                enumerator.Current.Value.Remove(pListener);
            }
        }

        public bool CheckHaveListener(string key)
        {
             EventDelegate eventDelegate;
            if (this.eventDic.TryGetValue(key, out eventDelegate))
            {
                Delegate[] delegateArr = eventDelegate.GetInvokArr();
                if(delegateArr != null && delegateArr.Length > 0){
                    return true;
                }
            }
            return false;
        }
    }
}
