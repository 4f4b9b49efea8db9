using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The arena: the player's PvP team and points, the defenders to challenge, the battle buffs of
/// each hero group until lChangeBuffTime, the team edit part, the notice that points wait to be
/// spent, and the bonus button, which opens the PvP shop on its products. Opening asks for the
/// PvP data; the edit button shows the team edit part, whose set button makes the player's party
/// the PvP team; the buy button buys more battles.
/// </summary>
public class PvPWnd : GeneralWnd<PvPWnd>
{
    public UILabel m_PvPBonusPointLabel;
    public UIGrid m_TeamList;
    public UIGrid m_DefenderList;
    public UIGrid m_BuffList;
    public UILabel m_BuffTime;
    public GameObject m_EditWnd;
    public GameObject m_RewardNotice;
    public GameObject m_BonusBtn;
    public GameObject m_EditBtn;
    public GameObject m_SetTeamBtn;
    public GameObject m_BuyCountBtn;

    void Start()
    {
        UIEventListener.Get(m_BonusBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.PvP_Shop });
        UIEventListener.Get(m_EditBtn).onClick = go => GoPvPEditWnd(true);
        UIEventListener.Get(m_SetTeamBtn).onClick = go => NetworkTask.PostPacket(new C2M_SetPvPTeam { lHeroUniqIDs = GData.PlayerParams.m_Party });
        UIEventListener.Get(m_BuyCountBtn).onClick = go => NetworkTask.PostPacket(new C2M_BuyPvPBattleCount());
        NetworkTask.PostPacket(new C2M_GetPvPBattleData());
    }

    public void SetDefenders(DB_PVP_DATA playerPvPData, Dictionary<byte, List<uint>> PvPBattleBuffs = null, long lChangeBuffTime = 0)
    {
        m_PvPBonusPointLabel.text = playerPvPData.iPvPPoint.ToString();
        BattleWnd.ShowHeros(m_TeamList, playerPvPData.cHeroDatas);
        ListItemObj.Clear(m_DefenderList);
        foreach (DB_PVP_DATA defender in GData.PlayerParams.m_PvPBattleDefenders)
        {
            ListItemObj.Create(m_DefenderList, defender.iPvPPoint.ToString(), defender.cHeroDatas.Length.ToString());
        }
        if (PvPBattleBuffs != null)
        {
            ListItemObj.Clear(m_BuffList);
            foreach (KeyValuePair<byte, List<uint>> buffs in PvPBattleBuffs)
            {
                ListItemObj.Create(m_BuffList, buffs.Key.ToString(), string.Join(" ", buffs.Value));
            }
            m_BuffTime.text = new System.DateTime(lChangeBuffTime).ToString("yyyy/MM/dd HH:mm");
        }
    }

    public void GoPvPEditWnd(bool bShow)
    {
        m_EditWnd.SetActive(bShow);
    }

    public void GetRewardNotice()
    {
        m_RewardNotice.SetActive(GData.PlayerParams.m_MyPvPBattleData.iPvPPoint > 0);
    }

    /// <summary>More battles were bought: the arena shows the player's PvP data again.</summary>
    public void BuyBattleCount()
    {
        SetDefenders(GData.PlayerParams.m_MyPvPBattleData);
    }

    public void OnGetBonus(DB_SHOP_ITEM_DATA[] aProductDatas)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.NULL, BackKeys.BackBtnType.PVP_WND_SHOP);
        GeneralWnd<PvPShopWnd>.Create("PvPShopWnd", "ResGUI/MapWnd/").ObjShow(true, aProductDatas);
    }
}
