using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A party shown over another window (the arena's training party), closed with its button; the
/// start button fights the training battle with it against the player of the FriendDataTip.
/// </summary>
public class AlertPartyWnd : GeneralWnd<AlertPartyWnd>
{
    public enum EDIT_PARTY_TYPE
    {
        ARENA,
    }

    public PartyObj m_PartyObj;
    public GameObject m_CloseBtn;
    public GameObject m_StartBtn;

    long[] m_lHeroUniqIDs;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
        UIEventListener.Get(m_StartBtn).onClick = go => NetworkTask.PostPacket(new C2M_StartTrainingBattle { challenger_ID = GeneralWnd<FriendDataTip>.m_Self.m_lFAid, myTrainingHeroIDs = m_lHeroUniqIDs });
    }

    public static AlertPartyWnd Create(Transform parent, Vector3 pos, long[] lHeroUniqIDs, EDIT_PARTY_TYPE type, int nIndex)
    {
        AlertPartyWnd wnd = Create("AlertPartyWnd", "ResGUI/AlertPartyWnd/");
        wnd.transform.parent = parent;
        wnd.transform.localPosition = pos;
        wnd.m_lHeroUniqIDs = lHeroUniqIDs;
        wnd.m_PartyObj.SetParty(lHeroUniqIDs);
        return wnd;
    }
}
