/*
 * Once waitTime seconds pass after Start, a timer named SplashScreenCd loads the scene named
 * JoToSenceName.
 */
using UnityEngine;
using GameJamEngine;

public class SplashScreen : MonoBehaviour
{
    public string JoToSenceName = "Menu";
    public float waitTime = 5.0f;
    void Start()
    {
        UnitySingleton<CSTimer>.Instance.SetupCoolDown("SplashScreenCd", waitTime, null, () =>
        {
            UnitySingleton<AssetManager>.Instance.LoadSceneAsync(JoToSenceName);
        });
    }
}
