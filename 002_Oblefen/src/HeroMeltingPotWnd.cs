using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The melting pot, where heroes are melted down into the pot's experience: the gold, the pot's
/// experience against its limit and the experience just gained. The summon button leads to the
/// draw.
/// </summary>
public class HeroMeltingPotWnd : MonoBehaviour
{
    public GameObject m_SummonBtn;
    public UILabel m_Money;
    public UILabel m_Exp;
    public UILabel m_GetExp;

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
            InitForMoneyBlock();
    }

    public void AfterM2C_EatHero(int nExp)
    {
        m_GetExp.text = string.Format(_STRINGDATA_.GetString(4309), nExp);
        InitForMoneyBlock();
    }

    /// <summary>Shows the gold and the pot's experience as they are now.</summary>
    public void InitForMoneyBlock()
    {
        m_Money.text = GData.PlayerParams.m_SelfData.nMoney.ToString();
        m_Exp.text = GData.PlayerParams.m_SelfData.nMeltingPotExp + "/" + GData.PlayerParams.GetMaxMelitingPotExp();
    }
}
