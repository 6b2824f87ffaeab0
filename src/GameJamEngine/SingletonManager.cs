/*
 * Tracks singletons and persistent GameObjects so they can be released one by one or all at once.
 * Plain singletons are held in a list; GameObjects are held by name and kept across scene loads
 * while playing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace GameJamEngine
{
    public class SingletonManager
    {
        static List<ISingleton> _singletonList;
        static Dictionary<string, GameObject> _gameObjects;

        public static void Retain(ISingleton singleton)
        {
            if (_singletonList == null)
            {
                _singletonList = new List<ISingleton>();
            }

            _singletonList.Add(singleton);
        }

        public static void Retain(GameObject go)
        {
            if (_gameObjects == null)
            {
                _gameObjects = new Dictionary<string, GameObject>();
            }

            // Keyed by name: a second object with an already registered name is not stored and not
            // marked DontDestroyOnLoad.
            if (_gameObjects.ContainsKey(go.name) == false)
            {
                _gameObjects.Add(go.name, go);

                if (Application.isPlaying)
                    GameObject.DontDestroyOnLoad(go);
            }
        }

        public static void Release(GameObject go)
        {
            if (_gameObjects != null && _gameObjects.ContainsKey(go.name))
            {
                _gameObjects.Remove(go.name);
                GameObject.Destroy(go);
            }
        }

        public static void Release(ISingleton singleton)
        {
            if (_singletonList != null && _singletonList.Contains(singleton))
                _singletonList.Remove(singleton);
        }

        public static void ReleaseAll()
        {
            if (_gameObjects != null)
            {
                foreach (KeyValuePair<string, GameObject> kv in _gameObjects)
                {
                    GameObject.Destroy(kv.Value);
                }
                _gameObjects.Clear();
            }

            if (_singletonList != null)
            {
                // Iterates a copy because each Release calls back into Release(ISingleton), which
                // removes the entry from the list being walked.
                ISingleton[] singletons = _singletonList.ToArray();
                for (int i = 0; i < singletons.Length; i++)
                {
                    singletons[i].Release();
                }
                _singletonList.Clear();
            }
            // Runs after all references are dropped so assets held only by them can be unloaded.
            Resources.UnloadUnusedAssets();
        }
    }
}
