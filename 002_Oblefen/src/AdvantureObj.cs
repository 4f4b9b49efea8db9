using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// One expedition slot of the adventure window: the hero in it, and whether an expedition runs.
/// </summary>
public class AdvantureObj : MonoBehaviour
{
    public UILabel m_HeroName;
    public GameObject m_OnAdvanture;

    public DB_ADVANTURE_DATA m_AdvantureDBData;
    public DB_HERO_DATA m_HeroDBData;

    public void SetData()
    {
        _HERODATA_ hero = m_HeroDBData == null ? null : _HERODATA_.GetData(m_HeroDBData.uXID);
        m_HeroName.text = hero == null ? string.Empty : hero.pName;
        m_OnAdvanture.SetActive(m_AdvantureDBData != null);
    }
}
