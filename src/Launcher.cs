/*
 * Waits for the data cache to load, then sets up audio and loads the Splash scene, in that order.
 */
using GameJamEngine;
using SimpleJSON;
using UnityEngine;


public class Launcher : MonoBehaviour
{
    void Start()
    {
        SetupAsync();
    }

    private async void SetupAsync()
    {
        await DataCache.Setup();
        Singleton<AudioManager>.Instance.Setup();
        UnitySingleton<AssetManager>.Instance.LoadSceneAsync("Splash");
    }
}
