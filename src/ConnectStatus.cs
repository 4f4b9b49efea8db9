/// <summary>
/// State of the NetworkTask's connection.
/// </summary>
public enum ConnectStatus
{
    IDLE,
    Connecting,
    Connected,
    FailedConnect,
    DisConnected,
}
