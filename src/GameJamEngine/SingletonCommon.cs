/*
 * Gives an eagerly created shared instance of T, rebuilt on demand if the static field is set to
 * null; SingletonManager does not track it.
 */
using UnityEngine;

namespace GameJamEngine
{
    public class SingletonCommon<T> where T:new()
    {
        protected static T _inst = new T();
        protected SingletonCommon()
        {
        }
 
        public static T Instance
        {
            get
            {
                if (_inst == null)
                {
                    _inst = new T();
                }
                return _inst;
            }
        }
    }
}
