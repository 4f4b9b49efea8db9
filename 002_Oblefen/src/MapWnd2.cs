using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The map: the way to the party before a battle, and to the book of special areas once there
/// are some.
/// </summary>
public class MapWnd2 : GeneralWnd<MapWnd2>
{
    public GameObject m_PartyBtn;
    public GameObject m_SPAreaBtn;

    void Start()
    {
        UIEventListener.Get(m_PartyBtn).onClick = go => GeneralWnd<PartyWnd>.Create("PartyWnd", "ResGUI/PartyWnd/");
        UIEventListener.Get(m_SPAreaBtn).onClick = go => GeneralWnd<VientianeBookWnd>.Create("VientianeBookWnd", "ResGUI/VientianeBookWnd/");
    }

    public void OnM2C_LoadSPArea(M2C_LoadSPArea spArea)
    {
        m_SPAreaBtn.SetActive(spArea.aSPMapDatas.Length > 0);
    }
}
