using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The challenge stages of a special map (m_ChallengeData), the bonus item just got, and the
/// stage's missions.
/// </summary>
public class ChallengeWnd : GeneralWnd<ChallengeWnd>
{
    public UILabel m_MapID;
    public UILabel m_BonusItem;
    public GameObject m_MissionObj;
    public DB_CHALLENGE_DATA m_ChallengeData;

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
