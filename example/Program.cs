/*
 * Drives the level from the console: after Level.Start has built the scene and run its first
 * frame, each line read is one command. Do checks the command word and the word count, applies the
 * input to a named object, and then runs one frame so that scripts see it in Update. wait runs its
 * own frames and look only prints. Bad numbers, missing objects and bad message arguments are
 * reported as skipped.
 */
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads the level scene, then turns each typed line into an input the game
/// gets on a device, in a frame of its own, runs frames, or looks at the screen.
/// </summary>
public static class Host
{
    const string Usage = "commands: joy X Y | press METHOD [ARG] | touch A B | untouch A B | wait SECONDS | put NAME X Y Z | look";

    public static void Main()
    {
        Level.Start();
        Console.WriteLine(Usage);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing piped input keeps each command beside its output.
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Do(line);
        }
    }

    public static void Do(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
        {
            return;
        }
        // These are minimum word counts, command word included, in the order of the list below:
        // "put Player 1 2" has 4 of 5 words and is skipped. Extra words are ignored, but press
        // allows at most 3.
        int[] counts = { 3, 2, 3, 3, 2, 5, 1 };
        int command = Array.IndexOf(new string[] { "joy", "press", "touch", "untouch", "wait", "put", "look" }, w[0]);
        if (command < 0 || w.Length < counts[command] || (command == 1 && w.Length > 3))
        {
            Console.WriteLine("skipped: " + line + "; " + Usage);
            return;
        }
        // A pressed method with more than one parameter throws TargetParameterCountException;
        // other exceptions are not caught and leave Main.
        try
        {
            switch (w[0])
            {
                case "joy":
                    Find("GameManager").GetComponent<GameManager>().JoyPos = new Vector2(Number(w[1]), Number(w[2]));
                    break;
                case "press":
                    bool flag;
                    // A third word of true or false, in any letter case, goes as a bool, another
                    // word as a string, and no third word as null; an unknown name in "press
                    // ChangeState X" throws ArgumentException.
                    Find("GameManager").SendMessage(w[1], w.Length < 3 ? null : bool.TryParse(w[2], out flag) ? flag : (object)w[2]);
                    break;
                case "touch":
                case "untouch":
                    string message = w[0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit";
                    Collider a = Find(w[1]).GetComponent<Collider>();
                    Collider b = Find(w[2]).GetComponent<Collider>();
                    if (a == null || b == null)
                    {
                        throw new ArgumentException("both need a collider");
                    }
                    // Each side gets the other's collider, and a side with no handler is passed
                    // over.
                    a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
                    break;
                case "wait":
                    // Runs round(seconds × 30) frames with no extra one: "wait 0.5" runs 15.
                    Engine.Run(Number(w[1]));
                    break;
                case "put":
                    Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                    break;
                default:
                    Look();
                    return;
            }
            if (w[0] != "wait")
            {
                // An input arrives in a frame.
                Engine.Frame();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is TargetParameterCountException)
        {
            Console.WriteLine("skipped: " + line + "; " + e.Message);
        }
    }

    static GameObject Find(string name)
    {
        // Objects under a hidden panel are not found.
        GameObject g = GameObject.Find(name);
        if (g == null)
        {
            throw new ArgumentException("no object named " + name);
        }
        return g;
    }

    static float Number(string s)
    {
        // The invariant culture keeps "0.5" valid on any locale; "abc" throws FormatException and
        // the command is skipped.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    static void Look()
    {
        GameManager gm = Find("GameManager").GetComponent<GameManager>();
        Console.WriteLine("state " + gm.gameState + ", level " + gm.playerInfo.LevelCurrent + ", player at " + Find("Player").transform.position);
        Console.Write("panels:");
        foreach (GameObject panel in GameObject.FindGameObjectsWithTag("panel"))
        {
            Console.Write(" " + panel.name);
        }
        Console.WriteLine();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  " + text.name + ": " + text.text);
        }
        foreach (Bar bar in UnityEngine.Object.FindObjectsOfType<Bar>())
        {
            Console.WriteLine("  " + bar.name + " " + bar.pcur + "/" + bar.pmax);
        }
    }
}
