// Plays Unity's part, and no more: builds each scene's objects as the scene would when it loads,
// creates the first scene, then runs frames and delivers the key presses and clicks read from
// standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene's objects are made here by hand; the scene name picks which ones, and every component
/// that input may reach goes into the clickable list.
/// </summary>
static class Program
{
    const float FrameTime = 1f / 30;

    // What a click can reach, as buttons, sliders and toggles wired in a scene would.
    static readonly List<Component> clickable = new List<Component>();

    static void Main()
    {
        // Subscribed before anything else is made, so every scene that loads, whatever starts it,
        // gets its objects built from its name.
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
        // The mask canvas starts inactive, so its Animator, Background child and clips are all in
        // place before SetActive(true) wakes it and its Awake and OnEnable run.
        RCanvasController mask = Make<RCanvasController>("RCanvas", false);
        mask.gameObject.AddComponent<Animator>();
        mask.bg = Child<Image>(mask, "Background");
        mask.maskSound = Clip("Mask");
        mask.noMaskSound = Clip("NoMask");
        mask.gameObject.SetActive(true);
        clickable.Add(mask);
        clickable.Add(Make<Launcher>("Launcher"));

        string line;
        // Each line is read first as seconds to run, then as a KeyCode name, then as a click; a
        // line that is none of these is echoed as unknown. End of input ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (float.TryParse(line, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
            {
                // Seconds are rounded to whole frames: 0.5 / (1/30) gives 15 frames, while
                // anything under about 0.017 gives none. Each frame also sleeps 33 ms, so runs
                // keep roughly real-time pace.
                for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                {
                    UnityHost.RunFrame(FrameTime);
                    Thread.Sleep((int)(FrameTime * 1000));
                }
            }
            else if (Enum.TryParse(line, out KeyCode key)) UnityHost.Press(key);
            else if (!Click(line)) Console.WriteLine("Unknown: " + line);
        }
    }

    static void Build(string scene)
    {
        // A scene name not matched below gets no objects.
        if (scene == "Splash")
        {
            clickable.Add(Make<SplashScreen>("SplashScreen"));
        }
        else if (scene == "Menu")
        {
            MenuUI menu = Make<MenuUI>("MenuUI");
            menu.startBtn = new GameObject("StartButton");
            menu.gameName = new GameObject("GameName");
            menu._bgm = Music(new GameObject("Music"), "MenuBGM");
            // The panels start inactive, so their children are added without waking and their
            // Awake runs only when the menu first shows them.
            menu._SettingPanel = Make<SettingPanelUI>("SettingPanel", false);
            menu._SettingPanel.VolumeSlider = Child<Slider>(menu._SettingPanel, "VolumeSlider");
            menu._SettingPanel.HellToggle = Child<Toggle>(menu._SettingPanel, "HellToggle");
            menu._AboutPanel = Make<AboutPanelUI>("AboutPanel", false);
            menu._AboutPanel.descLabel = Child<TextMeshProUGUI>(menu._AboutPanel, "AboutDesc");
            menu._AboutPanel.versionLabel = Child<TextMeshProUGUI>(menu._AboutPanel, "AboutVersionLog");
            clickable.AddRange(new Component[] { menu, menu._SettingPanel, menu._AboutPanel });
        }
        else if (scene == "Game")
        {
            BattleUI battle = Make<BattleUI>("BattleUI");
            battle._as = Music(battle.gameObject, "BattleBGM");
            battle.overSound = Clip("GameOver");
            battle._resultPanel = Make<BattleResultPanel>("ResultPanel", false);
            battle._resultPanel.descLabel = Child<TextMeshProUGUI>(battle._resultPanel, "ResultDesc");
            clickable.AddRange(new Component[] { battle, battle._resultPanel });
        }
    }

    /// <summary>Type.Method [arg] on a live component; false when there is none to take it.</summary>
    static bool Click(string line)
    {
        // The line splits at the first space only: "A.B" calls a method with no parameters, and
        // "A.B 0.5" passes all text after the space as one argument.
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string[] target = parts.Length > 0 ? parts[0].Split('.') : new string[0];
        if (target.Length != 2) return false;
        // The first entry that is not destroyed, is active in the hierarchy and has exactly this
        // type name wins; a base type's name does not match.
        Component component = clickable.Find(c => c != null && c.gameObject.activeInHierarchy && c.GetType().Name == target[0]);
        MethodInfo method = component?.GetType().GetMethod(target[1]);
        // The argument count must match, so a method with two or more parameters is never reached.
        if (method == null || method.GetParameters().Length != parts.Length - 1) return false;
        try
        {
            // The text is converted to the parameter's type in invariant culture: "0.5" gives 0.5f
            // for a float, while for an int it throws FormatException and the click returns false.
            object[] args = parts.Length == 1 ? null : new[] { Convert.ChangeType(parts[1], method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
            method.Invoke(component, args);
            return true;
        }
        catch (FormatException)
        {
            return false;
        }
    }

    /// <summary>
    /// The active state is set before the component is added, so on an inactive object the
    /// component gets no Awake or OnEnable yet.
    /// </summary>
    static T Make<T>(string name, bool active = true) where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The new object shares its parent's active state, so under an inactive parent its component
    /// waits for the parent to be shown.
    /// </summary>
    static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The AudioSource and its clip are on the object before PlayBGM is added, since on an active
    /// object PlayBGM wakes at once.
    /// </summary>
    static AudioSource Music(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        go.AddComponent<PlayBGM>();
        return source;
    }

    /// <summary>
    /// A clip is only a named object with no sound data.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
