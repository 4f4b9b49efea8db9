using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The party before a map battle. Going to battle blocks the menus and the back button and asks
/// the server for the battle on the map picked (MainScreen.m_uNowMap); if it cannot start, or once
/// it is over, the button comes back. The heroes picked in its list, in the order picked, are saved
/// as the party.
/// </summary>
public class PartyWnd : GeneralWnd<PartyWnd>
{
    public PartyObj m_PartyObj;
    public GameObject m_GoBattleBtn;
    public UILabel m_GoBattleLabel;
    public UISprite m_GoBattleBtnBg;
    public UIGrid m_SelectList;
    public GameObject m_SaveBtn;

    readonly List<long> m_Picked = new List<long>();

    void Start()
    {
        m_PartyObj.SetParty(GData.PlayerParams.m_Party);
        UIEventListener.Get(m_GoBattleBtn).onClick = go => GoToBattle();
        HeroSelectWnd2.ListHeroes(m_SelectList, m_Picked, true);
        UIEventListener.Get(m_SaveBtn).onClick = go => SaveParty();
    }

    /// <summary>Saves the heroes picked as the party, one a position; the party saved then shows.</summary>
    void SaveParty()
    {
        long[] party = new long[(int)_PARTY_POS_DEFINE_._MAX_POS_];
        m_Picked.CopyTo(0, party, 0, System.Math.Min(m_Picked.Count, party.Length));
        NetworkTask.PostPacket(new C2M_SaveParty { LogParty = party }, (bDone, param) => m_PartyObj.SetParty(GData.PlayerParams.m_Party));
    }

    public void GoToBattle()
    {
        MainScreen.self.m_BackKeys.m_BackBtn.SetActive(false);
        MainScreen.self.m_MenuBottoms.SetBlock(true, false);
        NGUITools.SetActive(m_GoBattleLabel.gameObject, false);
        m_GoBattleBtnBg.alpha = 0.5f;
        NetworkTask.PostPacket(new C2M_CreateBattle { uMapID = MainScreen.self.m_uNowMap });
    }

    /// <summary>After the battle the button comes back, and the menus and the back button with it.</summary>
    public void ResetGoBattle()
    {
        MainScreen.self.m_BackKeys.m_BackBtn.SetActive(true);
        MainScreen.self.m_MenuBottoms.SetBlock(false, false);
        NGUITools.SetActive(m_GoBattleLabel.gameObject, true);
        m_GoBattleBtnBg.alpha = 1f;
    }
}
