using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using FY.Tasks.Base;
using TELRELIN.Network;
using Oblefen.Tasks;

namespace TELRELIN.NetworkTasks
{
    /// <summary>
    /// Owns the one TCP connection to the server. A packet on the wire is its Pack() bytes behind
    /// a U32 length. Every packet received is handed on to the title and main tasks.
    /// </summary>
    public class NetworkTask : FY.Tasks.Base.Task
    {
        public const int Message_SendMessageToServer = 1;
        public const int Message_ConnectServer = 20001;
        public const int Message_Disconnect = 20002;

        /// <summary>Packets waiting to be posted, one a frame, by the main task.</summary>
        public static Queue<ProtocolBase> m_C2M_Queue = new Queue<ProtocolBase>();

        /// <summary>Packets that could not be sent while the link was down, to resend on reconnect.</summary>
        public static List<ProtocolBase> m_C2M_BackupList = new List<ProtocolBase>();

        public ConnectStatus ConnectStatus = ConnectStatus.IDLE;

        static GameObject m_ConnectingObject;

        static readonly Dictionary<ProtocolID, KeyValuePair<Action<bool, object>, object>> m_Callbacks = new Dictionary<ProtocolID, KeyValuePair<Action<bool, object>, object>>();

        /// <summary>One connection and what its reader thread has received.</summary>
        class Link
        {
            public TcpClient client = new TcpClient();
            public System.Threading.Tasks.Task connect;
            public float deadline;
            public readonly ConcurrentQueue<ProtocolBase> received = new ConcurrentQueue<ProtocolBase>();
            public volatile bool lost;
        }

        Link m_Link;

        public NetworkTask(int priority)
            : base(TaskType.NetworkTask, priority)
        {
        }

        public override void OnRelease()
        {
            Close(ConnectStatus.IDLE);
        }

        public override object HandleMessage(Message msg)
        {
            switch (msg.ID)
            {
                case Message_ConnectServer:
                    Connect((MessageObject_ConnectServer)msg.Param);
                    break;
                case Message_SendMessageToServer:
                    if (msg.Param is CMD_Disconnect) Close(ConnectStatus.IDLE);
                    else Send((ProtocolBase)msg.Param);
                    break;
                case Message_Disconnect:
                    Close(ConnectStatus.IDLE);
                    break;
            }
            return null;
        }

        public override void Update()
        {
            Link link = m_Link;
            if (link == null) return;
            if (ConnectStatus == ConnectStatus.Connecting)
            {
                if (link.connect.IsCompleted && link.client.Connected)
                {
                    ConnectStatus = ConnectStatus.Connected;
                    // What could not be sent while the link was down goes out again, after the log-in, from the main task's queue.
                    foreach (ProtocolBase kept in m_C2M_BackupList) m_C2M_Queue.Enqueue(kept);
                    m_C2M_BackupList.Clear();
                    Thread reader = new Thread(() => Read(link));
                    reader.IsBackground = true;
                    reader.Start();
                }
                else if (link.connect.IsCompleted || Time.realtimeSinceStartup > link.deadline)
                {
                    Close(ConnectStatus.FailedConnect);
                }
                return;
            }
            ProtocolBase packet;
            while (m_Link == link && link.received.TryDequeue(out packet))
            {
                HandOn(packet);
            }
            if (m_Link == link && link.lost) Close(ConnectStatus.DisConnected);
        }

        /// <summary>To the tasks running when the packet arrived: the title task, the main task's
        /// handler of that packet, and the callback of the request it answers.</summary>
        static void HandOn(ProtocolBase packet)
        {
            MainTask main = (MainTask)GData.GetTask(TaskType.MainTask);
            GData.PostMessage(TaskType.TitleTask, TitleTask.Message_Protocol, packet);
            if (main != null) main.HandleProtocol(packet);
            KeyValuePair<Action<bool, object>, object> callback;
            if (m_Callbacks.TryGetValue(packet.ID, out callback))
            {
                m_Callbacks.Remove(packet.ID);
                callback.Key(true, callback.Value);
            }
        }

        void Connect(MessageObject_ConnectServer target)
        {
            Close(ConnectStatus.Connecting);
            Link link = new Link();
            link.deadline = Time.realtimeSinceStartup + target.timeout;
            link.connect = link.client.ConnectAsync(target.ipaddress, target.port);
            m_Link = link;
        }

        void Close(ConnectStatus status)
        {
            if (m_Link != null)
            {
                m_Link.client.Close();
                m_Link = null;
            }
            ConnectStatus = status;
        }

        void Send(ProtocolBase protocol)
        {
            if (ConnectStatus != ConnectStatus.Connected)
            {
                m_C2M_BackupList.Add(protocol);
                return;
            }
            try
            {
                WritePacket(m_Link.client.GetStream(), protocol);
            }
            catch (Exception)
            {
                m_C2M_BackupList.Add(protocol);
                m_Link.lost = true;
            }
        }

        static void Read(Link link)
        {
            try
            {
                ProtocolBase packet;
                while ((packet = ReadPacket(link.client.GetStream())) != null) link.received.Enqueue(packet);
            }
            catch (Exception)
            {
            }
            link.lost = true;
        }

        public static void WritePacket(Stream stream, ProtocolBase protocol)
        {
            protocol.Pack();
            byte[] frame = new byte[4 + protocol.Data.Length];
            BitConverter.GetBytes((uint)protocol.Data.Length).CopyTo(frame, 0);
            protocol.Data.CopyTo(frame, 4);
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>The next packet (its ID and its whole Pack() bytes in Data), or null at the end of the stream.</summary>
        public static ProtocolBase ReadPacket(Stream stream)
        {
            byte[] length = ReadFully(stream, 4);
            if (length == null) return null;
            byte[] data = ReadFully(stream, (int)BitConverter.ToUInt32(length, 0));
            if (data == null || data.Length < 4) return null;
            return new ProtocolBase { ID = (ProtocolID)BitConverter.ToUInt32(data, 0), Data = data };
        }

        static byte[] ReadFully(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int at = 0; at < count; )
            {
                int n = stream.Read(buffer, at, count - at);
                if (n <= 0) return null;
                at += n;
            }
            return buffer;
        }

        public static void PostPacket(ProtocolBase protocol)
        {
            GData.PostMessage(TaskType.NetworkTask, Message_SendMessageToServer, protocol);
        }

        /// <summary>Posts the request; its reply (C2M_X answered by M2C_X) calls back with true and param.</summary>
        public static void PostPacket(ProtocolBase protocol, Action<bool, object> callBack, object param = null)
        {
            m_Callbacks[(ProtocolID)Enum.Parse(typeof(ProtocolID), "M2C_" + protocol.GetType().Name.Substring(4))] = new KeyValuePair<Action<bool, object>, object>(callBack, param);
            PostPacket(protocol);
        }

        /// <summary>Shows the connecting overlay for at most <paramref name="timeout"/> seconds.</summary>
        public static void ShowConnectingObject(float timeout)
        {
            DestroyConnectingObject();
            m_ConnectingObject = GData.dataLoadManager.LoadObject("ConnectingObject", "ResGUI/");
            m_ConnectingObject.transform.parent = GData.m_MainPanel.transform;
            UnityEngine.Object.Destroy(m_ConnectingObject, timeout);
        }

        public static void DestroyConnectingObject()
        {
            if (m_ConnectingObject != null)
            {
                UnityEngine.Object.Destroy(m_ConnectingObject);
                m_ConnectingObject = null;
            }
        }
    }
}
