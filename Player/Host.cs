/*
 * Keeps a scene running between typed commands and turns each command into what a player or the
 * physics engine would do. The constructor points the static Engine at this output, resets it and
 * registers every scene and prefab, and Start then loads one scene. Do splits a line into words
 * and hands them to Run, which checks arguments, resolves the target object through Find and
 * performs the command. Most commands that act on the game then run one frame, while printing
 * commands and errors return first. Show and Tree walk the hierarchy recursively and print one
 * line per object.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the frame loop and turns typed commands into what a player and the physics engine do.
/// </summary>
public class Host
{
    /// <summary>
    /// Printed by the default case, so any unknown word, including "help", shows this list.
    /// </summary>
    public const string Help = "commands: click PATH | down PATH | up PATH | key KEY | keyup KEY | wait SECONDS | enter A B | stay A B | exit A B | hit A B | event PATH METHOD [VALUE] | show PATH | tree | prefs KEY | quit";

    private readonly TextWriter output;

    public Host(TextWriter output = null)
    {
        // Engine.Out is static, so the last Host built decides where the engine writes as well.
        this.output = output ?? Console.Out;
        Engine.Out = this.output;
        // Reset runs before Register, so the scenes and prefabs that Register adds belong to this
        // Host's run.
        Engine.Reset();
        Scenes.Register();
    }

    public void Start(string scene)
    {
        Engine.LoadScene(scene);
        // One frame runs at once, so the first command meets a scene whose scripts have already
        // run a frame.
        Engine.Frame();
    }

    /// <summary>
    /// An object by its path in the scene: a root's name, then its children's names.
    /// </summary>
    public static GameObject Find(string path)
    {
        // The path splits at its first slash only. For example, "Canvas/Unchanged/CoinText" gives
        // the root "Canvas", and "Unchanged/CoinText" goes to Transform.Find, which walks the
        // nested names.
        string[] parts = path.Split('/', 2);
        // Several roots may share a name, and the first whose rest of the path resolves wins. A
        // path with no match gives null.
        foreach (GameObject root in Engine.Roots.Where(r => r.name == parts[0]))
        {
            Transform found = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
            if (found != null)
            {
                return found.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Runs one command; false once the player quits.
    /// </summary>
    public bool Do(string line)
    {
        // Repeated spaces are dropped, and a blank line does nothing but keeps the loop going.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        try
        {
            // Exceptions thrown by game scripts during the command are caught here too. They are
            // printed and the session goes on, so only "quit" ends it.
            return Run(words[0], words.Skip(1).ToArray());
        }
        catch (Exception e)
        {
            output.WriteLine("Exception: " + e);
            return true;
        }
    }

    private bool Run(string command, string[] args)
    {
        // Word counts the switch relies on. "event" needs a path and a method and may take a
        // value. "tree", "quit" and unknown words need none, so an unknown word reaches the
        // default case.
        int needs = command switch { "click" or "down" or "up" or "key" or "keyup" or "wait" or "show" or "prefs" => 1, "enter" or "stay" or "exit" or "hit" or "event" => 2, _ => 0 };
        if (args.Length < needs)
        {
            output.WriteLine(command + " needs " + needs + " argument(s)");
            return true;
        }
        // "key", "keyup", "wait" and "prefs" take a key, seconds or a pref name rather than a
        // path. Every other command with arguments gets a non-null target here, so the cases below
        // use it unchecked.
        bool onObject = needs > 0 && !(command is "key" or "keyup" or "wait" or "prefs");
        GameObject target = onObject ? Find(args[0]) : null;
        if (onObject && target == null)
        {
            output.WriteLine("no object at " + args[0]);
            return true;
        }
        switch (command)
        {
            case "click":
                Button button = target.GetComponent<Button>();
                // A click needs an enabled Button on an object that is active in the hierarchy, so
                // a button under an inactive parent is refused.
                if (button == null || !button.enabled || !target.activeInHierarchy)
                {
                    output.WriteLine("no active button at " + args[0]);
                    return true;
                }
                button.onClick.Invoke();
                break;
            case "down":
            case "up":
                if (!target.activeInHierarchy)
                {
                    output.WriteLine(args[0] + " is not active");
                    return true;
                }
                if (command == "down")
                {
                    // Each handler on the object itself gets a fresh PointerEventData. Handlers on
                    // children are not reached.
                    foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>())
                    {
                        handler.OnPointerDown(new PointerEventData());
                    }
                }
                else
                {
                    foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>())
                    {
                        handler.OnPointerUp(new PointerEventData());
                    }
                }
                break;
            case "key":
            case "keyup":
                // A lone digit such as "1" becomes "Alpha1". Other names parse case-insensitively,
                // so "space" gives Space.
                string name = args[0].Length == 1 && char.IsDigit(args[0][0]) ? "Alpha" + args[0] : args[0];
                if (!Enum.TryParse(name, true, out KeyCode key))
                {
                    output.WriteLine("unknown key " + args[0] + "; keys: " + string.Join(", ", Enum.GetNames<KeyCode>()));
                    return true;
                }
                // "key" presses (true) and "keyup" releases (false).
                Engine.Key(key, command == "key");
                break;
            case "wait":
                if (!float.TryParse(args[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    output.WriteLine("wait needs seconds");
                    return true;
                }
                // The frame count is seconds divided by the frame time, rounded. For example, 0.25
                // s at a frame time of 0.05 gives 5 frames, and anything under half a frame gives
                // none. The return below skips the extra frame at the end of Run.
                for (int i = 0; i < (int)Math.Round(seconds / Engine.FrameTime); i++)
                {
                    Engine.Frame();
                }
                return true;
            case "enter":
            case "stay":
            case "exit":
            case "hit":
                GameObject other = Find(args[1]);
                // The contact name is "Enter", "Stay" or "Exit" from the command word, or
                // "Collision" for "hit". Touch returns null when it acts, or a reason to print
                // when it refuses.
                string refused = other == null ? "no object at " + args[1] : Engine.Touch(command == "hit" ? "Collision" : char.ToUpper(command[0]) + command.Substring(1), target, other);
                if (refused != null)
                {
                    output.WriteLine(refused);
                    return true;
                }
                break;
            case "event":
                if (!target.activeInHierarchy)
                {
                    output.WriteLine(args[0] + " is not active");
                    return true;
                }
                // A third word is converted by Value. Without one, the method is sent null.
                target.SendMessage(args[1], args.Length > 2 ? Value(args[2]) : null);
                break;
            case "show":
                Show(target.transform, "");
                return true;
            case "tree":
                foreach (GameObject root in Engine.Roots)
                {
                    Tree(root.transform, "");
                }
                return true;
            case "prefs":
                output.WriteLine(args[0] + " = " + PlayerPrefs.GetInt(args[0]));
                return true;
            case "quit":
                return false;
            default:
                output.WriteLine(Help);
                return true;
        }
        // Click, down, up, key, keyup, contact and event commands land here and run one frame, so
        // their effects show before the next command.
        Engine.Frame();
        return true;
    }

    /// <summary>
    /// "x,y" is a position, a number is a float, anything else a string.
    /// </summary>
    private static object Value(string text)
    {
        // Every comma-separated part must parse, or the whole text stays a string. "3" gives 3f,
        // "1,2" gives (1, 2, 0), and "a,1" stays "a,1". The text "NaN" also stays a string,
        // because NaN marks failure, and a fourth number is ignored.
        float[] numbers = text.Split(',').Select(t => float.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
        if (numbers.Any(float.IsNaN))
        {
            return text;
        }
        return numbers.Length == 1 ? numbers[0] : new Vector3(numbers[0], numbers[1], numbers.Length > 2 ? numbers[2] : 0);
    }

    private void Tree(Transform node, string indent)
    {
        // activeSelf marks only objects switched off themselves, not those hidden by an inactive
        // parent.
        output.WriteLine(indent + node.name + (node.gameObject.activeSelf ? "" : " (inactive)"));
        for (int i = 0; i < node.childCount; i++)
        {
            Tree(node.GetChild(i), indent + "  ");
        }
    }

    /// <summary>
    /// Prints the object and its children: active, position, and what each shows.
    /// </summary>
    private void Show(Transform node, string indent)
    {
        GameObject go = node.gameObject;
        string state = indent + node.name + (go.activeSelf ? "" : " (inactive)") + " at " + node.position;
        state += go.GetComponent<Text>() is Text text ? " text \"" + text.text + "\"" : "";
        // A missing sprite prints an empty name, through the null-conditional.
        state += go.GetComponent<Image>() is Image image ? " image " + image.sprite?.name : "";
        state += go.GetComponent<Slider>() is Slider slider ? " slider " + slider.value : "";
        state += go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite ? " sprite " + sprite.sprite?.name + " alpha " + sprite.color.a.ToString("0.##") : "";
        state += go.GetComponent<IHealth>() is IHealth health ? " HP " + health.HealthData.HP : "";
        // Prints "off" for a disabled Animator, "on" for an enabled one, and nothing when there is
        // none.
        state += go.GetComponent<Animator>() is Animator animator && !animator.enabled ? " animator off" : go.GetComponent<Animator>() != null ? " animator on" : "";
        state += go.GetComponent<AudioSource>() is AudioSource audio ? " music " + audio.clip?.name + (audio.mute ? " muted" : "") : "";
        // A collider is mentioned only when it is disabled.
        state += go.GetComponent<Collider2D>() is Collider2D collider && !collider.enabled ? " collider off" : "";
        output.WriteLine(state);
        for (int i = 0; i < node.childCount; i++)
        {
            Show(node.GetChild(i), indent + "  ");
        }
    }
}
