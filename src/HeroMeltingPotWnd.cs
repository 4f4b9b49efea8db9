using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The melting pot, where heroes are melted down into the pot's experience: the gold, the pot's
/// experience against its limit and the experience just gained. The heroes picked in the list are
/// eaten or fired; the item pot button opens the item pot over it. The summon button leads to the
/// draw.
/// </summary>
public class HeroMeltingPotWnd : MonoBehaviour
{
    public GameObject m_SummonBtn;
    public UILabel m_Money;
    public UILabel m_Exp;
    public UILabel m_GetExp;
    public UIGrid m_HeroList;
    public GameObject m_EatBtn;
    public GameObject m_FireBtn;
    public GameObject m_ItemPotBtn;

    readonly List<long> m_Picked = new List<long>();

    void Start()
    {
        UIEventListener.Get(m_EatBtn).onClick = go => { if (m_Picked.Count > 0) NetworkTask.PostPacket(new C2M_EatHero { lHeroUIDs = m_Picked.ToArray() }); };
        UIEventListener.Get(m_FireBtn).onClick = go => { if (m_Picked.Count > 0) NetworkTask.PostPacket(new C2M_FireHero { lHeroUIDs = m_Picked.ToArray() }); };
        UIEventListener.Get(m_ItemPotBtn).onClick = go => MainScreen.self.OpenMeltingPotWnd(false, false, true);
    }

    /// <summary>Opens the pot: bSummon shows the summon button, bSound plays the door's sound, bItemPot opens the item pot over it.</summary>
    public void Init(bool bSummon, bool bSound, bool bItemPot = false)
    {
        m_SummonBtn.SetActive(bSummon);
        ObjShow(true, bSound);
        if (bItemPot)
            GeneralWnd<ItemMeltingPotWnd>.Create("ItemMeltingPotWnd", "ResGUI/ItemMeltingPotWnd/");
    }

    public void ObjShow(bool bShow, bool bSound)
    {
        if (bShow && bSound)
            GData.soundManager.PlayClickDoor();
        gameObject.SetActive(bShow);
        if (bShow)
        {
            InitForMoneyBlock();
            HeroSelectWnd2.ListHeroes(m_HeroList, m_Picked, true);
        }
    }

    public void AfterM2C_EatHero(int nExp)
    {
        m_GetExp.text = string.Format(_STRINGDATA_.GetString(4309), nExp);
        InitForMoneyBlock();
        HeroSelectWnd2.ListHeroes(m_HeroList, m_Picked, true);
    }

    /// <summary>Shows the gold and the pot's experience as they are now.</summary>
    public void InitForMoneyBlock()
    {
        m_Money.text = GData.PlayerParams.m_SelfData.nMoney.ToString();
        m_Exp.text = GData.PlayerParams.m_SelfData.nMeltingPotExp + "/" + GData.PlayerParams.GetMaxMelitingPotExp();
    }
}
