/*
 * Provides MonoBehaviour singletons that create their own GameObject on first access and register
 * it with SingletonManager to survive scene loads. Destroying that object, directly or via
 * Release, clears the static reference so a later access makes a new one.
 */
using UnityEngine;

namespace GameJamEngine
{
    public class UnitySingleton<T> : MonoBehaviour where T : UnityEngine.MonoBehaviour
    {

        // Singleton instance.
        protected static T _instance = null;

        /// <summary>
        /// 单例
        /// </summary>
        public static T Instance
        {
            get
            {
                // Unity's equality treats a destroyed component as null, so this check also
                // recreates the instance after its object is gone.
                if (_instance == null)
                {
                    GameObject go = new GameObject("[" + typeof(T).Name + "]");
                    go.transform.position = Vector3.zero;
                    // AddComponent runs T's Awake immediately, before the reference is stored in
                    // _instance.
                    _instance = go.AddComponent<T>();
                    SingletonManager.Retain(go);
                }
                return _instance;
            }
        }

        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// </summary>
        public virtual void Awake()
        {
        }

        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// </summary>
        protected virtual void Start()
        {

        }

        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// </summary>
        protected virtual void Update()
        {

        }

        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// </summary>
        protected virtual void LateUpdate()
        {

        }

        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// </summary>
        protected virtual void FixedUpdate()
        {

        }


        /// <summary>
        /// 此处virtual代表可以被继承，也可以不用继承，默认调用父类的
        /// 继承后，调用此方法=执行override 后的方法，如需继续执行父类方法，则加上 base.OnDestroy
        /// </summary>
        protected virtual void OnDestroy()
        {
            // Clears the registration when the object is destroyed by any route, so the manager
            // drops the entry kept under this name.
            Release();
        }

        /// <summary>
        /// 释放
        /// </summary>
        public static void Release()
        {
            // A second call finds the field already null and returns without touching the manager.
            if (_instance == null)
                return;

            SingletonManager.Release(_instance.gameObject);
            _instance = null;
        }
    }
}
