// The host's part of Unity for this game: builds each scene's objects in code (blank placeholders
// for art), calls Awake, Start and Update, loads the scene asked for after the frame, and turns
// typed lines into clicks and keys. Each frame lasts 0.02 s times Time.timeScale.
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// All of this state is static and shared by the whole run; Load empties the per-scene lists, so
/// values meant to outlive a scene sit in PlayerPrefs or in static fields of the scripts.
/// </summary>
public static class Host
{
    /// <summary>
    /// NonPublic lets Call reach private Awake, Start and Update methods and lets Build set private
    /// serialized fields.
    /// </summary>
    private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    /// <summary>
    /// Kept in build order, which is also the order of Awake, Start and Update; destroyed entries
    /// stay in the list and compare equal to null, so every loop over it checks.
    /// </summary>
    public static readonly List<MonoBehaviour> scripts = new();
    private static readonly List<GameObject> switches = new();
    /// <summary>
    /// Closures that State calls when it prints, so they read live values of the current scene's
    /// objects.
    /// </summary>
    private static readonly List<Func<string>> shown = new();
    private static Slider slider;
    public static string scene;

    public static void Main()
    {
        // Makes number parsing and printing use '.' on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load("Intro");
        Console.WriteLine(State());
        while (!Application.quitRequested && Console.ReadLine() is { } line)
        {
            Console.WriteLine(!Run(line) ? $"unknown: {line}" : Application.quitRequested ? "quit" : State());
        }
    }

    /// <summary>
    /// One typed line: wait S, slider V, click NAME or key KEY, then its frames. False when the
    /// line is unknown and skipped.
    /// </summary>
    public static bool Run(string line)
    {
        // Only the first space splits, so the name after click or key keeps its inner spaces; an
        // empty line gives no words and falls to default.
        var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        var arg = words.Length > 1 ? words[1] : "";
        var frames = 1;
        switch (words.FirstOrDefault())
        {
            case "wait" when float.TryParse(arg, CultureInfo.InvariantCulture, out var seconds):
                // For example "wait 3.5" runs 175 frames; the count ignores timeScale, so while
                // paused those frames pass no game time, and a negative wait runs none.
                frames = (int) Math.Round(seconds / 0.02f);
                break;
            case "slider" when slider != null && float.TryParse(arg, CultureInfo.InvariantCulture, out var value):
                // The slider's On Value Changed calls savedices.
                slider.value = value;
                // Done by hand because Slider has no value-changed event here; the slider and the
                // Scenemanager exist only together, in Inicio.
                scripts.OfType<Scenemanager>().First().savedices();
                break;
            // Click acts inside the guard; when nothing matches, the line falls to default and no
            // frame runs.
            case "click" when Click(arg):
                break;
            case "key" when Enum.TryParse(arg, out KeyCode key):
                Input.down.Add(key);
                break;
            default:
                return false;
        }
        // Every command but wait runs exactly one frame, so a scene asked for by a click is
        // already loaded when Run returns.
        for (var i = 0; i < frames; i++)
        {
            Frame();
        }
        return true;
    }

    /// <summary>
    /// A public method of a live script in the scene, else the Button whose GameObject has the name.
    /// </summary>
    private static bool Click(string name)
    {
        foreach (var script in scripts)
        {
            // Only public parameterless methods declared on the script's own type count, not
            // inherited ones such as GetComponent; the first script in build order wins.
            var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (script != null && method != null)
            {
                method.Invoke(script, null);
                return true;
            }
        }
        // A Button's name equals its GameObject's because AddComponent copies it; a button with no
        // listeners still counts as clicked.
        var button = SceneManager.objects.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == name);
        button?.onClick.Invoke();
        return button != null;
    }

    public static void Frame()
    {
        // With timeScale 0 deltaTime is 0, yet Update still runs, so a paused game still reads
        // keys.
        Time.deltaTime = 0.02f * Time.timeScale;
        foreach (var script in scripts)
        {
            if (script != null) Call(script, "Update");
        }
        // Cleared only after all Updates, so every script sees a pressed key in the same frame.
        Input.down.Clear();
        // Deferred to the frame's end, so the remaining Updates of this frame still run in the old
        // scene.
        if (SceneManager.sceneToLoad != null) Load(SceneManager.sceneToLoad);
    }

    /// <summary>
    /// Destroys the objects of the scene, then builds the new one.
    /// </summary>
    public static void Load(string name)
    {
        // Copied first because Destroy removes from SceneManager.objects; destroyed scripts then
        // compare equal to null wherever they are still referenced, such as in static fields.
        SceneManager.objects.ToList().ForEach(Object.Destroy);
        // Cleared before Build, so a LoadScene made during the new scene's Awake or Start survives
        // and loads at the end of the next frame.
        SceneManager.sceneToLoad = null;
        scripts.Clear();
        switches.Clear();
        shown.Clear();
        slider = null;
        scene = name;
        Add(Build(name));
    }

    /// <summary>
    /// Awake for every added script, then Start for each one that is not destroyed.
    /// </summary>
    public static void Add(MonoBehaviour[] added)
    {
        scripts.AddRange(added);
        // Awake has no null check, so it runs even on a script that an earlier Awake destroyed;
        // Start runs only on the survivors.
        foreach (var script in added) Call(script, "Awake");
        foreach (var script in added)
        {
            if (script != null) Call(script, "Start");
        }
    }

    private static void Call(MonoBehaviour script, string method) => script.GetType().GetMethod(method, Members)?.Invoke(script, null);

    /// <summary>
    /// Tests also call this without Load, to put a second copy of a scene beside the first.
    /// </summary>
    public static MonoBehaviour[] Build(string name)
    {
        switch (name)
        {
            case "Intro":
                var camera = new GameObject("Main Camera").AddComponent<gravity>();
                camera._texto = Switch("texto");
                shown.Add(() => $"camera rotation {camera.transform.eulerAngles}");
                return new MonoBehaviour[] { camera };
            case "Inicio":
                slider = new GameObject("Slider").AddComponent<Slider>();
                slider.value = 2;
                var labels = new[] { "Text", "Text2" }.Select(n => new GameObject(n).AddComponent<Text>()).ToArray();
                var menu = new GameObject("Scenemanager").AddComponent<Scenemanager>();
                // Unity's serializer fills the private [SerializeField] fields.
                foreach (var (field, value) in new (string, object)[] { ("dicesSlider", slider), ("_text", labels[0]), ("_text2", labels[1]) })
                {
                    // Names must match Scenemanager's private fields; GetField returns null for a
                    // missing one and SetValue then throws.
                    typeof(Scenemanager).GetField(field, Members).SetValue(menu, value);
                }
                shown.Add(() => $"slider {slider.value} | labels '{labels[0].text}' '{labels[1].text}'");
                return new MonoBehaviour[] { menu };
            case "Board_story":
                var pool = new GameObject("Pool_dados").AddComponent<Pool_dados>();
                pool.preg_ind = Switch("preg_ind");
                pool.preg_grup = Switch("preg_grup");
                pool.ind = Switch("ind");
                pool.grup = Switch("grup");
                pool.ver = Switch("ver");
                pool.board = Enumerable.Range(0, 3).Select(i => Switch($"board{i}")).ToList();
                // Prefabs the pool copies; tests expect dado0 to dado5 in the six-die modes and
                // dado6 or dado7 in the others.
                pool.Listhoroscopo = Enumerable.Range(0, 8).Select(i => new GameObject($"dado{i}")).ToList();
                pool.Listhoroscopo.ForEach(prefab => prefab.AddComponent<Rigidbody>());
                var textures = new GameObject("texturemanager").AddComponent<texturemanager>();
                textures.text2d = Enumerable.Range(0, 3).Select(i => new Texture2D { name = $"fondo{i}" }).ToList();
                textures.lay_fondo = new TerrainLayer { name = "terreno" };
                shown.Add(() => $"terrain texture {textures.lay_fondo.diffuseTexture?.name}");
                var pause = new GameObject("Preguntas").AddComponent<Preguntas>();
                pause.pauseMenu = Switch("pauseMenu");
                pause.exitButton = new GameObject("exitButton").AddComponent<Button>();
                return new MonoBehaviour[] { pool, textures, pause, new GameObject("Resultado_manager").AddComponent<Resultado_manager>() };
            default:
                // A scene asked for by LoadScene is built at the end of a Frame, so an unknown
                // name throws out of Run and Main.
                throw new ArgumentException($"no scene {name}");
        }
    }

    private static GameObject Switch(string name)
    {
        var switched = new GameObject(name);
        switches.Add(switched);
        return switched;
    }

    public static string State()
    {
        var lines = new List<string>
        {
            $"scene {scene} | Game \"{PlayerPrefs.GetString("Game")}\" | Dados {PlayerPrefs.GetFloat("Dados")}",
            "objects: " + string.Join(", ", switches.Select(g => $"{g.name} {(g.activeSelf ? "on" : "off")}")),
        };
        // The overloaded != treats a pool destroyed with its scene as null, so dice lines appear
        // only on a live board.
        var pool = Pool_dados.SharedInstance;
        if (pool != null)
        {
            // Force and torque are sums of everything the die has received.
            lines.AddRange(pool.Listdados.Select(d => $"{d.name} at {d.transform.position}, force {d.GetComponent<Rigidbody>().force}, torque {d.GetComponent<Rigidbody>().torque}"));
        }
        lines.AddRange(shown.Select(line => line()));
        lines.Add($"gravity {Physics.gravity} | timeScale {Time.timeScale} | cursor {(Cursor.visible ? "visible" : "hidden")} {Cursor.lockState}");
        return string.Join("\n", lines);
    }
}
