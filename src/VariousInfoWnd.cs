using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The player's records of all kinds, as the server sends them.
/// </summary>
public class VariousInfoWnd : GeneralWnd<VariousInfoWnd>
{
    public UILabel m_InfoNum;

    public void Init(DB_VARIOUS_INFO[] variousInfos)
    {
        m_InfoNum.text = variousInfos.Length.ToString();
    }
}
