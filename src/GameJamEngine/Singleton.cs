/*
 * Provides lazily created plain-class singletons that register with SingletonManager so ReleaseAll
 * can tear them down together.
 */
using UnityEngine;

namespace GameJamEngine
{
    public interface ISingleton
    {
        void Release();
    }
    public class Singleton<T> : ISingleton where T : Singleton<T>, new() 
    {
        //当前实例（静态）
        protected static T _instance;

        //实例
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                    // OnInit runs before the instance is registered, so subclass setup is complete
                    // by the time any caller or the manager sees it.
                    _instance.OnInit();
                    GameDebuger.Assert(_instance != null, string.Format("_instance errors T={0}", typeof(T)));
                    //加入管理列表
                    SingletonManager.Retain(_instance);
                }

                return _instance;
            }

        }

        /// <summary>
        /// 启动
        /// </summary>
        protected virtual void OnInit() { }


        /// <summary>
        /// 释放
        /// </summary>
        protected virtual void OnDispose() { }

        /// <summary>
        /// 释放管理的对象
        /// </summary>
        public void Release()
        {
            if (_instance != null)
            {
                OnDispose();
                //移除管理列表
                SingletonManager.Release(_instance);
                // Clearing the static field means the next Instance access builds a new object and
                // runs OnInit again.
                _instance = default(T);
            }
        }
    }
}
