/*
 * Result panel that loads the scene named by toSceneName, the menu by default, when QuitBattle is
 * called or joystick button 7 is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using GameJamEngine;
using TMPro;

public class BattleResultPanel : BasePanelUI
{
    public string toSceneName = "Menu";
    public TextMeshProUGUI descLabel;
    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.JoystickButton7))
        {
            QuitBattle();
        }
    }

    public void QuitBattle()
    {
        UnitySingleton<AssetManager>.Instance.LoadSceneAsync(toSceneName);
    } 
}
