using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The book of the special areas open to the player.
/// </summary>
public class VientianeBookWnd : GeneralWnd<VientianeBookWnd>
{
    public UIGrid m_SPAreaList;

    public void OpenActiveMap(M2C_LoadSPArea spArea)
    {
        RankingBoardWnd.ShowLines(m_SPAreaList, spArea.aSPMapDatas.Length);
    }
}
