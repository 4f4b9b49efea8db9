using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using FY.Tasks.Base;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Oblefen.Tests
{
    static class Game
    {
        /// <summary>Starts the game as the player does, on an empty scene.</summary>
        public static void Start()
        {
            foreach (Transform root in Runtime.Roots()) UnityEngine.Object.DestroyImmediate(root.gameObject);
            foreach (TaskType type in Enum.GetValues(typeof(TaskType)))
                for (Task task; (task = GData.GetTask(type)) != null; ) GData.ReleaseTask(task);
            TitleWnd.m_CurrentConnection = null;
            Oblefen.Tasks.TitleTask.CancelResendProtocol();
            new GameObject("GameMainObject").AddComponent<GameMainObject>();
            Runtime.Frame();
        }

        /// <summary>Runs frames until the condition holds or five seconds have passed.</summary>
        public static bool RunUntil(Func<bool> condition)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > 5) return false;
                System.Threading.Thread.Sleep(10);
                Runtime.Frame();
            }
            return true;
        }

        /// <summary>The player's level and flags are the log-in's, and so is each stack of the bag
        /// but the changed ones, as the shipped replies log in.</summary>
        public static void KeptLevelAndBag(params long[] lChanged)
        {
            JsonNode login = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")))["C2M_MapLogin"];
            Assert.Equal((long)login[0]["SelfData"]["lFlag"], GData.PlayerParams.m_SelfData.lFlag);
            Assert.Equal("30", MainScreen.self.m_LevelLabel.text);
            foreach (JsonNode item in login.AsArray().First(reply => (string)reply["class"] == "M2C_LoadMainWndData")["ItemDatas"].AsArray())
                if (Array.IndexOf(lChanged, (long)item["lUniqID"]) < 0)
                    Assert.Equal((uint)item["uNum"], GData.PlayerParams.m_ItemDatas[(long)item["lUniqID"]].uNum);
        }

        /// <summary>The server stand-in with the shipped replies on the port, the text from in them turned to to.</summary>
        public static Proc ShippedServer(int port, string from = null, string to = null)
        {
            string replies = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "replies.json")).Replace("\"wPort\": 7100", "\"wPort\": " + port);
            string file = Path.Combine(Path.GetTempPath(), "replies-" + port + ".json");
            File.WriteAllText(file, from == null ? replies : replies.Replace(from, to));
            Proc server = new Proc("GameServer", port + " " + file);
            Assert.True(server.WaitFor("listening"));
            return server;
        }

        /// <summary>What the game reported on its error output while the action ran.</summary>
        public static string Errors(Action action)
        {
            TextWriter console = Console.Error;
            StringWriter errors = new StringWriter();
            Console.SetError(errors);
            try { action(); }
            finally { Console.SetError(console); }
            return errors.ToString();
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>A program of stubs/ run as its own process, its standard output gathered.</summary>
    sealed class Proc : IDisposable
    {
        readonly Process m_Process;
        readonly List<string> m_Lines = new List<string>();

        public Proc(string assembly, string args, string input = null)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, assembly + ".dll") + " " + args)
            {
                RedirectStandardOutput = true,
                RedirectStandardInput = true,
                UseShellExecute = false,
            };
            m_Process = Process.Start(info);
            m_Process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
            m_Process.BeginOutputReadLine();
            if (input != null)
            {
                m_Process.StandardInput.Write(input);
                m_Process.StandardInput.Close();
            }
        }

        public string Output { get { lock (m_Lines) return string.Join("\n", m_Lines); } }

        /// <summary>Types a line on the program's standard input.</summary>
        public void Type(string line)
        {
            m_Process.StandardInput.WriteLine(line);
            m_Process.StandardInput.Flush();
        }

        public bool WaitFor(string text)
        {
            Stopwatch clock = Stopwatch.StartNew();
            while (!Output.Contains(text))
            {
                if (clock.Elapsed.TotalSeconds > 10) return false;
                System.Threading.Thread.Sleep(20);
            }
            return true;
        }

        public bool WaitForExit()
        {
            // The second wait lets the output reader reach the end of the stream.
            if (!m_Process.WaitForExit(20000)) return false;
            m_Process.WaitForExit();
            return true;
        }

        public int ExitCode { get { return m_Process.ExitCode; } }

        public void Dispose()
        {
            if (m_Process.HasExited) return;
            m_Process.Kill();
            m_Process.WaitForExit();
        }
    }
}
