/*
 * Runs the game in a terminal. Register gives SceneManager a builder for each scene, and Main
 * loads StartScene and then loops until Esc. Each pass gathers the keys pressed since the last
 * frame and hands them, with the real seconds elapsed, to SceneManager.Frame. It then redraws a
 * text picture of the scene. W, S and Space become key codes for the game's scripts, and a digit
 * clicks the active button with that number. Draw and Lane read only live objects, so the screen
 * follows whatever scene was loaded last.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The host's part that the engine's scene files would play: builds StartScene and GameScene from
/// the game's scripts, wired as their fields expect. Sprites are blank placeholders with a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // In Main this runs before any scene is loaded, while SceneManager.loaded is null, so the
        // template joins no scene. Draw never counts it as a stone, and it outlives reloads for
        // Instantiate to copy. At x = 0, Lane would otherwise count it in index 2.
        GameObject stone = new GameObject("stone");
        stone.AddComponent<SpriteRenderer>().sprite = Blank("stone");
        SceneManager.AddScene("StartScene", Title);
        SceneManager.AddScene("GameScene", () => Game(stone));
    }

    static void Title()
    {
        Button button = Make<Button>("Start");
        // The listener is StartGame on a Start behaviour made on the button's own object, so one
        // exists per build.
        button.onClick.AddListener(button.gameObject.AddComponent<Start>().StartGame);
    }

    static void Game(GameObject stone)
    {
        GameManager manager = Make<GameManager>("GameManager");
        manager.text = Label("text", "Time");
        manager.time = Make<TextMeshProUGUI>("time");
        manager.s = Label("s", "s");
        manager.score = Label("score", "Score");
        manager.num = Make<TextMeshProUGUI>("num");
        manager.ten = Label("ten", "pts");
        manager.clickspace = Label("clickspace", "Press Space to start");
        manager.resultBackground = new GameObject("resultBackground");
        manager.result = Make<TextMeshProUGUI>("result");
        manager.toStart = Make<Button>("Title");
        manager.toStart.onClick.AddListener(manager.toStart.gameObject.AddComponent<ToStart>().ToStartScene);
        manager.retry = Make<Button>("Retry");
        manager.retry.onClick.AddListener(manager.retry.gameObject.AddComponent<Retry>().RetryGame);

        // Stone1..Stone5 and Kid1..Kid5 share field names but no type, so they are wired as dynamic.
        dynamic[] stones = { Make<Stone1>("Stone1"), Make<Stone2>("Stone2"), Make<Stone3>("Stone3"), Make<Stone4>("Stone4"), Make<Stone5>("Stone5") };
        dynamic[] kids = { Sprited<Kid1>("Kid1", "idle"), Sprited<Kid2>("Kid2", "idle"), Sprited<Kid3>("Kid3", "idle"), Sprited<Kid4>("Kid4", "idle"), Sprited<Kid5>("Kid5", "idle") };
        // Index i pairs Kid(i+1) with Stone(i+1), and each kid gets its own blank sprite named
        // "stack", whose name Draw prints whenever a kid's renderer shows it.
        for (int i = 0; i < 5; i++)
        {
            stones[i].stonePrefab = stone;
            stones[i].gameManager = manager;
            kids[i].stoneScript = stones[i];
            kids[i].kid2 = Blank("stack");
            kids[i].gameManager = manager;
        }
        Oni oni = Sprited<Oni>("Oni", "oni");
        oni.onib = Blank("smash");
        oni.Stone1 = stones[0];
        oni.Stone2 = stones[1];
        oni.Stone3 = stones[2];
        oni.Stone4 = stones[3];
        oni.Stone5 = stones[4];
        oni.gameManager = manager;
    }

    static T Make<T>(string name) where T : Component, new()
    {
        // The GameObject constructor adds the object to the loaded list, so builders must run
        // inside LoadScene after it makes the fresh list.
        return new GameObject(name).AddComponent<T>();
    }

    static T Sprited<T>(string name, string sprite) where T : Component, new()
    {
        T behaviour = Make<T>(name);
        behaviour.gameObject.AddComponent<SpriteRenderer>().sprite = Blank(sprite);
        return behaviour;
    }

    static Text Label(string name, string words)
    {
        Text label = Make<Text>(name);
        label.text = words;
        return label;
    }

    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }
}

/// <summary>
/// Plays the scenes in a terminal at about 60 frames a second until Esc.
/// </summary>
static class Program
{
    static readonly Dictionary<ConsoleKey, KeyCode> keyCodes = new Dictionary<ConsoleKey, KeyCode>
    {
        [ConsoleKey.W] = KeyCode.W,
        [ConsoleKey.S] = KeyCode.S,
        [ConsoleKey.Spacebar] = KeyCode.Space
    };

    static void Main()
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Scenes.Register();
        SceneManager.LoadScene("StartScene");
        Stopwatch watch = Stopwatch.StartNew();
        string shown = null;
        while (true)
        {
            // A new list each frame: Frame replaces Input.down with it, so GetKeyDown holds only
            // in the frame a key arrived, and keys missing from keyCodes never reach the game.
            List<KeyCode> keys = new List<KeyCode>();
            while (Console.KeyAvailable)
            {
                ConsoleKeyInfo key = Console.ReadKey(true);
                // Looked up per key, since an earlier digit may have clicked a button that loaded
                // another scene.
                Button[] buttons = Object.FindObjectsOfType<Button>();
                // '1' gives 0 and '9' gives 8; a key with no character gives a negative value,
                // which the range check rejects.
                int digit = key.KeyChar - '1';
                if (key.Key == ConsoleKey.Escape)
                {
                    return;
                }
                else if (keyCodes.TryGetValue(key.Key, out KeyCode code))
                {
                    keys.Add(code);
                }
                else if (digit >= 0 && digit < buttons.Length)
                {
                    buttons[digit].onClick.Invoke(); // as a mouse click would
                }
            }
            // Real time since the last frame, sleep and drawing included; the first frame counts
            // from the stopwatch's start.
            float deltaTime = (float)watch.Elapsed.TotalSeconds;
            watch.Restart();
            SceneManager.Frame(deltaTime, keys.ToArray());
            string screen = Draw();
            // Clearing only on change keeps an unchanged screen from being wiped and rewritten
            // every frame.
            if (screen != shown)
            {
                Console.Clear();
                Console.Write(screen);
                shown = screen;
            }
            Thread.Sleep(16);
        }
    }

    // The active texts, each lane from the top with its kid's sprite, its pile and the Oni, then the
    // active buttons with their digits.
    static string Draw()
    {
        List<string> lines = new List<string>();
        lines.Add(string.Join(" ", Object.FindObjectsOfType<Component>().Select(c => (c as Text)?.text ?? (c as TextMeshProUGUI)?.text).Where(t => t != null)));
        SpriteRenderer[] sprites = Object.FindObjectsOfType<SpriteRenderer>();
        // StartScene has no sprites, so the lanes are skipped there; without the guard, First
        // would throw for the missing kids.
        for (int lane = 4; lane >= 0 && sprites.Length > 0; lane--)
        {
            string kid = sprites.First(r => r.gameObject.name == "Kid" + (lane + 1)).sprite.name;
            // A stone at x = -4 gives floor(3 / 3) = 1, so it counts on the line for Lane 2.
            int pile = sprites.Count(r => r.gameObject.name == "stone" && Lane(r) == lane);
            string oni = sprites.Where(r => r.gameObject.name == "Oni" && Lane(r) == lane).Select(r => "<- Oni (" + r.sprite.name + ")").FirstOrDefault();
            lines.Add($"Lane {lane + 1}  Kid{lane + 1} ({kid,-5})  {new string('#', pile),-10} {pile,2}  {oni}");
        }
        // Numbered in the order Main reads the buttons, so digit n clicks the one shown as [n].
        lines.Add(string.Join("  ", Object.FindObjectsOfType<Button>().Select((b, i) => $"[{i + 1}] {b.gameObject.name}")));
        lines.Add("W/S: move  Space: start/smash  digit: click  Esc: quit");
        return string.Join("\n", lines) + "\n";
    }

    // Piles stand at x = -7, -4, ... 5 and the Oni at x = -6, -3, ... 6.
    static int Lane(Component component)
    {
        // Adding 7 and dividing by 3 puts each pile and the Oni spot one unit to its right in one
        // band: -7 and -6 give 0, while 5 and 6 give 4.
        return (int)Math.Floor((component.transform.position.x + 7) / 3);
    }
}
