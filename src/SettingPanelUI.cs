/*
 * Settings panel that shows the current volume and the hell mode flag on Awake and writes any
 * change straight back to AudioManager and GlobalConst. A control left unassigned is skipped.
 */
using UnityEngine;
using UnityEngine.UI;
using GameJamEngine;

public class SettingPanelUI : BasePanelUI
{
    public Slider VolumeSlider;
    public Toggle HellToggle;

    void Awake()
    {
        if (VolumeSlider != null)
        {
            VolumeSlider.value = Singleton<AudioManager>.Instance.Volume; 
        }

        if(HellToggle!=null)
        {
            HellToggle.isOn = GlobalConst.IsHellMode;
        }
    }

    public void OnVolumeChange(float volume)
    {
        Singleton<AudioManager>.Instance.Volume = volume;
    }

    public void OnHellChange(bool toggle)
    {
        GlobalConst.IsHellMode = toggle;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
