// Stand-in for the Unity player (the host's part, not the engine): creates the scene's start
// object, runs frames, and reads typed commands on standard input:
//   click NAME | input NAME TEXT | key KEYCODE | wait SECONDS | dump | quit
//   (NAME#N: the Nth active object of that name or path, from 1, in the order dump prints them)
//   drag NAME SECONDS X1 Y1 X2 Y2 ... (a finger pressed on NAME at screen point X1 Y1, sliding through
//     the points in that many seconds, then lifted)
//   place CLASS (a new object carrying the game's component CLASS, as a scene places it)
// The build's settings, as its build and scene would give them: --country XX (default TW), --checkpoint.
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;

static class Program
{
    const float FrameTime = 1f / 30f;

    static void Main(string[] args)
    {
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        int country = Array.IndexOf(args, "--country");
        if (country >= 0) GameMainObject.g_Country = args[country + 1];
        new GameObject("GameMainObject").AddComponent<GameMainObject>().g_bCheckPointMode = args.Contains("--checkpoint");
        while (true)
        {
            Runtime.Frame(FrameTime);
            string command;
            if (!lines.TryTake(out command, (int)(FrameTime * 1000)))
            {
                if (lines.IsCompleted) return;
                continue;
            }
            if (!Run(command.Trim())) return;
        }
    }

    static bool Run(string command)
    {
        string[] words = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        string verb = words[0], arg = words.Length > 1 ? words[1] : "";
        switch (verb)
        {
            case "quit":
                return false;
            case "dump":
                foreach (Transform root in Runtime.Roots()) Dump(root, 0);
                break;
            case "wait":
                Frames(float.Parse(arg), t => { });
                break;
            case "drag":
                GameObject held = Runtime.Find(arg);
                if (held == null)
                {
                    Console.WriteLine("no active object " + arg);
                    break;
                }
                float[] p = words[2].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(float.Parse).ToArray();
                int legs = p.Length / 2 - 1;
                Input.MovePointer(new Vector3(p[1], p[2]));
                held.SendMessage("OnPress", true);
                Frames(p[0], t =>
                {
                    Vector3 last = Input.mousePosition;
                    float along = Math.Min(t / p[0], 1f) * legs;
                    int i = Math.Min((int)along, legs - 1);
                    Input.MovePointer(Vector3.Lerp(new Vector3(p[1 + 2 * i], p[2 + 2 * i]), new Vector3(p[3 + 2 * i], p[4 + 2 * i]), along - i));
                    held.SendMessage("OnDrag", new Vector2(Input.mousePosition.x - last.x, Input.mousePosition.y - last.y));
                });
                held.SendMessage("OnPress", false);
                break;
            case "place":
                Type type = typeof(GameMainObject).Assembly.GetType(arg);
                if (type == null || !typeof(MonoBehaviour).IsAssignableFrom(type)) Console.WriteLine("no game component " + arg);
                else new GameObject(arg).AddComponent(type);
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "click":
            case "input":
                GameObject go = Runtime.Find(arg);
                if (go == null) Console.WriteLine("no active object " + arg);
                else if (verb == "click" && go.GetComponents<Collider>().Any(c => !c.enabled)) Console.WriteLine("not clickable " + arg);
                else if (verb == "click") go.SendMessage("OnClick");
                else if (go.GetComponents<UIInput>().Length == 0) Console.WriteLine("no input on " + arg);
                else go.GetComponent<UIInput>().text = words.Length > 2 ? words[2] : "";
                break;
            default:
                Console.WriteLine("unknown command " + verb);
                break;
        }
        return true;
    }

    /// <summary>Runs frames in real time for that many seconds; before each, <paramref name="each"/> gets the seconds gone.</summary>
    static void Frames(float seconds, Action<float> each)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            each(t + FrameTime);
            Thread.Sleep((int)(FrameTime * 1000));
            Runtime.Frame(FrameTime);
        }
    }

    static void Dump(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + t.gameObject.name;
        UILabel label = t.gameObject.GetComponents<UILabel>().FirstOrDefault();
        UISprite sprite = t.gameObject.GetComponents<UISprite>().FirstOrDefault();
        if (label != null) line += " label=\"" + label.text + "\"";
        if (sprite != null) line += " sprite=" + sprite.spriteName;
        Console.WriteLine(line);
        foreach (Transform child in t) Dump(child, depth + 1);
    }
}
