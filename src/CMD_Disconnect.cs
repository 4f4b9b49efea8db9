using TELRELIN.Network;

/// <summary>
/// Not a packet but an order to the NetworkTask, sent as one: it closes the link instead of
/// sending anything.
/// </summary>
public class CMD_Disconnect : ProtocolBase
{
}
