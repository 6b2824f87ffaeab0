/*
 * Gives static entry points for subscribing to, sending and checking events described by
 * GameEvent.IEvent objects with zero to four type parameters. Each call takes the event's key and
 * forwards it to the agent singleton matching the event's type arguments, so the agent is chosen
 * at compile time from those types. The instance itself only keeps the list of agents that
 * registered on creation.
 */
using UnityEngine;
using System;
using System.Collections.Generic;



namespace GameJamEngine
{
    public class GameEventCenter : Singleton<GameEventCenter>
    {
        /// <summary>
        /// Filled by each agent's Instance getter on first access, once per agent type; the
        /// capacity of 40 only presizes the list.
        /// </summary>
        private List<IEventAgent> eventAgentList = new List<IEventAgent>(40);

        public void AddGameEventAgent(IEventAgent agent)
        {
            eventAgentList.Add(agent);
        }



        /// <summary>
        /// Parameterless events go to the non-generic EventAgent; its listeners are separate from
        /// any typed agent sharing the same key.
        /// </summary>
        public static void AddListener(GameEvent.IEvent ge, Action action)
        {
            EventAgent.Instance.AddListener(ge.key,action);
        }

        public static void SendEvent(GameEvent.IEvent ge)
        {
            EventAgent.Instance.Invoke(ge.key);
        }

        public static void RemoveListener(GameEvent.IEvent ge, Action action)
        {
            EventAgent.Instance.RemoveListener(ge.key,action);
        }

        public static bool CheckHaveListen(GameEvent.IEvent ge)
        {
            return EventAgent.Instance.CheckHaveListener(ge.key);
        }

        /// <summary>
        /// The key alone does not identify a channel: the same key used through IEvent&lt;int&gt;
        /// and IEvent&lt;long&gt; reaches two different agents, so a listener must use the same
        /// type arguments as the sender.
        /// </summary>
        public static void AddListener<T>(GameEvent.IEvent<T> ge, Action<T> action)
        {
            EventAgent<T>.Instance.AddListener(ge.key, action);
        }

        /// <summary>
        /// Reaches only listeners added through an IEvent&lt;T&gt; with the same T; the first call
        /// for a new T creates and registers that agent even if nobody listens.
        /// </summary>
        public static void SendEvent<T>(GameEvent.IEvent<T> ge, T param)
        {
            EventAgent<T>.Instance.Invoke(ge.key, param);
        }

        public static void RemoveListener<T>(GameEvent.IEvent<T> ge, Action<T> action)
        {
            EventAgent<T>.Instance.RemoveListener(ge.key, action);
        }

        public static bool CheckHaveListen<T>(GameEvent.IEvent<T> ge)
        {
            return EventAgent<T>.Instance.CheckHaveListener(ge.key);
        }

        public static void AddListener<T1,T2>(GameEvent.IEvent<T1,T2> ge, Action<T1,T2> action)
        {
            EventAgent<T1,T2>.Instance.AddListener(ge.key, action);
        }

        public static void SendEvent<T1,T2>(GameEvent.IEvent<T1,T2> ge, T1 param1, T2 param2)
        {
            EventAgent<T1,T2>.Instance.Invoke(ge.key, param1, param2);
        }

        public static void RemoveListener<T1,T2>(GameEvent.IEvent<T1,T2> ge, Action<T1,T2> action)
        {
            EventAgent<T1,T2>.Instance.RemoveListener(ge.key, action);
        }

        public static bool CheckHaveListen<T1,T2>(GameEvent.IEvent<T1,T2> ge)
        {
            return EventAgent<T1,T2>.Instance.CheckHaveListener(ge.key);
        }

        /// <summary>
        /// Three- and four-argument overloads use the agents defined alongside them, where a
        /// missing key is ignored and each handler is held at most once per key.
        /// </summary>
        public static void AddListener<T1,T2,T3>(GameEvent.IEvent<T1,T2,T3> ge, Action<T1,T2,T3> action)
        {
            EventAgent<T1,T2,T3>.Instance.AddListener(ge.key, action);
        }

        public static void SendEvent<T1,T2,T3>(GameEvent.IEvent<T1,T2,T3> ge, T1 param1, T2 param2, T3 param3)
        {
            EventAgent<T1,T2,T3>.Instance.Invoke(ge.key, param1, param2, param3);
        }

        public static void RemoveListener<T1,T2,T3>(GameEvent.IEvent<T1,T2,T3> ge, Action<T1,T2,T3> action)
        {
            EventAgent<T1,T2,T3>.Instance.RemoveListener(ge.key, action);
        }

        public static bool CheckHaveListen<T1,T2,T3>(GameEvent.IEvent<T1,T2,T3> ge)
        {
            return EventAgent<T1,T2,T3>.Instance.CheckHaveListener(ge.key);
        }

        public static void AddListener<T1,T2,T3,T4>(GameEvent.IEvent<T1,T2,T3,T4> ge, Action<T1,T2,T3,T4> action)
        {
            EventAgent<T1,T2,T3,T4>.Instance.AddListener(ge.key, action);
        }

        public static void SendEvent<T1,T2,T3,T4>(GameEvent.IEvent<T1,T2,T3,T4> ge, T1 param1, T2 param2, T3 param3, T4 param4)
        {
            EventAgent<T1,T2,T3,T4>.Instance.Invoke(ge.key, param1, param2, param3, param4);
        }

        public static void RemoveListener<T1,T2,T3,T4>(GameEvent.IEvent<T1,T2,T3,T4> ge, Action<T1,T2,T3,T4> action)
        {
            EventAgent<T1,T2,T3,T4>.Instance.RemoveListener(ge.key, action);
        }

        public static bool CheckHaveListen<T1,T2,T3,T4>(GameEvent.IEvent<T1,T2,T3,T4> ge)
        {
            return EventAgent<T1,T2,T3,T4>.Instance.CheckHaveListener(ge.key);
        }
    }
}
