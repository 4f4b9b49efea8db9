/*
 * Drives NetworkTask end to end over loopback TCP. Connect starts the game, posts a connect
 * request, then pumps frames until the status leaves Connecting. One test talks to an external
 * GameServer process: it checks that a posted request is logged there and that the reply, still
 * packed, is handed to the task registered as TitleTask. The other tests cover a refused
 * connection, where posted packets wait in the static backup list, and a server that closes the
 * socket.
 */
using System.Collections.Generic;
using FY.Tasks.Base;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using Xunit;

namespace Oblefen.Tests
{
    public class NetworkTaskTests
    {
        /// <summary>Stands where the title task will stand, keeping what is handed on to it.</summary>
        class Receiver : Task
        {
            public readonly List<Message> Messages = new List<Message>();

            public Receiver() : base(TaskType.TitleTask, 50) { }

            /// <summary>
            /// Each message is kept whole, so the first test can cast its Param to ProtocolBase and
            /// unpack it.
            /// </summary>
            public override object HandleMessage(Message msg)
            {
                Messages.Add(msg);
                return null;
            }
        }

        static NetworkTask Connect(int port)
        {
            Game.Start();
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer("127.0.0.1", (ushort)port, 3f));
            NetworkTask network = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            // RunUntil must return true, or the connect attempt never settled; the caller then
            // checks which final status was reached.
            Assert.True(Game.RunUntil(() => network.ConnectStatus != ConnectStatus.Connecting));
            return network;
        }

        [Fact]
        public void PostedPacketReachesTheServerAndItsReplyIsHandedOn()
        {
            int port = Game.FreePort();
            // The server process gets the port and the replies file next to the test binaries, and
            // it must print "listening" before the client connects.
            using (Proc server = new Proc("GameServer", port + " " + System.IO.Path.Combine(System.AppContext.BaseDirectory, "replies.json")))
            {
                Assert.True(server.WaitFor("listening"));
                NetworkTask network = Connect(port);
                Assert.Equal(ConnectStatus.Connected, network.ConnectStatus);
                Receiver title = new Receiver();
                GData.AddTask(title);

                NetworkTask.PostPacket(new C2M_GetTrainingHero { challenger_ID = 42 });

                // The reply reaches the receiver as a raw ProtocolBase, and its Data is unpacked
                // into the concrete type to check the fields the replies file supplies.
                Assert.True(Game.RunUntil(() => title.Messages.Count > 0));
                Assert.True(server.WaitFor("recv C2M_GetTrainingHero {challenger_ID=42}"));
                ProtocolBase packet = (ProtocolBase)title.Messages[0].Param;
                Assert.Equal(ProtocolID.M2C_GetTrainingHero, packet.ID);
                M2C_GetTrainingHero reply = new M2C_GetTrainingHero();
                reply.Unpack(packet.Data);
                Assert.Equal(7, reply.myTrainingHero.lAID);
                Assert.Equal(12, reply.myTrainingHero.cHeroDatas[0].nLevel);
            }
        }

        [Fact]
        public void RefusedConnectionFailsAndPacketsWaitInTheBackupList()
        {
            NetworkTask network = Connect(Game.FreePort());
            Assert.Equal(ConnectStatus.FailedConnect, network.ConnectStatus);

            // The backup list is static and outlives a single test, so it is emptied first to make
            // the single-entry check exact.
            NetworkTask.m_C2M_BackupList.Clear();
            C2M_GetTrainingHero packet = new C2M_GetTrainingHero();
            NetworkTask.PostPacket(packet);
            Assert.Same(packet, Assert.Single(NetworkTask.m_C2M_BackupList));
        }

        [Fact]
        public void ServerClosingTheLinkEndsInDisConnected()
        {
            System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            NetworkTask network = Connect(((System.Net.IPEndPoint)listener.LocalEndpoint).Port);
            Assert.Equal(ConnectStatus.Connected, network.ConnectStatus);
            listener.AcceptTcpClient().Close();
            listener.Stop();
            Assert.True(Game.RunUntil(() => network.ConnectStatus == ConnectStatus.DisConnected));

            // The status is checked right after the post with no pumping, so the disconnect takes
            // effect before PostMessage returns.
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
            Assert.Equal(ConnectStatus.IDLE, network.ConnectStatus);
        }
    }
}
