// Stand-in for the Unity player (the host's part, not the engine): creates the scene's start
// object, runs frames, and reads typed commands on standard input:
//   click NAME | input NAME TEXT | key KEYCODE | wait SECONDS | dump | quit
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
    const float FrameTime = 1f / 30f;

    static void Main()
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

        new GameObject("GameMainObject").AddComponent<GameMainObject>();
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
                for (float t = 0; t < float.Parse(arg); t += FrameTime)
                {
                    Thread.Sleep((int)(FrameTime * 1000));
                    Runtime.Frame(FrameTime);
                }
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                break;
            case "click":
            case "input":
                GameObject go = Runtime.Find(arg);
                if (go == null) Console.WriteLine("no active object " + arg);
                else if (verb == "click" && go.GetComponent<Collider>() != null && !go.GetComponent<Collider>().enabled) Console.WriteLine("not clickable " + arg);
                else if (verb == "click") go.SendMessage("OnClick");
                else if (go.GetComponent<UIInput>() == null) Console.WriteLine("no input on " + arg);
                else go.GetComponent<UIInput>().text = words.Length > 2 ? words[2] : "";
                break;
            default:
                Console.WriteLine("unknown command " + verb);
                break;
        }
        return true;
    }

    static void Dump(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        string line = new string(' ', depth * 2) + t.gameObject.name;
        UILabel label = t.GetComponent<UILabel>();
        UISprite sprite = t.GetComponent<UISprite>();
        if (label != null) line += " label=\"" + label.text + "\"";
        if (sprite != null) line += " sprite=" + sprite.spriteName;
        Console.WriteLine(line);
        foreach (Transform child in t) Dump(child, depth + 1);
    }
}
