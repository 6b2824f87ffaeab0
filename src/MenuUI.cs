/*
 * Main menu controller that opens the settings and about panels when they are assigned, bobs the
 * title up and down forever, and starts the game from the button or joystick button 0. Starting
 * runs as a timed chain: a button bounce, the screen mask after 0.5 s, then after 4 more seconds a
 * scene load that removes the mask once it completes.
 */
using GameJamEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class MenuUI : MonoBehaviour
{
    public string GameSceneName = "Game";
    public SettingPanelUI _SettingPanel;
    public AboutPanelUI _AboutPanel;

    public AudioSource _bgm;

    public void OpenSettingPanelFunc()
    {
        if(_SettingPanel!=null)
        {
            _SettingPanel.Open();
        }
    }

    public void OpenAboutPanelFunc()
    {
        if (_AboutPanel != null)
        {
            _AboutPanel.Open();
        }
    }

    public GameObject startBtn;
    public GameObject gameName;
    bool isLoading = false;

    private void Start()
    {
        gameName.transform.DOLocalMoveY(100,3).SetLoops(-1, LoopType.Yoyo);   
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.JoystickButton0))
        {
            StartGameButtonFunc();
        }
    }

    public void StartGameButtonFunc()
    {
        // Nothing shown resets isLoading, so any later press is ignored once a start has begun.
        if (isLoading)
            return;
        isLoading = true;
        startBtn.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f),0.2f).SetLoops(2,LoopType.Yoyo);
        
        UnitySingleton<CSTimer>.Instance.SetupCoolDown("MenuUIDelayStart", 0.5f,null,()=> {
            RCanvasController.Instance.ToMask();
            UnitySingleton<CSTimer>.Instance.SetupCoolDown("MenuUIDelayStart2", 4f, null, () =>
            {
                UnitySingleton<AssetManager>.Instance.LoadSceneAsync(GameSceneName, LoadSceneMode.Single, (e) => {
                    RCanvasController.Instance.ToNoMask();
                });
            });
        });
    }


}
