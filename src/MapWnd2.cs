using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The map: the maps (a click enters one: the party before its battle), the way to the party,
/// to the book of special areas once there are some, to the challenge stages and to PvE.
/// </summary>
public class MapWnd2 : GeneralWnd<MapWnd2>
{
    public GameObject m_PartyBtn;
    public GameObject m_SPAreaBtn;
    public UIGrid m_MapList;
    public GameObject m_ChallengeBtn;
    public GameObject m_PvEBtn;

    void Start()
    {
        UIEventListener.Get(m_PartyBtn).onClick = go => GeneralWnd<PartyWnd>.Create("PartyWnd", "ResGUI/PartyWnd/");
        UIEventListener.Get(m_SPAreaBtn).onClick = go => GeneralWnd<VientianeBookWnd>.Create("VientianeBookWnd", "ResGUI/VientianeBookWnd/");
        UIEventListener.Get(m_ChallengeBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetChallengeMapData());
        UIEventListener.Get(m_PvEBtn).onClick = go => GeneralWnd<PvEWnd>.Create("PvEWnd", "ResGUI/MapWnd/");
        foreach (_MAPDATA_ map in _MAPDATA_.GetDataList())
        {
            uint uMapID = map.id;
            ListItemObj item = ListItemObj.Create(m_MapList, uMapID.ToString(), map.nCostAP.ToString());
            item.name = uMapID.ToString();
            UIEventListener.Get(item.gameObject).onClick = go =>
            {
                MainScreen.self.m_uNowMap = uMapID;
                if (GeneralWnd<PartyWnd>.m_Self == null)
                    GeneralWnd<PartyWnd>.Create("PartyWnd", "ResGUI/PartyWnd/");
            };
        }
    }

    public void OnM2C_LoadSPArea(M2C_LoadSPArea spArea)
    {
        m_SPAreaBtn.SetActive(spArea.aSPMapDatas.Length > 0);
    }
}
