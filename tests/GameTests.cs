/*
 * Plays the game through Host.Run lines and direct Load, Build and Add calls, then checks active
 * states, PlayerPrefs, Physics.gravity, Time, Cursor and Application.quitRequested. Every test
 * first loads the scene it needs; Board reaches the board through the menu by moving the slider
 * and clicking a mode button, and CaptureLog catches what Debug.LogError writes. Gravity, cursor,
 * PlayerPrefs and the redirected error stream carry over from one test to the next.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The game played through the example's scenes and frame loop. The engine's state is static, so
/// all tests stay in this one class and run one after another.
/// </summary>
public class GameTests
{
    // A fresh run of the game: time runs and no quit is asked yet.
    public GameTests()
    {
        // A test that ends paused would otherwise give every frame of the next test a deltaTime of
        // 0.
        Time.timeScale = 1;
        Application.quitRequested = false;
    }

    private static void Play(params string[] lines)
    {
        // The line is the failure message, naming the first line Run rejected.
        foreach (var line in lines) Assert.True(Host.Run(line), line);
    }

    private static Pool_dados Board(string button, string slider = "2")
    {
        Host.Load("Inicio");
        // The click's one frame ends with Host.Load building Board_story, so the pool read next is
        // the new one.
        Play($"slider {slider}", $"click {button}");
        Assert.Equal("Board_story", Host.scene);
        return Pool_dados.SharedInstance;
    }

    private static StringWriter CaptureLog()
    {
        var log = new StringWriter();
        // The redirect stays in place for later tests too.
        Console.SetError(log);
        return log;
    }

    [Fact]
    public void IntroShowsTextDropsTiltsOnceAndLoadsInicio()
    {
        // Nonzero first, to show that the intro zeroes it on loading.
        Physics.gravity = new Vector3(0, -1, 0);
        Host.Load("Intro");
        var camera = Host.scripts.OfType<gravity>().Single();
        Assert.Equal(new Vector3(0, 0, 0), Physics.gravity);
        Assert.False(camera._texto.activeSelf);
        // 175 frames, so 3.5 s into the intro.
        Play("wait 3.5");
        Assert.True(camera._texto.activeSelf);
        Assert.Equal(new Vector3(0, 0, 0), Physics.gravity);
        Play("wait 2");
        Assert.Equal(new Vector3(0, -9.8f, 0), Physics.gravity);
        // Now 9.5 s in; the checks at 14.5 s show the 42 degree tilt about x happens only once.
        Play("wait 4");
        Assert.Equal(new Vector3(42, 0, 0), camera.transform.eulerAngles);
        Assert.False(camera._texto.activeSelf);
        Play("wait 5");
        Assert.Equal(new Vector3(42, 0, 0), camera.transform.eulerAngles);
        Assert.False(camera._texto.activeSelf);
        Assert.Equal("Intro", Host.scene);
        // The intro asks for Inicio between 14.5 and 15.5 s, and the load happens at the end of
        // that frame.
        Play("wait 1");
        Assert.Equal("Inicio", Host.scene);
    }

    [Fact]
    public void SliderStoresItsValueAndLabelsShowTheWholePart()
    {
        // Storing 6 first shows that loading the menu overwrites it with the slider's starting 2.
        PlayerPrefs.SetFloat("Dados", 6);
        Host.Load("Inicio");
        Assert.Equal(2, PlayerPrefs.GetFloat("Dados"));
        Play("slider 4.7");
        Assert.Equal(4.7f, PlayerPrefs.GetFloat("Dados"));
        // Both labels show the whole part, 4, of 4.7.
        Assert.Contains("labels ' 4 ' ' 4 '", Host.State());
    }

    // Each mode button stores its mode, and the board, buttons, dice and background follow it.
    [Theory]
    [InlineData("lanzardados", "numeros", 3.9f, 0, false, "dado6 dado6 dado6", "fondo0")]
    [InlineData("lanzardadosN", "numerosN", 3.9f, 0, false, "dado7 dado7 dado7", "fondo2")]
    [InlineData("Horoscopo", "horoscopo", 6f, -1, false, "dado0 dado1 dado2 dado3 dado4 dado5", "fondo1")]
    [InlineData("BolaCristal", "cristal", 6f, 1, false, "dado0 dado1 dado2 dado3 dado4 dado5", "fondo2")]
    [InlineData("StoryTeller", "story", 6f, 2, false, "dado0 dado1 dado2 dado3 dado4 dado5", "fondo2")]
    [InlineData("autoconocimiento", "conoce", 2f, 0, true, "dado7 dado7", "fondo2")]
    public void EachModeSetsUpItsBoard(string button, string game, float dados, int board, bool conoce, string dice, string texture)
    {
        var log = CaptureLog();
        // At 3.9 the number modes store 3.9 yet throw three dice, while the other modes store
        // fixed counts, 6 or 2.
        var pool = Board(button, "3.9");
        Assert.Equal(game, PlayerPrefs.GetString("Game"));
        Assert.Equal(dados, PlayerPrefs.GetFloat("Dados"));
        // A board of -1 means no board is active, as for horoscopo.
        Assert.Equal(Enumerable.Range(0, 3).Select(i => i == board), pool.board.Select(b => b.activeSelf));
        // The two question panels start off in every mode; ind, grup and ver start on only for
        // conoce.
        Assert.Equal(new[] { false, false, conoce, conoce, conoce },
            new[] { pool.preg_ind, pool.preg_grup, pool.ind, pool.grup, pool.ver }.Select(g => g.activeSelf));
        // Dice keep their prefab's name, since Instantiate copies it.
        Assert.Equal(dice, string.Join(" ", pool.Listdados.Select(d => d.name)));
        Assert.Equal(texture, texturemanager.SharedInstance.lay_fondo.diffuseTexture.name);
        Assert.Contains(game, log.ToString());
    }

    [Fact]
    public void EachDieIsThrownFromTheBoardArea()
    {
        // Six dice even though the slider is left at 2.
        foreach (var die in Board("StoryTeller").Listdados)
        {
            var position = die.transform.position;
            var body = die.GetComponent<Rigidbody>();
            Assert.InRange(position.x, 2.5f, 17.5f);
            Assert.Equal(1.5f, position.y);
            Assert.InRange(position.z, 2.5f, 17.5f);
            // The whole values and the upper bounds one under 150, 600 and 360 fit the int
            // Random.Range, which never returns max.
            Assert.InRange(body.force.x, -150, 149);
            Assert.InRange(body.force.y, 300, 599);
            Assert.InRange(body.force.z, -150, 149);
            foreach (var part in new[] { body.torque.x, body.torque.y, body.torque.z }) Assert.InRange(part, 0, 359);
            foreach (var part in new[] { body.force.x, body.force.y, body.force.z, body.torque.x, body.torque.y, body.torque.z })
            {
                Assert.Equal(MathF.Round(part), part);
            }
        }
    }

    [Fact]
    public void QuestionPanelsExcludeEachOther()
    {
        var pool = Board("autoconocimiento");
        bool[] Panels() => new[] { pool.preg_ind.activeSelf, pool.preg_grup.activeSelf };
        // Each panel button shows its own panel and hides the other.
        Play("click preguntas_grup");
        Assert.Equal(new[] { false, true }, Panels());
        Play("click preguntas_ind");
        Assert.Equal(new[] { true, false }, Panels());
        Play("click preguntas_grup");
        Assert.Equal(new[] { false, true }, Panels());
        Play("click ver_dados");
        Assert.Equal(new[] { false, false }, Panels());
    }

    [Fact]
    public void BackToTheMenuAndAnotherModeGivesAFreshBoard()
    {
        var first = Board("lanzardados");
        var oldDice = first.Listdados;
        // Going back destroys the board's objects, so the old dice compare equal to null.
        Play("click goinicio");
        Assert.Equal("Inicio", Host.scene);
        Assert.All(oldDice, die => Assert.True(die == null));
        Play("click Horoscopo");
        // SharedInstance now names the new board's pool, not the destroyed one.
        var second = Pool_dados.SharedInstance;
        Assert.True(second != null);
        Assert.NotSame(first, second);
        Assert.Equal(6, second.Listdados.Count(die => die != null));
    }

    [Fact]
    public void EscapePausesResumeRestartsAndExitQuits()
    {
        Board("StoryTeller");
        var pause = Host.scripts.OfType<Preguntas>().Single();
        // One frame with Escape down is enough to pause.
        Play("key Escape");
        Assert.True(pause.pauseMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Reached through Click as a public method of a script in the scene.
        Play("click ResumeGame");
        Assert.False(pause.pauseMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Pressed again after resuming: the cursor is freed, but the game does not quit.
        Play("key Escape");
        Assert.True(Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(Application.quitRequested);
        // Reaches the Button that Build named exitButton when no script declares a public method
        // of that name.
        Play("click exitButton");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuExitQuits()
    {
        Host.Load("Inicio");
        Play("click ExitGame");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ResultStaysWithTheFirstManager()
    {
        // Loaded directly, without the menu, so the mode in PlayerPrefs is whichever an earlier
        // test left.
        Host.Load("Board_story");
        var first = Resultado_manager.SharedInstance;
        Assert.Null(first.Amount);
        first.Amount = "5 y 3";
        // Build and Add without Load put a second board beside the first; its manager destroys
        // itself and SharedInstance keeps the first with its Amount.
        Host.Add(Host.Build("Board_story"));
        Assert.True(Host.scripts.OfType<Resultado_manager>().Last() == null);
        Assert.Same(first, Resultado_manager.SharedInstance);
        Assert.Equal("5 y 3", Resultado_manager.SharedInstance.Amount);
    }

    [Fact]
    public void ASecondPoolDestroysItselfAndMakesNoDice()
    {
        var first = Board("StoryTeller");
        var log = CaptureLog();
        // The second pool logs and destroys itself without making dice, while the first keeps its
        // six and stays SharedInstance.
        Host.Add(Host.Build("Board_story"));
        Assert.Contains("ya hay otro pool en pantalla", log.ToString());
        var second = Host.scripts.OfType<Pool_dados>().Last();
        Assert.True(second == null);
        Assert.Null(second.Listdados);
        Assert.Same(first, Pool_dados.SharedInstance);
        Assert.Equal(6, first.Listdados.Count);
        Assert.True(Host.scripts.OfType<texturemanager>().Last() == null);
    }
}
