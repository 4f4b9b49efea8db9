using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The challenge stages of a special map (m_ChallengeData), the bonus item just got, and the
/// stage's missions; its buttons ask for the missions, the bonus item, the upgrade of all the bonus
/// items, the battle and story B.
/// </summary>
public class ChallengeWnd : GeneralWnd<ChallengeWnd>
{
    public UILabel m_MapID;
    public UILabel m_BonusItem;
    public GameObject m_MissionObj;
    public GameObject m_MissionBtn;
    public GameObject m_ItemBtn;
    public GameObject m_BattleBtn;
    public GameObject m_BuyStoryBBtn;
    public GameObject m_AllItemBtn;
    public DB_CHALLENGE_DATA m_ChallengeData;

    void Start()
    {
        m_MissionObj.SetActive(false);
        UIEventListener.Get(m_MissionBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetChallengeMissionData { uMapID = m_ChallengeData.uSpMapID });
        UIEventListener.Get(m_ItemBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetChallengeAccItem { uSpMapID = m_ChallengeData.uSpMapID });
        UIEventListener.Get(m_BattleBtn).onClick = go => NetworkTask.PostPacket(new C2M_ChallengeCreateBattle { uMapID = m_ChallengeData.uSpMapID });
        UIEventListener.Get(m_BuyStoryBBtn).onClick = go => NetworkTask.PostPacket(new C2M_BuyStoryB { uSpMapID = m_ChallengeData.uSpMapID });
        UIEventListener.Get(m_AllItemBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetChallengeAllItem { uSpMapID = m_ChallengeData.uSpMapID });
    }

    public void Init(M2C_GetChallengeMapData mapData)
    {
        m_ChallengeData = mapData.aChallengeData;
        ResetBMapObj();
    }

    public void ResetBMapObj()
    {
        m_MapID.text = m_ChallengeData.uSpMapID.ToString();
    }

    public void ReSetChangeBonusTypeWnd(uint uItemID, DB_CHALLENGE_DATA aChallengeData)
    {
        m_ChallengeData = aChallengeData;
        ResetBMapObj();
        m_BonusItem.text = _ITEMDATA_.GetData(uItemID).pName;
    }

    public void OnMissionBtn(M2C_GetChallengeMissionData missionData)
    {
        m_MissionObj.SetActive(true);
    }
}
