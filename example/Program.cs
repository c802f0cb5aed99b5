// The start: plays the engine's part for the game's scripts. It registers the project's assets and scenes
// (Scenes.cs), loads Menu, runs frames and reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Cinemachine;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Each simulated frame advances the engine by this many seconds, so Wait(1) runs 50 frames.
    /// </summary>
    const double FrameTime = 0.02;
    const string Help = "commands: press KEY, release KEY, click Component.Method [text], move x y, aim x y, hover N, wait SECONDS, screen";
    /// <summary>
    /// The slot that the last hover command hovered, kept so the next hover can end it first.
    /// </summary>
    static ItemSlotScript hovered;

    public static void Main()
    {
        // Both the current and the default thread cultures are set to invariant, so double.Parse,
        // float.Parse and Convert.ChangeType read "0.5" with a dot, and Screen prints numbers with
        // a dot, whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Start();
        // Each input line is one command, and the loop stops when ReadLine returns null at the end
        // of input.
        for (string line; (line = Console.ReadLine()) != null;) Run(line);
    }

    public static void Start()
    {
        Scenes.Register();
        Engine.Boot(typeof(Player).Assembly);
        SceneManager.LoadScene("Menu");
        // Runs 25 frames of the Menu scene before the first command is read.
        Wait(0.5);
    }

    public static void Run(string line)
    {
        // The split makes at most three parts, so the last part keeps its inner spaces: "click
        // Chat.Send hello there" gives click, Chat.Send and "hello there"; runs of spaces are
        // dropped.
        var w = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Missing arguments become empty strings, so a short command fails inside its handler, for
        // example int.Parse(""), and the catch reports it instead of indexing past the array.
        string a = w.Length > 1 ? w[1] : "", b = w.Length > 2 ? w[2] : "";
        try
        {
            // An empty or all-space line has no words, so FirstOrDefault gives null and the line
            // does nothing.
            switch (w.FirstOrDefault())
            {
                case null: break;
                case "press": InputSystem.Press(Binding(a)); break;
                case "release": InputSystem.Release(Binding(a)); break;
                case "click": Click(a, b); break;
                // Sets the position directly; with no spawned player, Instance is null and the
                // catch reports the error.
                case "move": Player.Instance.transform.position = Point(a, b); break;
                // Writes the pointer position, which PlayerHand normalizes into its aim direction.
                case "aim": Mouse.current.position.value = Point(a, b); break;
                case "hover": Hover(int.Parse(a)); break;
                case "wait": Wait(double.Parse(a)); break;
                case "screen": Console.Write(Screen()); break;
                default: Console.WriteLine(Help); break;
            }
        }
        catch (Exception e)
        {
            // Click calls its method through reflection, which wraps the method's own exception in
            // a TargetInvocationException; unwrapping it prints the game's message. Every failure
            // is printed and the loop carries on.
            Console.WriteLine($"{line}: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}");
        }
    }

    public static void Wait(double seconds)
    {
        // Runs only whole frames, seconds / FrameTime rounded down; the 1e-9 absorbs the error of
        // adding 0.02 repeatedly, so wait 0.1 runs 5 frames, not 4, and a wait below 0.02 runs
        // none.
        for (double t = FrameTime; t < seconds + 1e-9; t += FrameTime) Engine.Frame(FrameTime);
    }

    // A key name alone is a keyboard key; a mouse button takes its whole path, as <Mouse>/leftButton.
    static string Binding(string key) => key.StartsWith("<") ? key : "<Keyboard>/" + key;
    static Vector2 Point(string x, string y) => new Vector2(float.Parse(x), float.Parse(y));

    // Calls a public method of the first live component of that type, as a button or a field's event does.
    static void Click(string target, string text)
    {
        var names = target.Split('.');
        // Matches by the type's short name and takes the first match; if no component matches,
        // First throws and Run prints it.
        var component = Object.FindObjectsOfType<MonoBehaviour>().First(c => c.GetType().Name == names[0]);
        // An unknown method name gives null, so the next line throws; an overloaded name makes
        // GetMethod throw.
        var method = component.GetType().GetMethod(names[1]);
        var parameters = method.GetParameters();
        // One word for each parameter, with the last keeping the rest: a one-parameter method gets
        // "hello there" whole. Max(1, …) keeps the count valid for methods without parameters,
        // which ignore the text.
        var words = text.Split(' ', Math.Max(1, parameters.Length), StringSplitOptions.RemoveEmptyEntries);
        // Each word is converted to its parameter's type; a parameter with no word gets its
        // default value, or null if it has none.
        method.Invoke(component, parameters.Select((p, i) => i < words.Length ? Convert.ChangeType(words[i], p.ParameterType) : p.HasDefaultValue ? p.DefaultValue : null).ToArray());
    }

    static void Hover(int index)
    {
        // Ends the previous slot's hover first, so only one slot is hovered at a time.
        if (hovered) hovered.StopHover();
        // index counts children of the inventory's slotParent; an index out of range throws, and
        // Run reports it.
        hovered = Object.FindObjectOfType<InventoryScript>().slotParent.GetChild(index).GetComponent<ItemSlotScript>();
        hovered.Hover();
    }

    /// <summary>
    /// What the screen shows: the scene, shown panels, texts, plain images and sliders, the player, the
    /// entities and the inventory.
    /// </summary>
    public static string Screen()
    {
        var s = new StringBuilder($"== {SceneManager.GetActiveScene().name} {Time.time:0.00}s\n");
        // Every listing keeps only what Shown rates above zero, so faded-out panels and disabled
        // or inactive objects are left out.
        foreach (var g in Object.FindObjectsOfType<CanvasGroup>().Where(g => Shown(g) > 0)) s.Append($"panel {g.gameObject.name} {Shown(g):0.00}\n");
        foreach (var t in Object.FindObjectsOfType<TextMeshProUGUI>().Where(t => t.text != "" && Shown(t) > 0)) s.Append($"text {t.gameObject.name}: {t.text}\n");
        // Only images without a sprite are listed, and only when their alpha times the group alpha
        // is above zero; the framed item slots have a sprite and are skipped.
        foreach (var i in Object.FindObjectsOfType<Image>().Where(i => i.sprite == null && Shown(i) * i.color.a > 0)) s.Append($"image {i.gameObject.name} {i.color}\n");
        // Sliders are named by their full path because every health bar has children named Health
        // and Smooth.
        foreach (var b in Object.FindObjectsOfType<Slider>().Where(b => Shown(b) > 0)) s.Append($"slider {Path(b.transform)} {b.value:0.##}/{b.maxValue}\n");
        if (HealthBarScript.Instance) s.Append($"health bar width {((RectTransform)HealthBarScript.Instance.transform).sizeDelta.x}\n");
        if (EventSystem.current?.currentSelectedGameObject) s.Append($"selected {EventSystem.current.currentSelectedGameObject.name}\n");
        if (GameStarter.Instance) s.Append($"runner {GameStarter.Instance.runner.GameMode}\n");
        // The first graph is cast to GridGraph; any other graph type makes the whole screen
        // command fail.
        foreach (var a in Object.FindObjectsOfType<AstarPath>()) s.Append($"grid {(Vector2)((GridGraph)a.graphs[0]).center} scans {a.scans}\n");
        if (Player.Instance)
        {
            var p = Player.Instance;
            s.Append($"player {(Vector2)p.transform.position} aim {p.GetComponentInChildren<PlayerHand>().dir} impulses {p.GetComponentInChildren<CinemachineImpulseSource>().impulses}\n");
        }
        // Passing true includes inactive entities, which are marked " off" instead of being left
        // out.
        foreach (var e in Object.FindObjectsOfType<DestructableEntity>(true))
            s.Append($"entity {e.gameObject.name} {(Vector2)e.transform.position} hp {e.hp}/{e.health} {e.GetComponentInChildren<SpriteRenderer>().color}{(e.gameObject.activeInHierarchy ? "" : " off")}\n");
        s.Append($"inventory {string.Join(", ", Inventory.ItemInventory.Select(i => $"{i.amount} {i.item.name}"))}\n");
        s.Append($"xp {Inventory.XP} level {Inventory.CurrentLevel}\n");
        return s.ToString();
    }

    /// <summary>
    /// Recurses up to the root, giving paths such as Canvas/PlayerHealthBar/Health.
    /// </summary>
    static string Path(Transform t) => (t.parent == null ? "" : Path(t.parent) + "/") + t.gameObject.name;

    // How much of a component shows: its CanvasGroups' alphas multiplied up to one that ignores its parents.
    static float Shown(Behaviour c)
    {
        // A disabled component or an inactive object counts as hidden, whatever its alphas.
        if (!c.enabled || !c.gameObject.activeInHierarchy) return 0;
        float alpha = 1;
        for (var t = c.transform; t != null; t = t.parent)
        {
            var g = t.GetComponent<CanvasGroup>();
            if (g == null) continue;
            alpha *= g.alpha;
            // Stops at a group that ignores its parents: a group at alpha 1 with
            // ignoreParentGroups under a parent at 0 gives 1, while a plain child of a group at
            // 0.5 gives 0.5.
            if (g.ignoreParentGroups) break;
        }
        return alpha;
    }
}
