using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameJamEngine
{
    public class AssetManager : UnitySingleton<AssetManager>
    {
        /// <summary>
        /// Starts loading the scene; callback, when given, runs once it has loaded.
        /// </summary>
        public void LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single, Action<AsyncOperation> callback = null)
        {
            AsyncOperation operation = SceneManager.LoadSceneAsync(sceneName, mode);
            if (callback != null)
            {
                operation.completed += callback;
            }
        }
    }
}
