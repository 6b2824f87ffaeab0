/*
 * Drives the game's flow from launch to the result screen through the World base class. Each test
 * builds components with Make, wires their fields, and then advances time with UnityHost.Run or
 * presses keys. It then reads the log for loaded scenes, played sounds and label text. Menu and
 * Battle give the least wiring the menu and battle screens need, and shared statics such as
 * DataCache.tables, GlobalConst.IsHellMode and PlayerPrefs are set inside each test that depends
 * on them.
 */
using System.IO;
using GameJamEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FlowTests : World
{
    /// <summary>
    /// Plain GameObjects stand in for the start button and the title, so the scale and position
    /// tweens have transforms to move.
    /// </summary>
    static MenuUI Menu()
    {
        MenuUI menu = Make<MenuUI>("MenuUI");
        menu.startBtn = new GameObject("StartButton");
        menu.gameName = new GameObject("GameName");
        return menu;
    }

    static BattleUI Battle()
    {
        // AudioManager is set up first, so the game-over sound shows up in the log as "Sound
        // GameOver at volume 1".
        Singleton<AudioManager>.Instance.Setup();
        BattleUI battle = Make<BattleUI>("BattleUI");
        battle._as = battle.gameObject.AddComponent<AudioSource>();
        battle.overSound = new AudioClip { name = "GameOver" };
        // The result panel starts inactive so its descLabel can be wired first and its activation
        // by ShowResultPanel can be checked.
        battle._resultPanel = Make<BattleResultPanel>("ResultPanel", false);
        battle._resultPanel.descLabel = battle._resultPanel.gameObject.AddComponent<TextMeshProUGUI>();
        return battle;
    }

    [Fact]
    public void LauncherLoadsTablesSetsUpAudioAndOpensSplash()
    {
        // Clearing the tables makes the Launcher load them, and RunUntil waits in real time
        // because that work finishes off the frame thread.
        DataCache.tables = null;
        Make<Launcher>("Launcher");

        RunUntil(() => log.Contains("Scene Splash loaded"));

        string desc = DataCache.tables.TbGlobalStatic.DataList[0].ABOUTDESC;
        Assert.NotEmpty(desc);
        Assert.Contains(desc, File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "table_tbglobalstatic.json")));
        // A sound played after launch reaches the log only if the launcher set up AudioManager.
        Singleton<AudioManager>.Instance.PlaySound(new AudioClip { name = "Ping" }, 1);
        Assert.Contains("Sound Ping at volume 1", log);
    }

    [Fact]
    public void SplashLoadsMenuAfterItsWaitTime()
    {
        Make<SplashScreen>("SplashScreen").waitTime = 1;

        // 0.9 s falls short of the 1 s wait and 0.2 s more passes it, so the menu load must come
        // between the two runs.
        UnityHost.Run(0.9f);
        Assert.DoesNotContain("Scene Menu loaded", log);
        UnityHost.Run(0.2f);
        Assert.Contains("Scene Menu loaded", log);
    }

    [Fact]
    public void StartMasksThenLoadsGameAndUnmasksOnceLoaded()
    {
        RCanvasController mask = Mask();
        MenuUI menu = Menu();

        UnityHost.Press(KeyCode.JoystickButton0);
        UnityHost.Run(0.1f);
        Assert.True(menu.startBtn.transform.localScale.x < 1);
        // After 0.5 s the mask has animated in exactly once and blocks input through bg, but Game
        // is not loaded; after 4 s more it has loaded once and the mask is off.
        menu.StartGameButtonFunc();
        UnityHost.Run(0.5f);
        Assert.Single(log.FindAll(line => line == "RCanvas animates RCanvasToMask"));
        Assert.True(mask.bg.raycastTarget);
        Assert.DoesNotContain("Scene Game loaded", log);

        UnityHost.Run(4f);
        Assert.Single(log.FindAll(line => line == "Scene Game loaded"));
        Assert.Contains("RCanvas animates RCanvasToNoMask", log);
        Assert.False(mask.bg.raycastTarget);
    }

    [Fact]
    public void TitleBobsUpAndBackForever()
    {
        MenuUI menu = Menu();

        // Expected trace, within 1 unit: y is 100 at about 3 s, back to 0 at 6 s and 50 at 7.5 s,
        // halfway up the next rise.
        UnityHost.Run(3.02f);
        Assert.Equal(100f, menu.gameName.transform.localPosition.y, 1f);
        UnityHost.Run(3f);
        Assert.Equal(0f, menu.gameName.transform.localPosition.y, 1f);
        UnityHost.Run(1.5f);
        Assert.Equal(50f, menu.gameName.transform.localPosition.y, 1f);
    }

    [Fact]
    public void MenuOpensItsPanelsAndSkipsUnsetOnes()
    {
        MenuUI menu = Menu();
        // With both panels unset these calls must do nothing rather than throw.
        menu.OpenSettingPanelFunc();
        menu.OpenAboutPanelFunc();

        menu._SettingPanel = Make<SettingPanelUI>("SettingPanel", false);
        menu._AboutPanel = Make<AboutPanelUI>("AboutPanel", false);
        menu.OpenSettingPanelFunc();
        Assert.True(menu._SettingPanel.gameObject.activeSelf);
        Assert.False(menu._AboutPanel.gameObject.activeSelf);
        menu.OpenAboutPanelFunc();
        Assert.True(menu._AboutPanel.gameObject.activeSelf);
    }

    [Fact]
    public void SettingsStartFromCurrentValuesAndSetThem()
    {
        // Values are set before Open so the panel has to copy them into its controls.
        Singleton<AudioManager>.Instance.Volume = 0.3f;
        GlobalConst.IsHellMode = true;
        SettingPanelUI panel = Make<SettingPanelUI>("SettingPanel", false);
        panel.VolumeSlider = panel.gameObject.AddComponent<Slider>();
        panel.HellToggle = panel.gameObject.AddComponent<Toggle>();

        panel.Open();
        Assert.Equal(0.3f, panel.VolumeSlider.value);
        Assert.True(panel.HellToggle.isOn);

        panel.OnVolumeChange(0.8f);
        panel.OnHellChange(false);
        Assert.Equal(0.8f, AudioListener.volume);
        Assert.False(GlobalConst.IsHellMode);
    }

    [Fact]
    public void AboutShowsTheFirstGlobalRow()
    {
        // TEST_FIELD_NAME runs 2 then 1, so "first" and "v2" show that the first row in list order
        // is used, not the one with the lowest key.
        DataCache.tables = Tables(global: "[{\"TEST_FIELD_NAME\":2,\"ABOUT_DESC\":\"first\",\"ABOUT_VERSIONLOG\":\"v2\"},"
            + "{\"TEST_FIELD_NAME\":1,\"ABOUT_DESC\":\"second\",\"ABOUT_VERSIONLOG\":\"v1\"}]");
        AboutPanelUI about = Make<AboutPanelUI>("AboutPanel", false);
        about.descLabel = new GameObject("Desc").AddComponent<TextMeshProUGUI>();
        about.versionLabel = new GameObject("Version").AddComponent<TextMeshProUGUI>();

        about.Open();
        Assert.Contains("Desc reads: first", log);
        Assert.Contains("Version reads: v2", log);
    }

    [Fact]
    public void ResultMutesMusicPlaysEndSoundAndStoresANewBest()
    {
        BattleUI battle = Battle();

        // With no stored best, 120 is a new best: it is stored, and the text starts in bold and
        // ends in a 0.
        battle.ShowResultPanel(120);
        Assert.True(battle._as.mute);
        Assert.Contains("Sound GameOver at volume 1", log);
        Assert.True(battle._resultPanel.gameObject.activeSelf);
        Assert.Equal(120, PlayerPrefs.GetInt("GameHisScore"));
        string text = battle._resultPanel.descLabel.text;
        Assert.StartsWith("<b>", text);
        Assert.Contains("120", text);
        Assert.EndsWith("0", text);
    }

    [Fact]
    public void ATieIsNoNewBest()
    {
        BattleUI battle = Battle();
        PlayerPrefs.SetInt("GameHisScore", 75);

        battle.ShowResultPanel(75);
        Assert.Equal(75, PlayerPrefs.GetInt("GameHisScore"));
        string text = battle._resultPanel.descLabel.text;
        Assert.DoesNotContain("<b>", text);
        // Splitting on "75" and taking one away counts its uses: two, for both the score and the
        // equal best.
        Assert.Equal(2, text.Split("75").Length - 1);
    }

    [Fact]
    public void JoystickButton7LeavesTheResultForTheMenu()
    {
        // A bare active panel is enough for button 7 to load the menu within one 0.04 s run.
        Make<BattleResultPanel>("ResultPanel");

        UnityHost.Press(KeyCode.JoystickButton7);
        UnityHost.Run(0.04f);
        Assert.Contains("Scene Menu loaded", log);
    }
}
