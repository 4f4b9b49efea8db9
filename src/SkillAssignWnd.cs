using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// The skills of the wall battle: the battle's data and skill tab, and the panel that offers skill
/// points (the special shop's product, asked for by its button, bought with the panel's). The
/// upgrade button upgrades a skill of the tab shown; the reset button resets the skills.
/// </summary>
public class SkillAssignWnd : GeneralWnd<SkillAssignWnd>
{
    public GameObject m_BuySkillPointBtn;
    public GameObject m_BuySkillWnd;
    public UILabel m_BuyPrice;
    public GameObject m_CloseBuySkillBtn;
    public GameObject m_BuyBtn;
    public GameObject m_UpgradeBtn;
    public GameObject m_ResetBtn;

    public DB_HITWALL_DATA m_HitWallData;
    public DB_HITWALL_SCHEDULE_DATA m_HitWallSchedule;
    public int m_nType;

    void Start()
    {
        UIEventListener.Get(m_BuySkillPointBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.Special_Shop });
        UIEventListener.Get(m_CloseBuySkillBtn).onClick = CloseBuySkillWnd;
        UIEventListener.Get(m_BuyBtn).onClick = go => NetworkTask.PostPacket(new C2M_HitWallBuySkillPoint());
        UIEventListener.Get(m_UpgradeBtn).onClick = go => NetworkTask.PostPacket(new C2M_HitWallUpgradeSkill { bType = (byte)m_nType });
        UIEventListener.Get(m_ResetBtn).onClick = go => NetworkTask.PostPacket(new C2M_HitWallResetSkill());
    }

    /// <summary>The battle's data and schedule, on skill tab nType.</summary>
    public void Init(DB_HITWALL_DATA data, DB_HITWALL_SCHEDULE_DATA schedule, int nType)
    {
        m_HitWallData = data;
        m_HitWallSchedule = schedule;
        m_nType = nType;
    }

    public void OpenBuySkillPointWnd(DB_SHOP_ITEM_DATA ShopData)
    {
        m_BuyPrice.text = string.Format(_STRINGDATA_.GetString(2022), ShopData.uShopProductPrice);
        m_BuySkillWnd.SetActive(true);
    }

    public void CloseBuySkillWnd(GameObject go)
    {
        m_BuySkillWnd.SetActive(false);
    }
}
