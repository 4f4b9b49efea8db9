using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero's level up: shows the hero at its new level when the server confirms it.
/// </summary>
public class HeroLevelUpWnd : GeneralWnd<HeroLevelUpWnd>
{
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public GameObject m_SuccessAnim;

    public void ShowSuccessAnim(M2C_UpdataLevelUp data)
    {
        HeroWnd.ShowHero(data.HeroData, m_HeroName, m_HeroRank);
        m_SuccessAnim.SetActive(true);
    }
}
