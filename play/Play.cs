// The start: does the Unity engine's part for the scripts in src/. It builds the scenes MENU and
// "Gold Miner" as the editor would, runs their frames, and turns typed lines into key presses and clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Play
{
    // The claw's pivot, the rope's length at y scale 1, how near the hook must come to touch an
    // item, and the field's edges.
    static readonly Vector3 Pivot = new Vector3(0, 3.5f, 0);
    static readonly FieldInfo[] Texts = typeof(Game).GetFields().Where(f => f.FieldType == typeof(Text)).ToArray();
    const float Rope = 2, Reach = 0.4f, Side = 8.9f, Bottom = -5;

    public string scene;
    public MonoBehaviour script;
    public Game game;
    GameObject hook, tip, bg;
    Collider2D hookCollider;
    readonly List<GameObject> panels = new List<GameObject>();
    readonly HashSet<Collider2D> touching = new HashSet<Collider2D>();
    readonly Dictionary<destroy, int> shownSince = new Dictionary<destroy, int>();
    int frame;

    public static void Main()
    {
        var play = new Play();
        Console.WriteLine(play.Show());
        for (string line; !Application.quitting && (line = Console.ReadLine()) != null;)
            Console.WriteLine(play.Type(line));
    }

    public Play()
    {
        Application.quitting = false;
        Load("MENU");
    }

    // `down` presses the down arrow for the next frame, a number runs that many frames, and any
    // other word clicks the public method of that name on the scene's script.
    public string Type(string line)
    {
        var word = line.Trim();
        if (word == "down")
            Input.keysDown.Add(KeyCode.DownArrow);
        else if (int.TryParse(word, out var frames))
            for (var i = 0; i < frames && !Application.quitting; i++)
                Frame();
        else if (script.GetType().GetMethod(word, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, System.Type.EmptyTypes) is MethodInfo button)
        {
            button.Invoke(script, null);
            LoadAsked();
        }
        else
            return $"no button or pointer event named '{word}' in {scene}";
        return Show();
    }

    void Frame()
    {
        Time.deltaTime = 1 / 60f;
        foreach (var o in GameObject.scene.ToArray())
            if (o.activeSelf)
                o.SendMessage("Update");
        Input.keysDown.Clear();
        if (game != null)
            Physics();
        frame++;
        LoadAsked();
    }

    // The tip follows the rope's end; the hook's touches are sent as triggers; a blast's animation
    // ends half a second after it shows.
    void Physics()
    {
        tip.transform.position = At(game.transform.eulerAngles.z, Rope * game.shengzi.transform.localScale.y);
        var h = hook.transform.position;
        foreach (var c in Object.FindObjectsOfType<Collider2D>())
        {
            var d = c.transform.position - h;
            var touch = c.gameObject == bg ? Math.Abs(h.x) > Side || h.y < Bottom
                : c != hookCollider && d.x * d.x + d.y * d.y < Reach * Reach;
            if (!touch)
                touching.Remove(c);
            else if (touching.Add(c))
            {
                hook.SendMessage("OnTriggerEnter2D", c);
                c.gameObject.SendMessage("OnTriggerEnter2D", hookCollider);
            }
        }
        foreach (var blast in Object.FindObjectsOfType<destroy>())
            if (!shownSince.TryAdd(blast, frame) && frame - shownSince[blast] >= 30)
                blast.des();
    }

    static Vector3 At(float angle, float distance)
    {
        var a = angle * MathF.PI / 180;
        return new Vector3(Pivot.x + distance * MathF.Sin(a), Pivot.y - distance * MathF.Cos(a), 0);
    }

    void LoadAsked()
    {
        if (SceneManager.asked != null)
            Load(SceneManager.asked);
    }

    void Load(string name)
    {
        SceneManager.asked = null;
        foreach (var o in GameObject.scene.ToArray())
            Object.Destroy(o);
        panels.Clear();
        touching.Clear();
        shownSince.Clear();
        game = null;
        scene = name;
        if (name == "MENU")
        {
            var menu = new GameObject("MENU").AddComponent<MENU>();
            script = menu;
            menu.ScreenPanel = Panel("ScreenPanel");
            menu.HelpPanel = Panel("HelpPanel");
        }
        else
            BuildGame();
        foreach (var o in GameObject.scene.ToArray())
            o.SendMessage("Awake");
        foreach (var o in GameObject.scene.ToArray())
            o.SendMessage("Start");
    }

    GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panels.Add(panel);
        return panel;
    }

    void BuildGame()
    {
        var pivot = new GameObject("Game");
        pivot.transform.position = Pivot;
        script = game = pivot.AddComponent<Game>();
        game.shengzi = new GameObject("shengzi");
        tip = new GameObject("Nullgameobj");
        hook = new GameObject("gouzi");
        tip.transform.position = hook.transform.position = At(0, Rope);
        hookCollider = hook.AddComponent<Collider2D>();
        hook.AddComponent<gouzi>().Nullgameobj = tip.transform;
        bg = new GameObject("game_bg");
        bg.AddComponent<Collider2D>();

        Item<rock>(0, 4);
        Item<zuanshi>(10, 5);
        Item<kuangjin>(20, 4.5f);
        Item<Sjinkuang>(28, 6);
        Item<zuanshi>(36, 6.5f);
        Item<Mjinkuang>(46, 5);
        Item<kuangjin>(-20, 6);
        Item<Mjinkuang>(-34, 4.5f);
        Item<Sjinkuang>(-50, 5.5f);
        Item<Mouse>(25, 7.5f);

        foreach (var f in Texts)
            f.SetValue(game, new Text { text = "" });
        game.sourcetext.text = game.shopgoldtext.text = "0";
        game.timetext.text = "60";
        game.dalitext.text = game.boomtext.text = game.timeyaotext.text = "2";
        game.GameoverPanel = Panel("GameoverPanel");
        game.WingamePanel = Panel("WingamePanel");
        game.ShopPanel = Panel("ShopPanel");
        game.ShopPanel.SetActive(false);
        // The blast is a prefab: it lies outside the scene until Instantiate copies it in.
        game.Booma = new GameObject("Booma");
        game.Booma.AddComponent<destroy>();
        GameObject.scene.Remove(game.Booma);
        game.Goutran = new GameObject("Goutran");
        game.Goutran.transform.position = At(0, Rope);
    }

    void Item<T>(float angle, float distance) where T : GameBehaviour, new()
    {
        var item = new GameObject(typeof(T).Name);
        item.transform.position = At(angle, distance);
        item.AddComponent<Collider2D>();
        typeof(T).GetField("gouzi").SetValue(item.AddComponent<T>(), hook);
    }

    // What the screen shows: the scene, the window, the panels that show, and in the game its
    // texts, the claw, and every item and blast with its position and its angle from the pivot.
    public string Show()
    {
        var s = new StringBuilder($"{scene}  window {Screen.width}x{Screen.height}  panels:");
        foreach (var panel in panels.Where(p => p.activeSelf))
            s.Append(' ').Append(panel.name);
        if (game == null)
            return s.ToString();
        s.Append('\n');
        foreach (var f in Texts)
            s.Append($"{f.Name}={((Text)f.GetValue(game)).text.Trim()}  ");
        var z = game.transform.eulerAngles.z;
        s.Append($"\nclaw {game.GameState} angle {(z > 180 ? z - 360 : z):0.0} rope {game.shengzi.transform.localScale.y:0.00}");
        foreach (var c in Object.FindObjectsOfType<GameBehaviour>().Where(b => !(b is gouzi)).Concat<Component>(Object.FindObjectsOfType<destroy>()))
        {
            var p = c.transform.position;
            s.Append($"\n  {c.gameObject.name} at ({p.x:0.00}, {p.y:0.00}) angle {MathF.Atan2(p.x - Pivot.x, Pivot.y - p.y) * 180 / MathF.PI:0.0}");
        }
        return s.ToString();
    }
}
