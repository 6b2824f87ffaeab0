// Plain stand-in for Unity's scene loading: a load happens on the next frame; in Single mode every
// object not kept by DontDestroyOnLoad is destroyed, then sceneLoaded fires (whoever plays Unity's part
// builds the scene's objects there), then the operation completes. Scene files are not read.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public delegate void SceneLoaded(Scene scene, LoadSceneMode mode);

        public static event SceneLoaded sceneLoaded;

        static readonly List<(string name, LoadSceneMode mode, AsyncOperation operation)> pending = new List<(string, LoadSceneMode, AsyncOperation)>();

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            AsyncOperation operation = new AsyncOperation();
            pending.Add((sceneName, mode, operation));
            return operation;
        }

        internal static void LoadPending()
        {
            var loads = pending.ToArray();
            pending.Clear();
            foreach (var (name, mode, operation) in loads)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in UnityHost.objects.ToArray())
                    {
                        if (go.transform.parent == null && !go.kept) UnityHost.DestroyNow(go);
                    }
                }
                Debug.Log("Scene " + name + " loaded");
                sceneLoaded?.Invoke(new Scene { name = name }, mode);
                operation.Complete();
            }
        }

        internal static void Reset()
        {
            pending.Clear();
            sceneLoaded = null;
        }
    }
}
