// Plays the host's part: the engine's scenes are built here in code from the scripts' own classes and
// blank placeholder art, and the commands typed on standard input become key presses, frames and UI
// clicks.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;

public static class Scenes
{
    public static void Register()
    {
        EngineHost.RegisterScene(0, Menu);
    }

    /// <summary>
    /// N runs N frames; R, Space, Escape or Alpha1 to Alpha9 presses a key and releases it;
    /// `click OBJECT METHOD [VALUE]` does what a UI control does.
    /// </summary>
    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (int.TryParse(words[0], out int frames)) EngineHost.Run(frames);
        else if (words[0] == "click" && words.Length >= 3) EngineHost.Click(words[1], words[2], words.Length > 3 ? Value(words[3]) : null);
        else if (Enum.TryParse(words[0], out KeyCode key)) EngineHost.Press(key);
        else Console.WriteLine("Unknown command: " + line);
    }

    static object Value(string word)
    {
        if (bool.TryParse(word, out bool b)) return b;
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static string F(float value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

    static string OnOff(GameObject go) { return go != null && go.activeSelf ? "on" : "off"; }

    public static string Status()
    {
        string time = "t=" + F(Time.time);
        switch (EngineHost.LoadedScene)
        {
            case 0: return time + " " + MenuStatus();
            default: return time;
        }
    }

    /// <summary>A blank placeholder material.</summary>
    static Material Blank() { return new Material(Shader.Find("Sprites/Default")); }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>The pause menu of the menu and main scenes, and the overlay it fades in when leaving.</summary>
    static void AddUIManager()
    {
        GameObject fade = new GameObject("Fade");
        Renderer rend = fade.AddComponent<Renderer>();
        rend.material = Blank();
        rend.material.color = new Color(0f, 0f, 0f, 0f);
        GameObject go = new GameObject("UIManager");
        go.AddComponent<AudioSource>();
        UIManager ui = go.AddComponent<UIManager>();
        ui.gui = Panel("Gui");
        ui.aboutPanel = Panel("AboutPanel");
        ui.controlPanel = Panel("ControlPanel");
        ui.rend = rend;
    }

    static void Menu()
    {
        AddUIManager();
        new GameObject("AudioLevels").AddComponent<SetAudioLevels>().mainMixer = new AudioMixer();
        new GameObject("Quit").AddComponent<QuitApplication>();
        GameObject checker = new GameObject("EventSystemChecker");
        checker.AddComponent<EventSystemChecker>();
        checker.AddComponent<DontDestroy>();
    }

    static string MenuStatus()
    {
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        AudioMixer mixer = UnityEngine.Object.FindObjectOfType<SetAudioLevels>()?.mainMixer;
        float music = 0f, sfx = 0f;
        mixer?.GetFloat("musicVol", out music);
        mixer?.GetFloat("sfxVol", out sfx);
        return (ui == null ? "" : "volume=" + F(ui.GetComponent<AudioSource>().volume) + " alpha=" + F(ui.rend.material.color.a)
                + " gui=" + OnOff(ui.gui) + " about=" + OnOff(ui.aboutPanel) + " controls=" + OnOff(ui.controlPanel) + " ")
            + "timeScale=" + F(Time.timeScale) + " musicVol=" + F(music) + " sfxVol=" + F(sfx)
            + " eventSystems=" + UnityEngine.Object.FindObjectsOfType<EventSystem>().Length;
    }
}
