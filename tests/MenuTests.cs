/*
 * Drives the menu scene through typed commands and checks the UIManager's music fade-in, about and
 * controls panels, Space pausing with its gui, pause clicks, mixer sliders, the fade-out and load
 * of scene 1, the event-system checker across scene loads, and three ways to quit. Each test
 * restarts scene 0 through Play.Scene and reads its results from scene objects, Time and
 * EngineHost.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Both helpers look the objects up again on every call, so after a scene load they return the
    /// objects of the new scene.
    /// </summary>
    static UIManager UI() { return Play.Find<UIManager>(); }
    static float Volume() { return UI().GetComponent<AudioSource>().volume; }

    [Fact]
    public void MusicFadesInOverFourSeconds()
    {
        Play.Scene(0);
        Play.Type("100");
        // Volume is read mid-fade after "100" and again after a further "105", by which point it
        // must be exactly 1.
        Assert.InRange(Volume(), 0.45f, 0.55f);
        Play.Type("105");
        Assert.Equal(1f, Volume());
    }

    [Fact]
    public void PanelsToggle()
    {
        Play.Scene(0);
        Play.Type("click UIManager toggleAbout", "click UIManager toggleControls");
        Assert.True(UI().aboutPanel.activeSelf);
        Assert.True(UI().controlPanel.activeSelf);
        Play.Type("click UIManager toggleAbout", "click UIManager toggleControls");
        Assert.False(UI().aboutPanel.activeSelf);
        Assert.False(UI().controlPanel.activeSelf);
    }

    [Fact]
    public void SpaceShowsTheGuiAndPausesThenResumes()
    {
        Play.Scene(0);
        Play.Type("Space", "1");
        Assert.True(UI().gui.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        // Time.time is kept so the next check can show that no time passes while the time scale is
        // 0.
        float stopped = Time.time;
        Play.Type("10");
        Assert.Equal(stopped, Time.time);
        Play.Type("Space", "1");
        Assert.False(UI().gui.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseClicksTakeEffectAtTheNextUpdate()
    {
        Play.Scene(0);
        Play.Type("click UIManager pause true");
        // The click alone leaves the time scale at 1, and only the following "1" applies the
        // pause, as the test name states.
        Assert.Equal(1f, Time.timeScale);
        Play.Type("1");
        Assert.Equal(0f, Time.timeScale);
        Play.Type("click UIManager pause false", "1");
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void SlidersSetTheMixer()
    {
        Play.Scene(0);
        Play.Type("click AudioLevels SetMusicLevel -20", "click AudioLevels SetSfxLevel -5");
        AudioMixer mixer = Play.Find<SetAudioLevels>().mainMixer;
        mixer.GetFloat("musicVol", out float music);
        mixer.GetFloat("sfxVol", out float sfx);
        Assert.Equal((-20f, -5f), (music, sfx));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void GoToMainSceneFadesOutThenLoadsSceneOneWithAnEventSystem(bool paused)
    {
        Play.Scene(0);
        Play.Type("200");
        // In the paused case Time.timeScale is already 0 before the click, so the fade and the
        // load must still progress without scaled time.
        if (paused) Play.Type("Space", "1");
        Play.Type("click UIManager goToMainScene", "100");
        Assert.InRange(Volume(), 0.45f, 0.55f);
        Assert.InRange(UI().rend.material.color.a, 0.45f, 0.55f);
        Play.Type("98");
        // After a further 98 the scene is still 0, with the volume near 0 and the fade image near
        // opaque; five more load scene 1.
        Assert.Equal(0, EngineHost.LoadedScene);
        Assert.InRange(Volume(), 0f, 0.01f);
        Assert.InRange(UI().rend.material.color.a, 0.99f, 1f);
        Play.Type("5");
        Assert.Equal(1, EngineHost.LoadedScene);
        Assert.NotNull(Play.Find<EventSystemChecker>());
        EventSystem events = Assert.Single(Object.FindObjectsOfType<EventSystem>());
        Assert.True(events.GetComponent<StandaloneInputModule>().forceModuleActive);
        Assert.NotNull(events.GetComponent<TouchInputModule>());
    }

    [Fact]
    public void GoToMenuLoadsTheMenuAndTheCheckerAddsNoSecondEventSystem()
    {
        Play.Scene(0);
        Play.Type("1", "click UIManager goToMenu", "1");
        Assert.Equal(0, EngineHost.LoadedScene);
        // Two checkers exist after reloading scene 0, yet there is only one EventSystem, so the
        // extra checker must not add another; the second reload checks the same again.
        Assert.Equal(2, Object.FindObjectsOfType<EventSystemChecker>().Length);
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
        Play.Type("click UIManager goToMenu", "1");
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
    }

    [Theory]
    [InlineData("click Quit Quit")]
    [InlineData("click UIManager quitGame")]
    [InlineData("Escape")]
    public void EachWayOfQuittingEndsTheRun(string command)
    {
        Play.Scene(0);
        Play.Type(command);
        Assert.True(EngineHost.QuitRequested);
    }
}
