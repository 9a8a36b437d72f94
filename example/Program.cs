using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: starts the game at title, then reads one line of standard input at a time.
//   Space LeftArrow    one frame holding those keys (an empty line: one frame holding none)
//   wait S [keys...]   S seconds of frames holding those keys
//   touch A B, leave A B   the active objects named A and B touch or leave each other
//   show               every active object, indented under its parent
SceneBuilder.StartGame();
string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.FirstOrDefault();
    if (command == "show")
    {
        foreach (var go in Host.Objects().Where(o => o.transform.parent == null)) Show(go, "");
    }
    else if (command == "wait" && words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
    {
        var keys = Keys(words.Skip(2));
        for (int i = 0; keys != null && i < (int)Math.Round(seconds * 60); i++) Host.Frame(keys);
    }
    else if ((command == "touch" || command == "leave") && words.Length == 3)
    {
        var a = GameObject.Find(words[1]);
        var b = GameObject.Find(words[2]);
        if (a == null || b == null) Console.WriteLine("no active object named " + (a == null ? words[1] : words[2]));
        else if (command == "touch") Host.Touch(a, b);
        else Host.Leave(a, b);
    }
    else
    {
        var keys = Keys(words);
        if (keys != null) Host.Frame(keys);
    }
}

static KeyCode[] Keys(System.Collections.Generic.IEnumerable<string> names)
{
    var keys = names.Select(n => Enum.TryParse<KeyCode>(n, out var key) && Enum.IsDefined(key) ? key : (KeyCode?)null).ToArray();
    if (keys.All(k => k.HasValue)) return keys.Select(k => k.Value).ToArray();
    Console.WriteLine("unknown key or command: " + string.Join(" ", names));
    return null;
}

static void Show(GameObject go, string indent)
{
    if (!go.activeSelf) return;
    var t = go.transform;
    var text = go.GetComponent<Text>();
    var animator = go.GetComponent<Animator>();
    var line = go.GetComponent<LineRenderer>();
    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2:0.#}, {3:0.#}) rot {4:0.#} scale ({5:0.##}, {6:0.##}){7}{8}{9}",
        indent, go.name, t.position.x, t.position.y, t.eulerAngles.z, t.localScale.x, t.localScale.y,
        text != null ? " text \"" + text.text.Replace("\n", "\\n") + "\"" : "",
        animator != null ? " " + string.Join(" ", animator.parameters.Select(p => p.Key + "=" + p.Value)) : "",
        line != null ? string.Format(CultureInfo.InvariantCulture, " width {0:0.#}-{1:0.#}", line.startWidth, line.endWidth) : ""));
    foreach (Transform child in t) Show(child.gameObject, indent + "  ");
}
