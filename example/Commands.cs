/*
 * Turns one text line into simulated input, a direct widget change or a text view of the scene.
 * Run splits the line into a verb, one argument and the remainder. Input verbs set Input state and
 * then fall through to a single Host.Frame. axis, mouse, type, choose and check change state
 * without stepping time, and wait hands a duration to Host.Run. click and the widget verbs find
 * their object with Target, while show and map walk the active objects in Host.Objects to describe
 * the screen and the board.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's commands, one a line: input for the next frame, clicks on what a scene wires, waits,
/// and what the screen shows. key, press, hold, release and click run that one frame.
/// </summary>
public static class Commands
{
    public static string Run(string line)
    {
        // Splits into at most three words, and the third keeps any further spaces, so "type
        // nomsave my save" puts "my save" in rest. A blank line returns nothing and runs no frame.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string arg = words.Length > 1 ? words[1] : "";
        string rest = words.Length > 2 ? words[2] : "";
        switch (words[0])
        {
            case "key": Input.PressKey(Input.KeyByName(arg)); break;
            case "press": Input.PressButton(arg); break;
            case "hold": Input.HoldButton(arg); break;
            case "release": Input.ReleaseButton(arg); break;
            case "axis":
                // The axis name may hold spaces, so the value is taken after the last space. For
                // "axis Mouse X 0.5", arg is Mouse and rest is X 0.5, which gives the name Mouse X
                // and the value 0.5.
                string axis = arg + " " + rest;
                int space = axis.LastIndexOf(' ');
                Input.SetAxis(axis.Substring(0, space), Number(axis.Substring(space + 1)));
                return "";
            case "mouse": Input.mousePosition = new Vector3(Number(arg), Number(rest), 0); return "";
            case "wait": Host.Run(Number(arg)); return "";
            case "show": return Show();
            case "map": return Map();
            case "click":
                // rest holds the message name and an optional single string argument; with no
                // argument, SendMessage gets null.
                string[] call = rest.Split(' ', 2);
                string missing = "";
                // The lookup and the message both run inside the frame callback, and missing is
                // read once Host.Frame returns.
                Host.Frame(() =>
                {
                    GameObject clicked = Target(arg);
                    if (clicked == null) missing = "Nothing active is named " + arg + ".";
                    else clicked.SendMessage(call[0], call.Length > 1 ? call[1] : null);
                });
                return missing;
            case "type":
            case "choose":
            case "check":
                GameObject target = Target(arg);
                if (target == null) return "Nothing active is named " + arg + ".";
                // type writes the text. choose casts the number to int, so 2.7 picks option 2.
                // check turns the toggle on only for exactly "on" and off for anything else. None
                // of these runs a frame.
                if (words[0] == "type") target.GetComponent<InputField>().text = rest;
                else if (words[0] == "choose") target.GetComponent<Dropdown>().value = (int)Number(rest);
                else target.GetComponent<Toggle>().isOn = rest == "on";
                return "";
            default: return "Unknown command: " + words[0];
        }
        // Only key, press, hold and release reach this point, and each runs one frame with its
        // input in place.
        Host.Frame();
        return "";
    }

    /// <summary>
    /// Parses with the invariant culture, so values always use a dot, such as 0.5, whatever the
    /// machine's locale.
    /// </summary>
    private static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>An active object by name or path, or else the object of an active script of that type.</summary>
    private static GameObject Target(string name)
    {
        // GameObject.Find sees only active objects and also accepts a path such as
        // Canvas/MainPanel.
        var found = GameObject.Find(name);
        if (found != null) return found;
        // The fallback matches the script's short type name, so Target("menupause") reaches
        // PauseManager through its menupause script. The first active match in Host.Objects wins.
        return Host.Objects.FirstOrDefault(go => go.activeInHierarchy && go.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name == name));
    }

    private static string Flat(string text) => text.Replace("\n", " | ");

    public static string Show()
    {
        var screen = new StringBuilder("Scene: " + Host.SceneName);
        foreach (var go in Host.Objects.Where(o => o.activeInHierarchy))
        {
            // Texts under a Selectable are skipped here because the widget line below already
            // prints a button's caption.
            bool label = go.transform.parent != null && go.transform.parent.gameObject.GetComponent<Selectable>() != null;
            if (go.GetComponent<Text>() is Text text && text.enabled && !label)
                screen.Append("\n" + go.name + ": " + Flat(text.text));
            // Tooltip lines are printed only when the tip has text, and they are prefixed with the
            // parent's name so that same-named children stay apart.
            if (go.GetComponent<Unitycoding.UIWidgets.TooltipTrigger>() is { tooltip.Length: > 0 } tip)
                screen.Append("\n" + go.transform.parent.gameObject.name + "/" + go.name + " tip: " + Flat(tip.tooltip));
            // Toggles get no widget line. Every other Selectable is listed in brackets, with (off)
            // added when it is not interactable.
            if (go.GetComponent<Selectable>() is Selectable widget && !(widget is Toggle))
            {
                screen.Append("\n[" + go.name + "]");
                // GetComponentInChildren also searches the button itself, so the first Text found
                // on it or under it becomes the caption.
                if (widget is Button && go.GetComponentInChildren<Text>() is Text caption) screen.Append(" " + Flat(caption.text));
                if (widget is InputField field) screen.Append(" " + field.text);
                if (widget is Dropdown list)
                    screen.Append(" " + list.captionText.text + " (" + string.Join(", ", list.options.Select(o => o.text)) + ")");
                if (!widget.interactable) screen.Append(" (off)");
            }
        }
        var player = GameObject.Find("Player");
        if (player != null) screen.Append("\nPlayer: " + player.transform.position);
        return screen.ToString();
    }

    /// <summary>The board, one row per y from the top: # wall, . floor, E exit, Z mob, o pickup, P player.</summary>
    public static string Map()
    {
        // When several things land on one cell, the character later in rank wins. A mob on a floor
        // tile shows Z, the exit over its floor shows E, and the player, put last, is drawn over
        // everything.
        const string rank = ".#EoZP";
        var cells = new Dictionary<(int, int), char>();
        void Put(Vector3 p, char c)
        {
            // Math.Round rounds halves to even, so x 2.5 falls in cell 2 and x 3.5 in cell 4.
            var cell = ((int)Math.Round(p.x), (int)Math.Round(p.y));
            if (!cells.TryGetValue(cell, out char old) || rank.IndexOf(c) > rank.IndexOf(old)) cells[cell] = c;
        }
        foreach (var go in Host.Objects.Where(o => o.activeInHierarchy))
        {
            // Only the first matching test applies, so the tags take precedence over the pickup
            // scripts and the Floor name prefix.
            if (go.tag == "mur") Put(go.transform.position, '#');
            else if (go.tag == "exit") Put(go.transform.position, 'E');
            else if (go.tag == "Mob") Put(go.transform.position, 'Z');
            else if (go.GetComponent<Objet>() != null || go.GetComponent<lootItem>() != null) Put(go.transform.position, 'o');
            else if (go.name.StartsWith("Floor")) Put(go.transform.position, '.');
        }
        var player = GameObject.Find("Player");
        if (player != null) Put(player.transform.position, 'P');
        if (cells.Count == 0) return "No board.";
        int minX = cells.Keys.Min(c => c.Item1), maxX = cells.Keys.Max(c => c.Item1);
        int minY = cells.Keys.Min(c => c.Item2), maxY = cells.Keys.Max(c => c.Item2);
        var rows = new List<string>();
        // Rows run from the highest y down, so up on the board is up in the text. Empty cells
        // become spaces, and trailing spaces are trimmed from each row.
        for (int y = maxY; y >= minY; y--)
        {
            var row = new StringBuilder();
            for (int x = minX; x <= maxX; x++) row.Append(cells.TryGetValue((x, y), out char c) ? c : ' ');
            rows.Add(row.ToString().TrimEnd());
        }
        return string.Join("\n", rows);
    }
}
