// The example host: the engine's part that loads and plays the game. It registers the game's scenes,
// loads scene 0 and runs frames while it reads one command a line from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public static class Program
{
    public static void Main()
    {
        // Fixing the invariant culture makes numbers parse and print with a dot, whatever the
        // machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Scenes must be registered before LoadScene(0), and one frame is run so scene 0 has
        // started before the first command.
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.RunFrame();
        string line;
        // The loop ends at the end of input or once the game has asked to quit.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with '#' are skipped and not echoed.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            // A failing command prints its message after "? " and the loop continues with the next
            // line.
            try { Host.Run(line); }
            catch (Exception e) { Console.WriteLine("? " + e.Message); }
        }
    }
}

/// <summary>The typed commands: each runs at least one frame.</summary>
public static class Host
{
    /// <summary>
    /// The count n is 1-based among active objects only: n = 2 skips the first match. A zero or
    /// negative n skips nothing and acts like 1.
    /// </summary>
    public static GameObject Find(string name, int n = 1) =>
        Engine.Objects.Where(o => o.name == name && o.activeInHierarchy).Skip(n - 1).FirstOrDefault()
        ?? throw new ArgumentException("no active object named " + name);

    public static void Run(string line)
    {
        // Repeated spaces are dropped, so w[0] is always the command word.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        // The number of loaded scenes is recorded before the command, so the loop after the switch
        // can tell whether the command loaded a scene.
        int loads = Engine.ScenesLoaded;
        switch (w[0])
        {
            case "click": Click(Find(w[1], w.Length > 2 ? int.Parse(w[2]) : 1)); break;
            case "type": Find(w[1]).GetComponent<TextMeshProUGUI>().text = string.Join(" ", w.Skip(2)); Engine.RunFrame(); break;
            // With no seconds given, the key is held for a single frame.
            case "key": Key(Input.KeyFromName(w[1]), w.Length > 2 ? F(2) : 0); break;
            case "scroll": Input.Scroll(F(1)); Engine.RunFrame(); break;
            case "aim":
                // With two numbers, the point is a world position converted to the screen. With a
                // name, the object's own position is used as the screen point.
                Input.SetMousePosition(w.Length > 2 ? Camera.main.WorldToScreenPoint(new Vector3(F(1), F(2), 0)) : Find(w[1]).transform.position);
                Engine.RunFrame();
                break;
            case "drag": Drag(Find(w[1]), Find(w[2])); break;
            case "wait": Engine.RunSeconds(F(1)); break;
            case "show": Engine.RunFrame(); Show(); break;
            case "map": Engine.RunFrame(); Console.Write(Dungeon.Map()); break;
            default: throw new ArgumentException("unknown command " + w[0]);
        }
        // A player sees a scene that the command loaded only after its objects have started.
        while (Engine.ScenesLoaded != loads && !Engine.QuitRequested)
        {
            // Each pass records the new count, so a scene that loads another scene while it starts
            // also gets its frames.
            loads = Engine.ScenesLoaded;
            Engine.RunFrame();
        }
    }

    public static void Click(GameObject go)
    {
        Button button = go.GetComponent<Button>();
        // A Button takes priority, and its pointer click handlers are then not called.
        if (button != null) button.onClick.Invoke();
        else
        {
            foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(new PointerEventData());
        }
        Engine.RunFrame();
    }

    public static void Key(KeyCode key, float seconds)
    {
        if (key == KeyCode.None) throw new ArgumentException("unknown key");
        Input.SetKey(key, true);
        // The key is released after the hold, and one more frame runs so scripts see the release.
        if (seconds > 0) Engine.RunSeconds(seconds); else Engine.RunFrame();
        Input.SetKey(key, false);
        Engine.RunFrame();
    }

    public static void Drag(GameObject item, GameObject target)
    {
        // One event object is shared by every handler in the drag, as it would be during a single
        // drag gesture.
        var data = new PointerEventData();
        Input.SetMousePosition(item.transform.position);
        foreach (var h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        Engine.RunFrame();
        Input.SetMousePosition(target.transform.position);
        foreach (var h in item.GetComponents<IDragHandler>()) h.OnDrag(data);
        Engine.RunFrame();
        // The drag is ended on the item before the drop is delivered to the target, and both
        // happen in the same frame.
        foreach (var h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        foreach (var h in target.GetComponents<IDropHandler>()) h.OnDrop(data);
        Engine.RunFrame();
    }

    public static void Show()
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            // TextMeshProUGUI text takes priority over Text, and Image sprites over SpriteRenderer
            // sprites.
            string text = o.GetComponent<TextMeshProUGUI>()?.text ?? o.GetComponent<Text>()?.text;
            Sprite picture = o.GetComponent<Image>()?.sprite ?? o.GetComponent<SpriteRenderer>()?.sprite;
            // Line breaks become " | ", so each object prints on exactly one line.
            Console.WriteLine(o.name + (text != null ? ": " + text.Replace("\n", " | ") : "") + (picture ? " [" + picture.name + "]" : ""));
        }
    }
}
