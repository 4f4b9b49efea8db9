using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The book of the special areas open to the player, asked for as it opens.
/// </summary>
public class VientianeBookWnd : GeneralWnd<VientianeBookWnd>
{
    public UIGrid m_SPAreaList;

    void Start()
    {
        NetworkTask.PostPacket(new C2M_LoadSPArea());
    }

    public void OpenActiveMap(M2C_LoadSPArea spArea)
    {
        RankingBoardWnd.ShowLines(m_SPAreaList, spArea.aSPMapDatas.Length);
    }
}
