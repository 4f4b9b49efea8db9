using UnityEngine;

/// <summary>
/// The guild's missions, fought with the player's guild battles.
/// </summary>
public class GuildMissionWnd : GeneralWnd<GuildMissionWnd>
{
    public UILabel m_BattleCount;

    void Start()
    {
        GoMissionBattle(null);
    }

    /// <summary>Readies the mission battle: shows the guild battles the player has left.</summary>
    public void GoMissionBattle(GameObject go)
    {
        m_BattleCount.text = GData.PlayerParams.m_GuildMyInfo.iGuildBattleCount.ToString();
    }
}
