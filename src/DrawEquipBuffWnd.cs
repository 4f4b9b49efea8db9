using System.Collections;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// Added effects of a hero's equipment: the effect it has, the recycle points, what a draw costs,
/// the buttons that draw an effect and change the equipment's effect to the one drawn, and the
/// animation and result of a draw or an injection.
/// </summary>
public class DrawEquipBuffWnd : GeneralWnd<DrawEquipBuffWnd>
{
    public UILabel m_BuffName;
    public UILabel m_MyPoints;
    public UILabel m_NeedPoints;
    /// <summary>The effect drawn (m_Conform).</summary>
    public UILabel m_ConformName;
    public UISpriteAnimation m_Anim;
    /// <summary>The black cover behind the animation, faded in by its tween.</summary>
    public TweenAlpha m_AnimBlack;
    /// <summary>Opens the injection of an effect the player holds (InjectSkillWnd).</summary>
    public GameObject m_InjectBtn;
    public GameObject m_DrawBtn;
    public GameObject m_ChangeBtn;

    /// <summary>The recycle shop's products, one for each group of effect items.</summary>
    public DB_SHOP_ITEM_DATA[] m_RecyclingShopDatas;
    /// <summary>The point shop's products for a draw.</summary>
    public DB_SHOP_ITEM_DATA[] m_PointShopDatas;
    public DB_EQUIP_BUFF_DATA m_Conform;
    /// <summary>The equipment's kind (CEquipType).</summary>
    public byte cEquipType;

    DB_HERO_DATA m_HeroDBData;

    void Start()
    {
        UIEventListener.Get(m_InjectBtn).onClick = OpenInjectSkillWnd;
        UIEventListener.Get(m_DrawBtn).onClick = go => NetworkTask.PostPacket(new C2M_DrawEquipBuff { cType = cEquipType, lHeroUniqueID = m_HeroDBData.lUniqID });
        UIEventListener.Get(m_ChangeBtn).onClick = go => NetworkTask.PostPacket(new C2M_ChangeEquipBuff { cType = cEquipType, lHeroUniqueID = m_HeroDBData.lUniqID });
    }

    void OpenInjectSkillWnd(GameObject go)
    {
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.DRAW_EQUIP_BUFF_WND, BackKeys.BackBtnType.INJECT_SKILL_WND);
        GeneralWnd<InjectSkillWnd>.Create("InjectSkillWnd", "ResGUI/EquipWnd/").SetData(m_HeroDBData, cEquipType);
    }

    /// <summary>Opens on the hero's equipment of kind cEquipType and asks the point shop what a draw costs.</summary>
    public void Init(DB_SHOP_ITEM_DATA[] RecyclingShopDatas, DB_HERO_DATA HeroDBData, byte cEquipType)
    {
        m_RecyclingShopDatas = RecyclingShopDatas;
        m_HeroDBData = HeroDBData;
        this.cEquipType = cEquipType;
        EnterUpdateData();
        UpdateMyRecyclingPoints();
        NetworkTask.PostPacket(new C2M_GetShopProduct { ProductType = (byte)EShoppingType.PointShop });
    }

    public void AfterGetNeedPoints()
    {
        m_NeedPoints.text = m_PointShopDatas.Length > 0 ? string.Format(_STRINGDATA_.GetString(2022), m_PointShopDatas[0].uShopProductPrice) : string.Empty;
    }

    public void UpdateMyRecyclingPoints()
    {
        m_MyPoints.text = GData.PlayerParams.m_SelfData.nRecyclingPoint.ToString();
    }

    /// <summary>Shows the effect the hero's equipment has now.</summary>
    public void EnterUpdateData()
    {
        m_HeroDBData = GData.PlayerParams.GetHeroDataBylUniqID(m_HeroDBData.lUniqID);
        m_BuffName.text = BuffName(cEquipType == (byte)CEquipType.Weapon ? m_HeroDBData.pWBuff : m_HeroDBData.pABuff);
    }

    /// <summary>The draw's animation, and the effect drawn.</summary>
    public void playAnim()
    {
        m_Anim.gameObject.SetActive(true);
        m_AnimBlack.gameObject.SetActive(true);
        m_ConformName.text = BuffName(m_Conform);
        StartCoroutine(PlayDrawBuff());
    }

    /// <summary>Lets the animation run, then hides it and shows the equipment's effect again.</summary>
    public IEnumerator PlayDrawBuff()
    {
        yield return new WaitForSeconds(1f);
        m_Anim.gameObject.SetActive(false);
        m_AnimBlack.gameObject.SetActive(false);
        EnterUpdateData();
    }

    /// <summary>An injection took: tells which effect the equipment has now.</summary>
    public void CreateAlertForConfirm()
    {
        EnterUpdateData();
        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), m_BuffName.text);
    }

    static string BuffName(DB_EQUIP_BUFF_DATA buff)
    {
        _DRAWEQUIPBUFF_ data = _DRAWEQUIPBUFF_.GetData(buff.cBufftype);
        return data == null ? _STRINGDATA_.GetString(4576) : data.pName;
    }
}
