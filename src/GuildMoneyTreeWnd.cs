using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The guild's money tree, shaken for gold a number of times a day with its button.
/// </summary>
public class GuildMoneyTreeWnd : GeneralWnd<GuildMoneyTreeWnd>
{
    public UILabel m_RemainTimes;
    public UILabel m_Money;
    public GameObject m_PlayBtn;

    void Start()
    {
        UIEventListener.Get(m_PlayBtn).onClick = go => NetworkTask.PostPacket(new C2M_PlayMoneyTree());
        // In JP the tries left come from the VIP bonus data, as M2C_GetCHVIPBounsData writes them.
        if (GData.CheckCountry_JP())
            m_RemainTimes.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(5496), GData.PlayerParams.m_CHVIPBounsData.nMoneyTreeTimes);
    }

    /// <summary>Shakes the tree without the phone's gyro: the gold it gave is shown.</summary>
    public void PlayAnimWishoutGyro(M2C_PlayMoneyTree reply)
    {
        GData.soundManager.PlayLvUpTake();
        m_Money.text = reply.accResData.nMoney.ToString();
    }
}
