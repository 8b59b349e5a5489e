// The Unity player's part: loads scene 0, then reads commands from standard input, one a line,
// and turns them into the mouse messages, button clicks, animation events and frames that
// Unity's player would send. PlayerPrefs are kept in playerprefs.txt in the working folder.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const string prefsFile = "playerprefs.txt";
    static bool quit;

    public static void Main()
    {
        if (File.Exists(prefsFile))
            foreach (var fields in File.ReadAllLines(prefsFile).Select(line => line.Split('\t')).Where(f => f.Length == 3))
                PlayerPrefs.values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2]) : fields[2];
        // The flag stops the input loop only once the command that called Quit has finished, so
        // the prefs are still written.
        Application.quitting += () => { Console.WriteLine("quit"); quit = true; };
        Scenes.Register();
        SceneManager.LoadScene(0);
        // Reading stops at the end of standard input or after a quit, whichever comes first.
        for (string line; !quit && (line = Console.ReadLine()) != null;) Do(line);
        File.WriteAllLines(prefsFile, PlayerPrefs.values.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));
    }

    /// <summary>Runs one command, then the Starts that it made due, as a frame would before the next input.</summary>
    public static void Do(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with "#" are skipped before the trailing Engine.Run, so
        // they run no pending Starts.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        switch (words[0])
        {
            case "click":
                var target = Pointed(words[1]);
                if (target == null) break;
                // The pointer is placed on the target's world position first, so handlers that
                // read Input.mousePosition see the clicked point.
                Input.mousePosition = target.transform.position;
                target.SendMessage("OnMouseDown");
                target.SendMessage("OnMouseUp");
                break;
            case "down":
            case "up":
                Pointed(words[1])?.SendMessage(words[0] == "down" ? "OnMouseDown" : "OnMouseUp");
                break;
            case "drag":
                Input.mousePosition = new Vector3(Number(words[2]), Number(words[3]), 0);
                // The optional fourth word is a duration in seconds, cut into 0.02 s frames. For
                // example, 0.1 gives 5 frames, while 0.01 rounds to 0 and is raised to 1.
                int frames = words.Length > 4 ? Math.Max(1, (int)Math.Round(Number(words[4]) / 0.02)) : 1;
                // The target is looked up again before every frame, so the drag ends early once
                // the object goes inactive or its collider is switched off. The pointer stays
                // where it was set above.
                for (int i = 0; i < frames && Pointed(words[1]) is GameObject dragged; i++)
                {
                    dragged.SendMessage("OnMouseDrag");
                    Engine.Run(0.02f);
                }
                break;
            case "send":
                // Unlike the pointer commands, this needs no collider, and any method name can be
                // sent.
                var receiver = GameObject.Find(words[1]);
                if (receiver == null) Console.WriteLine($"no active object {words[1]}");
                else receiver.SendMessage(words[2]);
                break;
            case "wait":
                Engine.Run(Number(words[1]));
                break;
            case "show":
                foreach (var root in Engine.roots) Show(root.transform, "");
                break;
            case "prefs":
                foreach (var pref in PlayerPrefs.values) Console.WriteLine($"{pref.Key} = {pref.Value}");
                break;
            default:
                Console.WriteLine($"unknown command {words[0]}");
                break;
        }
        // Runs the Starts that the command made due, with zero frames, so objects it switched on
        // are started before the next line is read.
        Engine.Run(0);
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Pointer messages reach only an active object whose BoxCollider2D is enabled.</summary>
    static GameObject Pointed(string name)
    {
        var go = GameObject.Find(name);
        var collider = go?.GetComponent<BoxCollider2D>();
        if (collider != null && collider.enabled) return go;
        Console.WriteLine(go == null ? $"no active object {name}" : $"{name} takes no pointer: its collider is off or missing");
        return null;
    }

    static void Show(Transform transform, string indent)
    {
        var go = transform.gameObject;
        // An inactive object is left out together with its whole subtree.
        if (!go.activeSelf) return;
        var line = indent + go.name + " " + transform.position;
        var sprite = go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) line += " sprite " + sprite.name;
        var scale = transform.localScale;
        // The scale is printed only when it differs from (1, 1, 1).
        if (scale.x != 1 || scale.y != 1 || scale.z != 1) line += " scale " + scale;
        if (go.GetComponent<BoxCollider2D>() is BoxCollider2D collider && !collider.enabled) line += " collider off";
        if (go.GetComponent<Animator>() is Animator animator)
            foreach (var parameter in animator.bools) line += $" {parameter.Key}={parameter.Value}";
        if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying) line += " playing " + audio.clip?.name;
        if (go.GetComponent<Text>() is Text text) line += $" text \"{text.text}\"";
        Console.WriteLine(line);
        // Each level of the hierarchy adds two spaces of indent.
        foreach (Transform child in transform) Show(child, indent + "  ");
    }
}
