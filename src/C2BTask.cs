using FY.Tasks.Base;

/// <summary>
/// The client's side of the battle server: the main server names the battle server's address
/// (M2C_BServer_Login) and this task keeps it.
/// </summary>
public class C2BTask : Task
{
    public string m_pIP = string.Empty;
    public ushort m_wPort;
    public bool is_reconnect;

    public C2BTask(int priority)
        : base(TaskType.C2BTask, priority)
    {
    }

    public void SetData(string pIP, ushort wPort, bool be_reconnect)
    {
        m_pIP = pIP;
        m_wPort = wPort;
        is_reconnect = be_reconnect;
    }
}
