// Stand-in for the game's account and main servers (not the servers; no game rules live here).
// Listens on 127.0.0.1 at the port given, prints every packet it receives (class name and
// fields), and answers each from the reply file: JSON mapping a request class name to a list of
// replies, each {"class": "M2C_Xxx", "field": value, ...}, filled into the game's protocol class
// and sent with the game's own framing. A key may also name one of the request's field values
// ("C2M_Xxx Field=8"); such a key is taken before the bare class name.
// It reads lines on its standard input: "push KEY" sends the replies under the key "push KEY"
// to the game last connected (the messages a server sends on its own), "drop" closes that
// connection and keeps listening.
//   usage: GameServer <port> <replies.json>
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using TELRELIN.Network;
using TELRELIN.NetworkTasks;

static class Program
{
    static readonly Dictionary<string, Type> s_ByName = new Dictionary<string, Type>();
    static readonly Dictionary<ProtocolID, Type> s_ById = new Dictionary<ProtocolID, Type>();
    static JsonElement s_Replies;
    static TcpClient s_Client;

    static void Main(string[] args)
    {
        foreach (Type t in typeof(ProtocolBase).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(ProtocolBase)) && t.GetConstructor(Type.EmptyTypes) != null))
        {
            s_ByName[t.Name] = t;
            s_ById[((ProtocolBase)Activator.CreateInstance(t)).ID] = t;
        }
        s_Replies = JsonDocument.Parse(File.ReadAllText(args[1])).RootElement;
        TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
        listener.Start();
        Console.WriteLine("listening on 127.0.0.1:" + args[0]);
        Thread console = new Thread(ReadCommands);
        console.IsBackground = true;
        console.Start();
        while (true)
        {
            TcpClient client = s_Client = listener.AcceptTcpClient();
            Thread session = new Thread(() => Serve(client));
            session.IsBackground = true;
            session.Start();
        }
    }

    static void Serve(TcpClient client)
    {
        Console.WriteLine("connected");
        using (client)
        {
            Stream stream = client.GetStream();
            try
            {
                ProtocolBase packet;
                while ((packet = NetworkTask.ReadPacket(stream)) != null)
                {
                    Type type;
                    if (!s_ById.TryGetValue(packet.ID, out type))
                    {
                        Console.WriteLine("recv unknown id " + (uint)packet.ID);
                        continue;
                    }
                    ProtocolBase request = (ProtocolBase)Activator.CreateInstance(type);
                    request.Unpack(packet.Data);
                    Console.WriteLine("recv " + Describe(request));
                    JsonElement replies = s_Replies.EnumerateObject().Where(p => Matches(p.Name, request)).Select(p => p.Value).FirstOrDefault();
                    if (replies.ValueKind == JsonValueKind.Undefined && !s_Replies.TryGetProperty(type.Name, out replies)) continue;
                    Send(client, replies);
                }
            }
            // A link dropped while a reply is being sent ends the session, not the server.
            catch (Exception e) when (e is IOException || e is InvalidOperationException)
            {
                Console.WriteLine("link closed: " + e.Message);
            }
        }
        Console.WriteLine("disconnected");
    }

    static void Send(TcpClient client, JsonElement replies)
    {
        foreach (JsonElement reply in replies.EnumerateArray())
        {
            ProtocolBase answer = (ProtocolBase)Fill(s_ByName[reply.GetProperty("class").GetString()], reply);
            lock (client) NetworkTask.WritePacket(client.GetStream(), answer);
            Console.WriteLine("send " + Describe(answer));
        }
    }

    /// <summary>The commands typed on standard input, until it ends; the server keeps running after.</summary>
    static void ReadCommands()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            JsonElement replies;
            try
            {
                if (line == "drop") s_Client.Client.Shutdown(SocketShutdown.Both);
                else if (line.StartsWith("push ") && s_Replies.TryGetProperty(line, out replies)) Send(s_Client, replies);
                else Console.WriteLine("unknown command " + line);
            }
            catch (Exception e)
            {
                Console.WriteLine("not done: " + e.Message);
            }
        }
    }

    /// <summary>Whether a key "C2M_Xxx Field=value" names this request and the value of its field.</summary>
    static bool Matches(string key, ProtocolBase request)
    {
        string[] parts = key.Split(new[] { ' ', '=' }, 3);
        FieldInfo f = request.GetType().GetField(parts.Length == 3 && parts[0] == request.GetType().Name ? parts[1] : "");
        return f != null && Convert.ToString(f.GetValue(request), System.Globalization.CultureInfo.InvariantCulture) == parts[2];
    }

    static object Fill(Type type, JsonElement json)
    {
        if (type == typeof(string)) return json.GetString();
        if (type == typeof(bool)) return json.GetBoolean();
        if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
        if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
        if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(element));
            foreach (JsonElement item in json.EnumerateArray()) list.Add(Fill(element, item));
            if (!type.IsArray) return list;
            Array array = Array.CreateInstance(element, list.Count);
            list.CopyTo(array, 0);
            return array;
        }
        object value = Activator.CreateInstance(type);
        foreach (JsonProperty p in json.EnumerateObject())
        {
            if (p.Name == "class") continue;
            FieldInfo f = type.GetField(p.Name);
            if (f == null) throw new ArgumentException(type.Name + " has no field " + p.Name);
            f.SetValue(value, Fill(f.FieldType, p.Value));
        }
        return value;
    }

    static string Describe(object value)
    {
        if (value == null) return "null";
        if (value is string s) return "\"" + s + "\"";
        if (value is IEnumerable list) return "[" + string.Join(", ", list.Cast<object>().Select(Describe)) + "]";
        if (!(value is ProtocolBase)) return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        IEnumerable<string> fields = value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
            .Where(f => f.DeclaringType != typeof(ProtocolBase)).Select(f => f.Name + "=" + Describe(f.GetValue(value)));
        return value.GetType().Name + " {" + string.Join(", ", fields) + "}";
    }
}
