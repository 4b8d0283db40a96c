/*
 * Drives the game from a text script in place of a player. Main optionally repoints the data
 * folder, seeds Random, registers the scenes and loads Game, then passes each line of standard
 * input to Execute until input ends. Execute echoes each command and turns it into a scene load, a
 * timed engine run, an Escape press, a listing of objects, or pointer events sent straight to one
 * named object through ExecuteEvents. Here time moves only through Engine.Step and Engine.Run, in
 * 1/60 s frames after a load, after a key press and between the parts of a stroke.
 */
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: registers the scenes, loads Game (each load runs a first frame), then
/// plays the commands read from standard input, each echoed. An optional argument names the data
/// folder.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // Set before any scene is registered or loaded, so everything built later reads the chosen
        // folder.
        if (args.Length > 0)
            Application.persistentDataPath = args[0];
        // Seeded, so that a session typed in advance meets the same souls.
        UnityEngine.Random.InitState(1);
        Scenes.Register();
        Load("Game");
        string line;
        // ReadLine gives null at end of input, which ends the session.
        while ((line = Console.ReadLine()) != null)
            Execute(line);
    }

    public static void Execute(string line)
    {
        // Splits on single spaces and drops empties, so "  wait   2" gives ["wait", "2"]; tabs are
        // not separators.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and comment lines are skipped before the echo, so they leave no trace in the
        // output.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        Console.WriteLine("> " + line.Trim());
        // Looked up for any command with a second word, even load and wait; GameObject.Find sees
        // only active objects, hence the wording of the message below.
        GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
        switch (words[0])
        {
            case "load" when words.Length == 2:
                Load(words[1]);
                return;
            // Invariant culture, so "0.5" parses the same under every locale; a word that is not a
            // number fails the guard and falls through to Unknown command.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            case "key" when words.Length == 2 && words[1] == "escape":
                Input.PressKey(KeyCode.Escape);
                // One frame after the press lets the scene's per-frame code see the key.
                Engine.Step(1f / 60);
                return;
            case "show":
                Show(words.Length > 1 ? words[1] : "");
                return;
            case "stroke" when words.Length > 2:
            // A stroke needs at least one point and shares this body. The single events take one
            // optional point; without it the target's position is used with z dropped, as in
            // "click ButtonV".
            case "down" or "up" or "drag" or "enter" or "exit" or "click" when words.Length is 2 or 3:
                if (target == null)
                    Console.WriteLine("No active object named " + words[1]);
                else if (words[0] == "stroke")
                    Stroke(target, words.Skip(2).Select(Point).ToArray());
                else
                    Pointer(target, words[0], words.Length > 2 ? Point(words[2]) : (Vector2)target.transform.position);
                return;
        }
        // Reached by any command whose guard fails, such as "load" with no name or "key space".
        Console.WriteLine("Unknown command: " + line.Trim());
    }

    /// <summary>Loads a scene and runs its first frame, as Unity does before input reaches it.</summary>
    static void Load(string scene)
    {
        Engine.LoadScene(scene);
        Engine.Step(1f / 60);
    }

    /// <summary>Pointer down at the first point, a drag through each next, up at the last, a frame each.</summary>
    static void Stroke(GameObject target, Vector2[] points)
    {
        // For "stroke GestureArea 0,0 10,0 10,10": down at (0,0), a frame, drag to (10,0), a
        // frame, drag to (10,10), a frame, up at (10,10); three frames in all.
        Pointer(target, "down", points[0]);
        for (int i = 1; i < points.Length; i++)
        {
            Engine.Step(1f / 60);
            Pointer(target, "drag", points[i]);
        }
        Engine.Step(1f / 60);
        Pointer(target, "up", points[points.Length - 1]);
    }

    public static void Pointer(GameObject target, string kind, Vector2 position)
    {
        var data = new PointerEventData { position = position };
        // Any kind not listed, which here means "drag", goes to the drag handler; Execute reports
        // whether the target itself handled the event.
        bool handled = kind switch
        {
            "down" => ExecuteEvents.Execute(target, data, ExecuteEvents.pointerDownHandler),
            "up" => ExecuteEvents.Execute(target, data, ExecuteEvents.pointerUpHandler),
            "enter" => ExecuteEvents.Execute(target, data, ExecuteEvents.pointerEnterHandler),
            "exit" => ExecuteEvents.Execute(target, data, ExecuteEvents.pointerExitHandler),
            "click" => ExecuteEvents.Execute(target, data, ExecuteEvents.pointerClickHandler),
            _ => ExecuteEvents.Execute(target, data, ExecuteEvents.dragHandler),
        };
        if (!handled)
            Console.WriteLine(target.name + " does not handle " + kind);
    }

    static Vector2 Point(string text)
    {
        // Reads "x,y" in invariant culture, so "540,350" gives (540, 350); parts after a second
        // comma are ignored.
        string[] parts = text.Split(',');
        return new Vector2(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture));
    }

    /// <summary>Each active object whose name starts with prefix, where it is and what it shows.</summary>
    static void Show(string prefix)
    {
        // An empty prefix matches every active object; the ordinal comparison makes the match
        // case-sensitive.
        foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(o => o.name.StartsWith(prefix, StringComparison.Ordinal)))
        {
            string shown = obj.name + " " + obj.transform.position;
            if (obj.GetComponent<TMP_Text>() is TMP_Text text)
                shown += " text \"" + text.text + "\"";
            // The sprite test skips renderers that have no sprite assigned.
            if (obj.GetComponent<SpriteRenderer>() is SpriteRenderer sprite && sprite.sprite)
                shown += " sprite " + sprite.sprite.name;
            if (obj.GetComponent<Image>() is Image image)
                shown += " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
            if (obj.GetComponent<Scrollbar>() is Scrollbar scrollbar)
                shown += " value " + scrollbar.value.ToString("0.##", CultureInfo.InvariantCulture);
            if (obj.GetComponent<Animator>() is Animator animator && animator.state.Length > 0)
                shown += " state " + animator.state;
            // An unturned object faces +z, so only objects turned away from it print their facing.
            if (obj.transform.forward.z < 0.999f)
                shown += " facing " + obj.transform.forward;
            // Only two-point lines are printed, the form LineDrawing keeps.
            if (obj.GetComponent<LineRenderer>() is LineRenderer line && line.positionCount == 2)
                shown += " line " + line.GetPosition(0) + " to " + line.GetPosition(1);
            Console.WriteLine(shown);
        }
    }
}
