/*
 * The main equipment window for one hero: it shows the hero's level, name, rank and picture and
 * the weapon and armor buttons, and hosts EquipWndObj_Ver2 for the selected piece. Init fills
 * everything and hands the hero record and equip type to EquipWndObj2 before calling its
 * UpdateData; PageChange switches between weapon and armor the same way. The buttons open the
 * upgrade, change or buff-draw windows through MainScreen.ShowMenu and OpenCallBack, or post an
 * extract request after a yes/no prompt. The extract button is shown only when the detail panel
 * shows a buff tip rather than the no-buff string.
 */
using System.Linq;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class EquipWnd_Ver2 : GeneralWnd<EquipWnd_Ver2>
{
    public UILabel m_HeroLv;
    public UILabel m_HeroName;
    public UISprite m_HeroRank;
    public UISprite m_HeroSDPic;
    public UISprite[] m_WeaponBtnSprites;
    public UISprite[] m_ArmorBtnSprites;
    public UILabel m_WeaponRank;
    public UILabel m_ArmorRank;
    public GameObject m_WeaponBtn;
    public GameObject m_ArmorBtn;
    public GameObject m_ChangeBtn;
    public GameObject m_UpgradeBtn;
    public GameObject m_DrawBuffBtn;
    public GameObject m_ExtractBtn;

    /// <summary>
    /// Static, so the hero record is shared by every instance and outlives a hide; ObjShow uses its
    /// lUniqID to fetch a fresh copy.
    /// </summary>
    public static DB_HERO_DATA m_HeroDBData;
    [HideInInspector]
    public Page m_ThisPage = Page.WEAPON;
    [HideInInspector]
    public Page m_NewPage = Page.WEAPON;
    public EquipWndObj_Ver2 EquipWndObj2;

    /// <summary>
    /// Page values match EquipType values (1 and 2), so a page can be cast straight to an equip
    /// type byte, as ExtractSkill does.
    /// </summary>
    public enum EquipType : byte { WEAPON = 1, ARMOR = 2 };
    public enum Page : byte { WEAPON = 1, ARMOR = 2 };
    public enum SubsetType : byte { UPGRADE, CHANGE, DRAW_BUFF };

    /// <summary>
    /// Wires the six buttons once. The handlers that send requests or open windows read
    /// m_HeroDBData, so Init must have run before those clicks.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(m_WeaponBtn).onClick = SetPageWeapon;
        UIEventListener.Get(m_ArmorBtn).onClick = SetPageArmor;
        UIEventListener.Get(m_ChangeBtn).onClick = OnClickChange;
        UIEventListener.Get(m_UpgradeBtn).onClick = OnClickUpgrade;
        UIEventListener.Get(m_DrawBuffBtn).onClick = OnClickDrawBuff;
        UIEventListener.Get(m_ExtractBtn).onClick = OnClickExtract;
    }

    /// <summary>
    /// Null input hides the window and leaves the stored hero unchanged. Otherwise the window is
    /// activated, the header and both equipment buttons are refreshed, and the detail panel is
    /// rebuilt for the current page. The extract button's visibility is set after UpdateData
    /// because it reads the label UpdateData writes.
    /// </summary>
    public void Init(DB_HERO_DATA heroDBData)
    {
        if (heroDBData == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        m_HeroDBData = heroDBData;
        ProtoHero heroData = new ProtoHero(heroDBData);

        m_HeroLv.text = _STRINGDATA_.GetString(177) + heroData.nLevel;
        m_HeroName.text = heroData.XmlData.pName;
        m_HeroRank.spriteName = _HERODATA_.GetPicName(heroData.XmlData.cRank, GData.GetCountryString());

        SetHeroSDPic((byte)m_ThisPage);
        SetEquipSprite();
        SetEquipSpriteColor();

        EquipWndObj2.m_HeroDBData = m_HeroDBData;

        if(m_ThisPage == EquipWnd_Ver2.Page.WEAPON)
        {
            EquipWndObj2.cEquipType = (byte)EquipType.WEAPON;
        }

        if (m_ThisPage == EquipWnd_Ver2.Page.ARMOR)
        {
            EquipWndObj2.cEquipType = (byte)EquipType.ARMOR;
        }

        EquipWndObj2.UpdateData();

        m_ExtractBtn.SetActive(!(EquipWndObj2.m_EquipComment.text == _STRINGDATA_.GetString(4576)));
    }

    /// <summary>
    /// Showing fetches the hero again by unique id so that changes made elsewhere appear; if that
    /// lookup returns null, Init hides the window again.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            if (m_HeroDBData != null)
            {
                DB_HERO_DATA heroDBData = GData.PlayerParams.GetHeroDataBylUniqID(m_HeroDBData.lUniqID);
                Init(heroDBData);
            }
        }
        else
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Loads the hero picture only while the sprite has no atlas and no sprite name, so it loads
    /// once and later calls only resize and rotate it. The weapon page uses identity rotation; the
    /// armor page uses the rotation built from components (0, 180, 0, 0).
    /// </summary>
    public void SetHeroSDPic(byte page)
    {
        if (m_HeroDBData == null)
        {
            return;
        }

        ProtoHero heroData = new ProtoHero(m_HeroDBData);

        if (heroData == null)
        {
            return;
        }

        if (m_HeroSDPic.atlasPath == string.Empty && m_HeroSDPic.spriteName == string.Empty)
        {
            string strID = GData.PlayerParams.GetCharaSDPicID(heroData.uXID, heroData.bAwakeSDSet) + "w-00";
            string strPath = GData.PlayerParams.GetCharaPath(heroData.uXID, heroData.bAwakeSDSet);
            m_HeroSDPic.LoadAndSetIconExbyCharaSDPic(strID, strPath);
        }
        m_HeroSDPic.MakePixelPerfect();

        m_HeroSDPic.gameObject.transform.localRotation = page == (byte)Page.WEAPON ? UnityEngine.Quaternion.identity : new UnityEngine.Quaternion(0, 180, 0, 0);
    }

    /// <summary>
    /// Sets the icon and rank label of both buttons from the equipped weapon and armor records.
    /// </summary>
    public void SetEquipSprite()
    {
        if (m_HeroDBData == null)
        {
            return;
        }
        _EQUIPDATA_ weaponData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData(m_HeroDBData.uWeapon);
        _EQUIPDATA_ armorData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData(m_HeroDBData.uArmor);

        m_WeaponBtnSprites[0].LoadAndSetIconExbyItemIcon(weaponData.pIcon, weaponData.pPath);
        m_ArmorBtnSprites[0].LoadAndSetIconExbyItemIcon(armorData.pIcon, armorData.pPath);

        m_WeaponRank.text = weaponData.cRank.ToString();
        m_ArmorRank.text = armorData.cRank.ToString();
    }

    /// <summary>
    /// Entries 0 and 1 of each sprite array are recolored together: the current page's button keeps
    /// its parent color and the other button is grayed.
    /// </summary>
    public void SetEquipSpriteColor()
    {
        if(m_ThisPage == Page.WEAPON)
        {
            m_WeaponBtnSprites[0].ChangeParentColor();
            m_WeaponBtnSprites[1].ChangeParentColor();
            m_ArmorBtnSprites[0].ChangeGray();
            m_ArmorBtnSprites[1].ChangeGray();
        }
        else if (m_ThisPage == Page.ARMOR)
        {
            m_WeaponBtnSprites[0].ChangeGray();
            m_WeaponBtnSprites[1].ChangeGray();
            m_ArmorBtnSprites[0].ChangeParentColor();
            m_ArmorBtnSprites[1].ChangeParentColor();
        }
    }

    public void SetPageWeapon(GameObject Obj)
    {
        PageChange(Page.WEAPON);
    }

    public void SetPageArmor(GameObject Obj)
    {
        PageChange(Page.ARMOR);
    }

    /// <summary>
    /// m_NewPage is recorded first; choosing the page already shown, or having no detail panel,
    /// stops there. The steps after the switch mirror Init, with the button colors updated last.
    /// </summary>
    public void PageChange(Page type)
    {
        m_NewPage = type;

        if (m_NewPage == m_ThisPage)
            return;
        if (EquipWndObj2 == null)
            return;

        m_ThisPage = m_NewPage;

        if (m_ThisPage == Page.WEAPON)
        {
            EquipWndObj2.cEquipType = (byte)EquipType.WEAPON;
        }

        if (m_ThisPage == Page.ARMOR)
        {
            EquipWndObj2.cEquipType = (byte)EquipType.ARMOR;
        }

        SetHeroSDPic((byte)m_ThisPage);
        EquipWndObj2.UpdateData();
        m_ExtractBtn.SetActive(!(EquipWndObj2.m_EquipComment.text == _STRINGDATA_.GetString(4576)));
        SetEquipSpriteColor();
    }

    /// <summary>
    /// Shows the price of a special shop product inside string 9948 and runs ExtractSkill only on
    /// yes.
    /// </summary>
    private void OnClickExtract(GameObject go)
    {
        string token = GData.PlayerParams.GetSpecialProduct(9722).uShopProductPrice.ToString();

        AlertYesNo.Create(MainScreen.self.transform, new UnityEngine.Vector3(0, 0, -1450), string.Format(_STRINGDATA_.GetString(9948), token), ExtractSkill);
    }

    /// <summary>
    /// cType is the page cast to byte, which equals the EquipType value for the same piece.
    /// </summary>
    private void ExtractSkill()
    {
        C2M_ExtractEquipBuff packet = new C2M_ExtractEquipBuff();
        packet.cType = (byte)m_NewPage;
        packet.lUniqueID = m_HeroDBData.lUniqID;
        NetworkTask.PostPacket(packet);
    }

    #region 詳細設定介面按鍵設置
    private void OnClickUpgrade(GameObject go)
    {
        OnClickBtn(SubsetType.UPGRADE);
    }

    private void OnClickChange(GameObject go)
    {
        OnClickBtn(SubsetType.CHANGE);
    }

    /// <summary>
    /// Refuses with string 2429 when the server switch for the draw window is off.
    /// </summary>
    private void OnClickDrawBuff(GameObject go)
    {
        if (!GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.FLAG_OPEN_DRAW_WND))
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new UnityEngine.Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(2429));
            return;
        }

        OnClickBtn(SubsetType.DRAW_BUFF);
    }

    /// <summary>
    /// ShowMenu receives the sub-window type as its final argument and is given OpenCallBack to
    /// call.
    /// </summary>
    private void OnClickBtn(SubsetType type)
    {
        MainScreen.self.ShowMenu(
            GeneralWnd<EquipWnd_Ver2>.m_Self.gameObject,
            new Transform[] { GeneralWnd<EquipWnd_Ver2>.m_Self.transform },
            new UnityEngine.Vector3[] { new UnityEngine.Vector3(-800, 0, 0) },
            false,
            false,
            OpenCallBack,
            type);
    }

    /// <summary>
    /// Missing or empty arguments are ignored. Otherwise this window is hidden, and the first
    /// argument, read as a byte-backed SubsetType, selects the sub-window for the piece currently
    /// shown in EquipWndObj2.
    /// </summary>
    void OpenCallBack(object[] objs)
    {
        if (objs == null || objs.Length == 0)
            return;

        GeneralWnd<EquipWnd_Ver2>.m_Self.gameObject.SetActive(false);
        OpenWndCallBack((SubsetType)(byte)objs[0], EquipWndObj2.cEquipType);
    }
    #endregion

    /// <summary>
    /// Upgrade and change open their windows directly, while draw buff only requests the recycling
    /// shop product list from the server. Each case registers its sub-window on the back-key stack,
    /// paired with this window.
    /// </summary>
    public void OpenWndCallBack(SubsetType type, byte equipType)
    {
        switch (type)
        {
            case SubsetType.UPGRADE:
                {
                    MainScreen.self.OpenEquipUpgradeWnd(m_HeroDBData, equipType);
                    MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.EQUIP_WND_VER2, BackKeys.BackBtnType.EQUIP_UPGRADE_WND);
                }
                break;
            case SubsetType.CHANGE:
                {
                    MainScreen.self.OpenEquipChangeWnd(m_HeroDBData, equipType);
                    MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.EQUIP_WND_VER2, BackKeys.BackBtnType.EQUIP_CHANGE_WND_VER2);
                }
                break;
            case SubsetType.DRAW_BUFF:
                {
                    C2M_GetShopProduct packet = new C2M_GetShopProduct();
                    packet.ProductType = (byte)EShoppingType.Recycling_Shop;
                    NetworkTask.PostPacket(packet);

                    MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.EQUIP_WND_VER2, BackKeys.BackBtnType.DRAW_EQUIP_BUFF_WND);
                }
                break;
        }
    }
}
