// The start: a console host that does the engine host's part and no more. It has the scenes built
// (Scenes.cs), steps the player loop of the stand-in in stubs/, feeds typed keys, calls UI handlers
// and prints what happens. Commands come from standard input, one a line.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHost
{
    /// <summary>
    /// Printed instead of the status line whenever a command matches none of the forms below.
    /// </summary>
    private const string Usage = "usage: KEYS [N] (keys a d s e q space shift esc click rclick, joined by +) | wait N | call Type.Method | pick NAME N | show NAME";

    /// <summary>
    /// Typed key names; a chord such as "shift+d" is split on '+' and every part must be one of
    /// these names.
    /// </summary>
    private static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode>
    {
        ["a"] = KeyCode.A, ["d"] = KeyCode.D, ["s"] = KeyCode.S, ["e"] = KeyCode.E, ["q"] = KeyCode.Q,
        ["space"] = KeyCode.Space, ["shift"] = KeyCode.LeftShift, ["esc"] = KeyCode.Escape,
        ["click"] = KeyCode.Mouse0, ["rclick"] = KeyCode.Mouse1,
    };

    public GameHost()
    {
        Engine.QuitRequested = false;
        // The builder is set before the first load, since loading a scene has the host build it in
        // code.
        Engine.SceneBuilder = Scenes.Build;
        SceneManager.LoadScene("MainMenu");
    }

    public static void Main()
    {
        GameHost host = new GameHost();
        string line;
        // Reading stops at the end of input or once a script has asked to quit.
        while (!Engine.QuitRequested && (line = System.Console.ReadLine()) != null)
        {
            host.Execute(line);
        }
    }

    /// <summary>Runs one command, then prints the status line.</summary>
    public void Execute(string line)
    {
        // Runs of spaces count as one, so "  d   3 " gives ["d", "3"]; a blank line prints
        // nothing.
        string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Without a number a key command steps one frame.
        int count = 1;
        bool valid = true;
        // Worked out for every command but used only by the key branch: "shift+d" gives ["shift",
        // "d"].
        string[] held = words[0].Split('+');
        if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out count))
        {
            Frames(count);
        }
        else if (words[0] == "call" && words.Length == 2 && words[1].Contains('.'))
        {
            // Only the first two dot-separated parts are used, so "Menu.Pause" names type Menu and
            // method Pause; an unknown type, object or method makes the command invalid.
            valid = Call(words[1].Split('.')[0], words[1].Split('.')[1]);
        }
        else if (words[0] == "pick" && words.Length == 3 && int.TryParse(words[2], out int option) && GameObject.Find(words[1])?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown)
        {
            dropdown.value = option;
        }
        else if (words[0] == "show" && words.Length > 1)
        {
            // The remaining words are joined with single spaces so names like "Door A" work; show
            // prints its own line and no status.
            System.Console.WriteLine(Show(string.Join(" ", words.Skip(1))));
            return;
        }
        else if (held.All(keys.ContainsKey) && (words.Length == 1 || (words.Length == 2 && int.TryParse(words[1], out count))))
        {
            Frames(count, held.Select(k => keys[k]).ToArray());
        }
        else
        {
            valid = false;
        }
        System.Console.WriteLine(valid ? Status() : Usage);
    }

    /// <summary>Steps the frames with the keys held, then lets them go.</summary>
    private static void Frames(int count, params KeyCode[] held)
    {
        for (int i = 0; i < count && !Engine.QuitRequested; i++)
        {
            // The camera rig follows the cat's camera target, before the scripts run.
            GameObject camera = GameObject.Find("Main Camera"), target = GameObject.Find("CameraTarget");
            // Both are missing in the main menu, where the camera is left alone.
            if (camera && target)
            {
                // Only x and y follow the target; the camera keeps its own z.
                camera.transform.position = new Vector3(target.transform.position.x, target.transform.position.y, camera.transform.position.z);
            }
            // The same set is held every frame, and Step copies it into the last-frame set, so
            // GetKeyDown is true only on the first frame of the run.
            Engine.Hold(held);
            Engine.Step();
        }
        // Clearing the last-frame set too means the next command's keys count as newly pressed, so
        // "e" typed twice gives two presses.
        Engine.Release();
    }

    /// <summary>Calls a public method on the scene's object of that type, as a UI button does.</summary>
    private static bool Call(string typeName, string methodName)
    {
        // The name is looked up in the game's assembly, so it must be the full type name.
        System.Type type = typeof(PlayerScript).Assembly.GetType(typeName);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindFirstObjectByType(type);
        // Only a public method with no parameters is found.
        MethodInfo method = type?.GetMethod(methodName, System.Type.EmptyTypes);
        if (!target || method == null)
        {
            return false;
        }
        // An exception from the method is logged by Guard, and the command still counts as valid.
        Engine.Guard(() => method.Invoke(target, null));
        return true;
    }

    /// <summary>One line of what the screen shows of the active object of that name.</summary>
    private static string Show(string name)
    {
        GameObject shown = GameObject.Find(name);
        if (!shown)
        {
            return "no active object " + name;
        }
        Vector3 p = shown.transform.position;
        string line = $"{shown.name} x={p.x:0.00} y={p.y:0.00}";
        SpriteRenderer sprite = shown.GetComponent<SpriteRenderer>();
        if (sprite)
        {
            line += sprite.enabled ? " visible" : " hidden";
        }
        Animator animator = shown.GetComponent<Animator>();
        if (animator)
        {
            // "-" stands for no state and for no bools on.
            line += $" state {animator.StateName ?? "-"} bools on: {string.Join(", ", animator.BoolsOn.DefaultIfEmpty("-"))}";
        }
        return line;
    }

    private static string Status()
    {
        List<string> parts = new List<string> { "scene " + SceneManager.GetActiveScene().name };
        // The cat's part appears only while a PlayerScript exists, that is in the living room.
        PlayerScript cat = UnityEngine.Object.FindFirstObjectByType<PlayerScript>();
        if (cat)
        {
            Vector3 p = cat.transform.position;
            parts.Add($"cat x={p.x:0.00} y={p.y:0.00} facing {(cat.facingRight ? "right" : "left")}"
                + $" {(cat.GetComponent<SpriteRenderer>().enabled ? "visible" : "hidden")} input {(cat.inputEnabled ? "on" : "off")}"
                + $" carrying {Name(cat.heldObject)} platform {Name(cat.currentPlatform)} state {cat.GetComponent<Animator>().StateName ?? "-"}");
            parts.Add($"camera y={GameObject.Find("Main Camera").transform.position.y:0.00}");
        }
        Menu menu = UnityEngine.Object.FindFirstObjectByType<Menu>();
        // Panels are listed by their own active flag; with no Menu the list is empty.
        GameObject[] panels = menu ? new[] { menu.pauseMenu, menu.optionsMenu, menu.credits } : new GameObject[0];
        parts.Add("panels: " + string.Join(", ", panels.Where(panel => panel.activeSelf).Select(panel => panel.name)));
        // Newlines become spaces so the status stays on one line.
        IEnumerable<string> texts = UnityEngine.Object.FindObjectsByType<TextMeshProUGUI>(FindObjectsSortMode.None).Select(t => t.text.Replace('\n', ' '));
        parts.Add("texts: " + string.Join(" / ", texts));
        // TrimEnd drops the space left after "texts: " when there are no texts.
        return string.Join(" | ", parts).TrimEnd();
    }

    /// <summary>
    /// "-" for a missing object.
    /// </summary>
    private static string Name(UnityEngine.Object o) => o ? o.name : "-";
}
