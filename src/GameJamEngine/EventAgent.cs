using System;
using System.Collections.Generic;

namespace GameJamEngine
{
    // 基于委托的事件通信系统
    public class EventAgent<T1, T2> : IEventAgent
    {
        /// <summary>
        /// One hub per pair of type arguments, created on first access and handed to
        /// GameEventCenter exactly once.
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
        public void RemoveListener(string key)
        {
            // The key is dropped only when it still has handlers; a key whose handlers were all
            // removed singly keeps its empty entry.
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
            if (eventDic.TryGetValue(key, out EventDelegate award))
            {
                // Null or empty means every handler under this key has been removed.
                Delegate[] invokeArr = award.GetInvokArr();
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
            Action<T1, T2> action;
            bool needUpdate;
            Delegate[] delegateArr;

            public void Add(Action<T1, T2> pAction)
            {
                // Removing before adding keeps one copy per handler: adding the same delegate
                // twice still leaves a single entry, and it moves to the end of the call order.
                action -= pAction;
                action += pAction;
                needUpdate = true;
            }

            public void Remove(Action<T1, T2> pAction)
            {
                action -= pAction;
                needUpdate = true;
            }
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
                    // Matches by reference to the delegate's target object; static handlers have a
                    // null target and only match a null listener.
                    if (del.Target == pListener)
                    {
                        // Removes from the multicast delegate, not from the array being looped, so
                        // the loop stays valid while entries are dropped.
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

                // Iterates a cached snapshot of the invocation list, so handlers added or removed
                // during this call take effect only from the next call, after CheckUpdate rebuilds
                // the array.
                for (int i = 0; i < delegateArr.Length; i++)
                {
                    (delegateArr[i] as Action<T1, T2>)(param1, param2);
                }
            }
            public Delegate[] GetInvokArr()
            {
                CheckUpdate();
                return delegateArr;
            }
            /// <summary>
            /// Rebuilds the cached array only after Add or Remove set the flag, so repeated Invoke
            /// calls reuse one array instead of allocating a new invocation list each time.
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
