// Stand-in for the game's account and main servers (not the servers; no game rules live here).
// Listens on 127.0.0.1 at the port given, prints every packet it receives (class name and
// fields), and answers each from the reply file: JSON mapping a request class name to a list of
// replies, each {"class": "M2C_Xxx", "field": value, ...}, filled into the game's protocol class
// and sent with the game's own framing.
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
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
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
                    JsonElement replies;
                    if (!s_Replies.TryGetProperty(type.Name, out replies)) continue;
                    foreach (JsonElement reply in replies.EnumerateArray())
                    {
                        ProtocolBase answer = (ProtocolBase)Fill(s_ByName[reply.GetProperty("class").GetString()], reply);
                        lock (client) NetworkTask.WritePacket(stream, answer);
                        Console.WriteLine("send " + Describe(answer));
                    }
                }
            }
            catch (IOException)
            {
            }
        }
        Console.WriteLine("disconnected");
    }

    static object Fill(Type type, JsonElement json)
    {
        if (type == typeof(string)) return json.GetString();
        if (type == typeof(bool)) return json.GetBoolean();
        if (type.IsEnum) return json.ValueKind == JsonValueKind.String ? Enum.Parse(type, json.GetString()) : Enum.ToObject(type, json.GetInt64());
        if (type.IsPrimitive) return Convert.ChangeType(json.GetDouble(), type);
        if (type.IsArray)
        {
            JsonElement[] items = json.EnumerateArray().ToArray();
            Array array = Array.CreateInstance(type.GetElementType(), items.Length);
            for (int i = 0; i < items.Length; i++) array.SetValue(Fill(type.GetElementType(), items[i]), i);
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
