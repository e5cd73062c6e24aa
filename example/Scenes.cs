// Plays the host's part: the engine's scenes are built here in code from the scripts' own classes and
// blank placeholder art, and the commands typed on standard input become key presses, frames and UI
// clicks.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityStandardAssets._2D;

/// <summary>
/// Scene builders only create and wire objects. EngineHost.Build defers every Awake until the
/// builder returns, so fields set right after AddComponent are in place before any script wakes.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Program passes this index from the command line, and Status switches on it. An index
        // with no builder loads an empty scene.
        EngineHost.RegisterScene(0, Menu);
        EngineHost.RegisterScene(1, MainGame);
        EngineHost.RegisterScene(2, Shapes);
    }

    /// <summary>
    /// N runs N frames; R, Space, Escape or Alpha1 to Alpha9 presses a key and releases it;
    /// `click OBJECT METHOD [VALUE]` does what a UI control does.
    /// </summary>
    public static void Execute(string line)
    {
        // Program skips blank lines, so words always holds at least one entry here.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The number test must come first, because Enum.TryParse also accepts numeric text and
        // would turn "3" into a key code. Key names are matched case-sensitively, so "space" is
        // unknown.
        if (int.TryParse(words[0], out int frames)) EngineHost.Run(frames);
        else if (words[0] == "click" && words.Length >= 3) EngineHost.Click(words[1], words[2], words.Length > 3 ? Value(words[3]) : null);
        else if (Enum.TryParse(words[0], out KeyCode key)) EngineHost.Press(key);
        else Console.WriteLine("Unknown command: " + line);
    }

    /// <summary>
    /// A click value of true or false, in any letter case, becomes a bool. Anything else is read as
    /// a float with a dot decimal in every locale, and text that is neither throws FormatException.
    /// </summary>
    static object Value(string word)
    {
        if (bool.TryParse(word, out bool b)) return b;
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Two decimals in the invariant culture: -5f gives "-5.00" and 0.1f gives "0.10".
    /// </summary>
    static string F(float value) { return value.ToString("0.00", CultureInfo.InvariantCulture); }

    /// <summary>
    /// Reads the object's own flag, not activeInHierarchy. A missing or destroyed object compares
    /// equal to null and shows as off.
    /// </summary>
    static string OnOff(GameObject go) { return go != null && go.activeSelf ? "on" : "off"; }

    public static string Status()
    {
        // Time.time advances by fixedDeltaTime times timeScale each frame, so t stands still while
        // timeScale is 0.
        string time = "t=" + F(Time.time);
        switch (EngineHost.LoadedScene)
        {
            case 0: return time + " " + MenuStatus();
            case 1: return time + " " + MainStatus();
            case 2: return time + " " + ShapesStatus();
            default: return time;
        }
    }

    /// <summary>A blank placeholder material.</summary>
    static Material Blank() { return new Material(Shader.Find("Sprites/Default")); }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        // Panels start hidden, so the status shows them as off until something activates them.
        panel.SetActive(false);
        return panel;
    }

    /// <summary>The pause menu of the menu and main scenes, and the overlay it fades in when leaving.</summary>
    static void AddUIManager()
    {
        GameObject fade = new GameObject("Fade");
        Renderer rend = fade.AddComponent<Renderer>();
        rend.material = Blank();
        // The fade overlay starts as fully transparent black, and MenuStatus reports its alpha.
        rend.material.color = new Color(0f, 0f, 0f, 0f);
        GameObject go = new GameObject("UIManager");
        // MenuStatus reads the volume from this AudioSource on the UIManager's own object.
        go.AddComponent<AudioSource>();
        UIManager ui = go.AddComponent<UIManager>();
        ui.gui = Panel("Gui");
        ui.aboutPanel = Panel("AboutPanel");
        ui.controlPanel = Panel("ControlPanel");
        ui.rend = rend;
    }

    /// <summary>A box collider of size (w, h) at (x, y), under parent when one is given.</summary>
    static GameObject Box(string name, string tag, float x, float y, float w, float h, bool trigger = false, GameObject parent = null)
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, y, 0f);
        // Transform.parent keeps the world position, so x and y stay world coordinates. KillBlock
        // at (0, 1) under Ledge at (0, 0) ends up with a local offset of (0, 1).
        if (parent != null) go.transform.parent = parent.transform;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// The base is a 4 by 1 box at the origin, so each extra box's coordinates are offsets from its
    /// centre. For example, PlatformOnPlatform's (1, 1, 2, 1) covers x 0 to 2, the right half of
    /// the base, one unit up. Prefab then takes the whole hierarchy out of the scene.
    /// </summary>
    static GameObject Piece(string name, string tag, params (float x, float y, float w, float h)[] above)
    {
        GameObject piece = Box(name, tag, 0f, 0f, 4f, 1f);
        foreach ((float x, float y, float w, float h) in above) Box(name + "Top", tag, x, y, w, h, false, piece);
        return EngineHost.Prefab(piece);
    }

    static GameObject Runner(Type player)
    {
        // The Player tag lets MainStatus list runners. Copies are named after the script type plus
        // "(Clone)", as in "Player3(Clone)".
        GameObject runner = new GameObject(player.Name) { tag = "Player" };
        runner.AddComponent<Rigidbody2D>();
        runner.AddComponent<BoxCollider2D>();
        // The movement component looks up the Rigidbody2D and collider on this same object when it
        // moves and when it tests for ground.
        runner.AddComponent<PlatformerCharacter2D>();
        runner.AddComponent(player);
        runner.AddComponent<Restarter>().homePosition = Start;
        runner.AddComponent<AmIStuck>();
        return EngineHost.Prefab(runner);
    }

    /// <summary>
    /// This is the spawn point for all nine runners and the home of every Restarter.
    /// StartPlatform's top is below it, at y -0.2 (centre -0.7, height 1).
    /// </summary>
    static readonly Vector3 Start = new Vector3(-5f, 0.3f, 0f);

    static void MainGame()
    {
        Box("StartPlatform", "Start", -5f, -0.7f, 8f, 1f);
        // Ledge and its KillBlock child are built in the scene, but passing Ledge to Prefab below
        // removes both. Only spawned copies of them take part in play.
        GameObject ledge = Box("Ledge", "KillBox", 0f, 0f, 4f, 1f);
        Box("KillBlock", "KillBlock", 0f, 1f, 1f, 1f, true, ledge);
        GameObject spawner = new GameObject("Spawner");
        spawner.transform.position = new Vector3(1f, -0.7f, 0f);
        spawn level = spawner.AddComponent<spawn>();
        level.spawnObjects = new[]
        {
            EngineHost.Prefab(ledge),
            Piece("Platform", "Untagged"),
            Piece("PlatformOnPlatform", "RampUp", (1f, 1f, 2f, 1f)),
            Piece("PlatformOnTwo", "RampUp", (0f, 1f, 4f, 1f), (0f, 2f, 4f, 1f)),
            Piece("MovingPlatform", "MovingPlatform"),
            Piece("StepBeforeGap", "Untagged", (1.5f, 1f, 1f, 1f)),
            Piece("TwoLevelsUp", "Untagged", (0f, 2.66f, 4f, 1f)),
        };
        level.endPoint = EngineHost.Prefab(Box("Goal", "Goal", 0f, 0f, 1f, 3f));
        level.killZone = EngineHost.Prefab(Box("KillZone", "Untagged", 0f, 0f, 1f, 1f, true));
        level.MaxLength = 40;

        GameObject manager = new GameObject("PlayerManager") { tag = "PlayerManager" };
        PlayerManager players = manager.AddComponent<PlayerManager>();
        Type[] kinds = { typeof(Player1), typeof(Player2), typeof(Player3), typeof(Player4), typeof(Player5), typeof(Player6), typeof(Player7), typeof(Player8), typeof(Player9) };
        GameObject[] templates = kinds.Select(Runner).ToArray();
        (players.Player1, players.Player2, players.Player3, players.Player4, players.Player5, players.Player6, players.Player7, players.Player8, players.Player9)
            = (templates[0], templates[1], templates[2], templates[3], templates[4], templates[5], templates[6], templates[7], templates[8]);
        // One copy is made of each template at Start, since the templates themselves are out of
        // the scene. Clones made during the build are woken with everything else once MainGame
        // returns.
        foreach (GameObject template in templates) UnityEngine.Object.Instantiate(template, Start, Quaternion.identity);

        GameObject ca = new GameObject("CA") { tag = "CA" };
        ca.AddComponent<Renderer>().material = Blank();
        ca.AddComponent<CA>();
        fallingKillBoxes boxes = ca.AddComponent<fallingKillBoxes>();
        GameObject killBox = Box("FallingKillBox", "FallingKillBlock", 0f, 0f, 1f, 1f, true);
        killBox.AddComponent<Rigidbody2D>();
        killBox.AddComponent<colliderCheck>();
        boxes.killBox = EngineHost.Prefab(killBox);
        boxes.endPoint = new GameObject("LevelEnd").transform;
        boxes.endPoint.position = new Vector3(60f, 0f, 0f);

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<cameraFollowPlayer>();
        GameObject background = new GameObject("Background");
        Renderer backdrop = background.AddComponent<Renderer>();
        backdrop.material = Blank();
        backdrop.material.SetTexture("_MainTex", new Texture2D(1, 1));
        background.AddComponent<fix_y>().camera = camera;
        background.AddComponent<parallaxTexture>().speed = 0.1f;
        AddUIManager();
    }

    static string MainStatus()
    {
        // Each lookup tolerates a missing object. A missing spawn prints empty gene and goals, a
        // missing camera prints 0.00, and a missing CA texture counts 0.
        spawn level = spawn.Instance;
        // Life counts the CA texture's pixels that exactly equal white, since Color == has no
        // tolerance here.
        Texture2D grid = UnityEngine.Object.FindObjectOfType<CA>()?.GetComponent<Renderer>().material.GetTexture("_MainTex") as Texture2D;
        GameObject background = UnityEngine.Object.FindObjectOfType<fix_y>()?.gameObject;
        return "gene=" + level?.environmentGene + " goals=" + level?.GoalCount
            + " runners=[" + string.Join(" ", GameObject.FindGameObjectsWithTag("Player").Select(p => p.name + "@" + F(p.transform.position.x))) + "]"
            + " camera=" + F(UnityEngine.Object.FindObjectOfType<cameraFollowPlayer>()?.transform.position.x ?? 0f)
            + " life=" + (grid == null ? 0 : grid.GetPixels().Count(c => c == Color.white))
            + " fallingBoxes=" + GameObject.FindGameObjectsWithTag("FallingKillBlock").Length
            + (background == null ? "" : " background=" + F(background.transform.position.x) + "/" + F(background.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x))
            + " timeScale=" + F(Time.timeScale);
    }

    /// <summary>
    /// Makes an element template outside the scene and returns its element component. Instantiating
    /// that component later returns the matching component of the copy.
    /// </summary>
    static element Shape(string name, Color color)
    {
        GameObject piece = new GameObject(name) { tag = "element" };
        piece.AddComponent<SpriteRenderer>().color = color;
        piece.AddComponent<Rigidbody2D>();
        piece.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        element e = piece.AddComponent<element>();
        e.lineMat = Blank();
        EngineHost.Prefab(piece);
        return e;
    }

    /// <summary>The floor ends under the last triangle's neighbour, so that one falls past it.</summary>
    static void Shapes()
    {
        Spawn_Manager spawner = new GameObject("Spawn_Manager").AddComponent<Spawn_Manager>();
        spawner.SquPrefab = Shape("Square", Color.white);
        spawner.TriPrefab = Shape("Triangle", new Color(0f, 1f, 0f, 1f));
        spawner.CirPrefab = Shape("Circle", new Color(1f, 0f, 0f, 1f));
        // The floor spans x -0.5 to 1.45 and its top is at y -0.5 (centre 0.475 ± 0.975, and -1 +
        // 0.5).
        Box("Floor", "Untagged", 0.475f, -1f, 1.95f, 1f);
        GameObject shot = new GameObject("Shootingparticle");
        shot.transform.position = new Vector3(0f, 3f, 0f);
        shot.AddComponent<Shootingparticle>();
    }

    static string ShapesStatus()
    {
        // The overloaded == treats a destroyed projectile as null, so it prints gone.
        Shootingparticle shot = UnityEngine.Object.FindObjectOfType<Shootingparticle>();
        // Elements are listed in the order they were made, each with its colour and its
        // LineRenderer point count.
        return string.Join(" ", UnityEngine.Object.FindObjectsOfType<element>().Select(e =>
                e.name + "=" + e.GetComponent<SpriteRenderer>().color + "/" + e.GetComponent<LineRenderer>().positionCount))
            + " projectile=" + (shot == null ? "gone" : F(shot.transform.position.x));
    }

    static void Menu()
    {
        AddUIManager();
        // The mixer is a fresh AudioMixer, and MenuStatus reads back its musicVol and sfxVol.
        new GameObject("AudioLevels").AddComponent<SetAudioLevels>().mainMixer = new AudioMixer();
        new GameObject("Quit").AddComponent<QuitApplication>();
        GameObject checker = new GameObject("EventSystemChecker");
        checker.AddComponent<EventSystemChecker>();
        checker.AddComponent<DontDestroy>();
    }

    static string MenuStatus()
    {
        UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager>();
        // With no SetAudioLevels, the null-conditional calls are skipped and both volumes print
        // 0.00.
        AudioMixer mixer = UnityEngine.Object.FindObjectOfType<SetAudioLevels>()?.mainMixer;
        float music = 0f, sfx = 0f;
        mixer?.GetFloat("musicVol", out music);
        mixer?.GetFloat("sfxVol", out sfx);
        // The UIManager part is dropped entirely when there is no UIManager; timeScale, volumes
        // and the EventSystem count always print.
        return (ui == null ? "" : "volume=" + F(ui.GetComponent<AudioSource>().volume) + " alpha=" + F(ui.rend.material.color.a)
                + " gui=" + OnOff(ui.gui) + " about=" + OnOff(ui.aboutPanel) + " controls=" + OnOff(ui.controlPanel) + " ")
            + "timeScale=" + F(Time.timeScale) + " musicVol=" + F(music) + " sfxVol=" + F(sfx)
            + " eventSystems=" + UnityEngine.Object.FindObjectsOfType<EventSystem>().Length;
    }
}
