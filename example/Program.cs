// Plays the Unity engine's part for the game: fills the build settings' scenes in code, runs the
// frames, turns typed lines into touches and button presses, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Reset to null before each scene is filled, so a press in the Loading scene finds none. The
/// Menu's GameManager sits on an inactive object, so the player loop never starts or updates it,
/// yet a press still calls its methods.
/// </summary>
public static class Program
{
    public static GameManager manager;
    public static GameObject hand;
    /// <summary>
    /// Texts and marked objects of the current scene that Print reports; both are emptied before
    /// each scene is filled.
    /// </summary>
    static readonly List<Text> texts = new();
    static readonly List<GameObject> shown = new();

    /// <summary>
    /// Scenes take build indexes in the order they are added: 0 Menu, 1 Loading, 2 Level1, 3
    /// Level2.
    /// </summary>
    static Program()
    {
        Scene("Menu", () => manager = Add("GameManager", active: false).AddComponent<GameManager>());
        Scene("Loading", () =>
        {
            Loading loading = Add("Loading").AddComponent<Loading>();
            loading.frasi = new List<string>();
            loading.phraseText = Label("Phrase");
        });
        Scene("Level1", () => Level(Prop.PropType.Food, Prop.PropType.Hammer));
        Scene("Level2", () => Level(Prop.PropType.Tap, Prop.PropType.Tape, Prop.PropType.Food));
    }

    public static void Main()
    {
        // LoadScene only marks the scene as pending, so Open runs a frame whose end fills the
        // scene; its behaviours start on the following frame.
        Open(0);
        // The empty first line makes the first pass only print the opened scene; ReadLine gives
        // null when input ends.
        for (string line = ""; line != null; line = Console.ReadLine())
        {
            Do(line);
            Print();
        }
    }

    public static void Open(int buildIndex)
    {
        SceneManager.LoadScene(buildIndex);
        Frame();
    }

    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            case null:
                break;
            case "tap" or "drag" when w.Length == 3:
                TouchPhase phase = w[0] == "tap" ? TouchPhase.Began : TouchPhase.Moved;
                // The touch lasts one frame, as the player loop clears it at the frame's end; 540
                // 960 is the camera's centre.
                Input.touches.Add(new Touch { position = new Vector2(Number(w[1]), Number(w[2])), phase = phase });
                Frame();
                break;
            case "wait" when w.Length == 2:
                // Runs S times 30 frames, rounded: wait 0.1 gives 3 frames, wait 0.01 rounds 0.3
                // down to none, and a negative S runs none.
                for (int i = (int)Math.Round(Number(w[1]) * 30); i > 0; i--)
                {
                    Frame();
                }
                break;
            case "press" when w.Length == 2 && new[] { "NewGame", "Replay", "Nextlevel", "Quit" }.Contains(w[1]):
                if (manager == null)
                {
                    Console.WriteLine("This scene has no GameManager.");
                    break;
                }
                // Calls the public GameManager method of that name with no arguments; the frame
                // after lets any scene load it asks for take effect.
                typeof(GameManager).GetMethod(w[1]).Invoke(manager, null);
                Frame();
                break;
            default:
                Console.WriteLine("Lines: tap X Y, drag X Y, wait S, press NewGame|Replay|Nextlevel|Quit");
                break;
        }
    }

    static void Frame() => PlayerLoop.RunFrame(1f / 30);
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// The wrapper clears the lists and the manager before fill, so Print and press see only the
    /// new scene.
    /// </summary>
    static void Scene(string name, Action fill)
    {
        SceneManager.buildSettings.Add((name, () =>
        {
            texts.Clear();
            shown.Clear();
            manager = null;
            fill();
        }));
    }

    static void Level(params Prop.PropType[] props)
    {
        Add("Main Camera", tag: "MainCamera").AddComponent<Camera>();
        Add("Touch").AddComponent<TouchComponent>();
        foreach (Tool.ToolType type in Enum.GetValues<Tool.ToolType>())
        {
            // One tool per ToolType along y -4, 1.5 units apart from x -2.25: index 0 at -2.25,
            // index 1 at -0.75.
            GameObject tool = Add(type + " tool", -2.25f + 1.5f * (int)type, -4, "Tool", show: true);
            tool.AddComponent<Collider2D>();
            tool.AddComponent<Tool>().Tipo = type;
        }
        for (int i = 0; i < props.Length; i++)
        {
            // Props stand at x 0 from y 2 down in steps of 2, so three props sit at y 2, 0 and -2.
            GameObject prop = Add(props[i] + " prop", 0, 2 - 2 * i, "Prop", show: true);
            prop.AddComponent<Collider2D>();
            prop.AddComponent<SpriteRenderer>();
            prop.AddComponent<Prop>().Tipo = props[i];
        }
        foreach (float x in new[] { -2.5f, 2.5f })
        {
            Collider2D wall = Add("Wall", x, 1).AddComponent<Collider2D>();
            wall.size = new Vector2(0.5f, 8);
            // Walls span y -3 to 5; only the left is a trigger, so props get OnTriggerEnter2D from
            // it and OnCollisionEnter2D from the right.
            wall.isTrigger = x < 0;
        }
        hand = Add("Hand", show: true);
        hand.AddComponent<drag>();
        manager = Add("GameManager").AddComponent<GameManager>();
        manager.TimerText = Label("Timer");
        manager.menu = Add("Menu", active: false);
        manager.menuText = Label("Menu text").gameObject;
        manager.nextButton = Add("Next button");
    }

    /// <summary>
    /// The load replaces the scene's object list just before fill, so each new object belongs to
    /// the scene being built.
    /// </summary>
    static GameObject Add(string name, float x = 0, float y = 0, string tag = "Untagged", bool active = true, bool show = false)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector3(x, y, 0);
        o.SetActive(active);
        if (show)
        {
            shown.Add(o);
        }
        return o;
    }

    static Text Label(string name)
    {
        Text text = Add(name).AddComponent<Text>();
        texts.Add(text);
        return text;
    }

    static void Print()
    {
        Console.WriteLine("== " + SceneManager.GetActiveScene().name);
        foreach (Text text in texts.Where(t => t.text != ""))
        {
            Console.WriteLine(text.text);
        }
        foreach (GameObject o in shown.Where(o => o.activeSelf))
        {
            Vector3 p = o.transform.position;
            string flipped = o.GetComponent<SpriteRenderer>()?.flipX == true ? " flipped" : "";
            Console.WriteLine(FormattableString.Invariant($"{o.name} ({p.x:0.##}, {p.y:0.##}){flipped}"));
        }
        if (manager?.menu?.activeSelf == true)
        {
            Console.WriteLine("Buttons: Replay" + (manager.nextButton.activeSelf ? ", Next" : "") + ", Quit");
        }
    }
}
