using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's missions, fought with the player's guild battles; its buttons start a battle and buy
/// another.
/// </summary>
public class GuildMissionWnd : GeneralWnd<GuildMissionWnd>
{
    public UILabel m_BattleCount;
    public GameObject m_BattleBtn;
    public GameObject m_BuyBattleBtn;

    void Start()
    {
        UIEventListener.Get(m_BattleBtn).onClick = go => NetworkTask.PostPacket(new C2M_GuildCreateBattle());
        UIEventListener.Get(m_BuyBattleBtn).onClick = go => NetworkTask.PostPacket(new C2M_AddGuildBattleCount());
        GoMissionBattle(null);
    }

    /// <summary>Readies the mission battle: shows the guild battles the player has left.</summary>
    public void GoMissionBattle(GameObject go)
    {
        m_BattleCount.text = GData.PlayerParams.m_GuildMyInfo.iGuildBattleCount.ToString();
    }
}
