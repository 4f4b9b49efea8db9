/// <summary>
/// Network messages.
/// </summary>
using TELRELIN.Network.Protocols.GameClient.GameServer;

namespace TELRELIN.NetworkTasks {
    /// <summary>
    /// Holds the connect payload that Reconnect posts with Message_ConnectServer: the server
    /// address, the port and the timeout, all set once by the constructor.
    /// </summary>
    public class MessageObject_ConnectServer {
        public string ipaddress;
        public ushort port;
        public float timeout;

        public MessageObject_ConnectServer (string ip, ushort port, float timeout) {
            ipaddress = ip;
            this.port = port;
            this.timeout = timeout;
        }
    }
}
