/*
 * Defines typed event handles with zero to four arguments. Each arity pairs one interface with one
 * class that stores a string key, which the constructor sets and nothing can change afterwards.
 */
namespace GameJamEngine
{
    /// <summary>
    /// An event is a key typed by its arguments, declared as new GameEvent.Event&lt;int&gt;("key"), so
    /// GameEventCenter only takes listeners and sends that match those types.
    /// </summary>
    public static class GameEvent
    {
        /// <summary>
        /// The type parameters appear in no member. They only make one arity's handles a different
        /// type from another's.
        /// </summary>
        public interface IEvent { string key { get; } }
        public interface IEvent<T> { string key { get; } }
        public interface IEvent<T1, T2> { string key { get; } }
        public interface IEvent<T1, T2, T3> { string key { get; } }
        public interface IEvent<T1, T2, T3, T4> { string key { get; } }

        public class Event : IEvent
        {
            /// <summary>
            /// The key is stored as given, null included. Two handles made with the same key are
            /// separate objects that carry the same key.
            /// </summary>
            public Event(string key) { this.key = key; }
            public string key { get; }
        }

        public class Event<T> : IEvent<T>
        {
            public Event(string key) { this.key = key; }
            public string key { get; }
        }

        public class Event<T1, T2> : IEvent<T1, T2>
        {
            public Event(string key) { this.key = key; }
            public string key { get; }
        }

        public class Event<T1, T2, T3> : IEvent<T1, T2, T3>
        {
            public Event(string key) { this.key = key; }
            public string key { get; }
        }

        public class Event<T1, T2, T3, T4> : IEvent<T1, T2, T3, T4>
        {
            public Event(string key) { this.key = key; }
            public string key { get; }
        }
    }
}
