/*
 * Builds and drives one product row in a shop list. Create loads the row prefab, and SetData fills
 * its labels, icon, currency badge, remaining-purchase limit and buy-button sprites from a
 * DB_SHOP_ITEM_DATA row and the player's purchase counts. A click on the item button opens an item
 * tip. A click on the buy button goes one of three ways: companions go to a hero window, non-item
 * products in certain currencies get a yes/no confirmation, and everything else goes to the
 * quantity picker. Confirming runs BuyShopItem, which checks the balance again and then posts a
 * PvP, PvE or generic buy packet with a count of one.
 */
using UnityEngine;
using Oblefen;
using Oblefen.Tasks;
using TELRELIN;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
public class ShopObj : GeneralWnd<ShopObj>
{
	public UILabel m_ItemName;
    public UILabel m_ItemComment;
    public UILabel m_Price;
    public UILabel m_BuyLimit;

    public UILabel m_Rank;
    public GameObject m_BuyBtn;

    public GameObject m_ItemBtn;
    public GameObject m_RankObj;
    public GameObject m_LimitObj;
    /// <summary>
    /// Currency badges by index: 0 point and random shop, 1 charm, 2 PvP, 3 PvE, 4 casino, 5 coin
    /// item; SetData shows at most one of them.
    /// </summary>
    public GameObject []m_Currency;
    public UISprite m_CoinitemPic;
    public UISprite m_Icon;
    public UISprite m_PvEPointIcon;
    public UISprite m_CurrencyPic;
    public UIImageButton m_BuyPic;
    /// <summary>
    /// Row index passed on to SelectNumWnd when the quantity picker is opened.
    /// </summary>
    public uint m_Index = 0;
    /// <summary>
    /// Shop-type code given to Create; the click handlers and CheckEnoughCurrency branch on it.
    /// </summary>
    private byte m_CurrencyType;
    private DB_SHOP_ITEM_DATA m_ShopData;
    /// <summary>
    /// Create has already filled m_ShopData and m_CurrencyType by the time these handlers can fire.
    /// </summary>
    void Start()
    {
        UIEventListener.Get(m_BuyBtn).onClick = IsBuyShopItem;
        UIEventListener.Get(m_ItemBtn).onClick = IsShowItemData;
    }
    /// <summary>
    /// SetData receives the currency type as a parameter, so assigning m_CurrencyType after it does
    /// not change what SetData draws; only the later click handlers read the field.
    /// </summary>
    public static ShopObj Create(Transform Parent, DB_SHOP_ITEM_DATA ShopData, byte CurrencyType, uint uIndex = 0)
    {
        ShopObj handle = GData.dataLoadManager.LoadObject("ShopObj", "ResGUI/ShopWnd/").GetComponent<ShopObj>();
        handle.transform.parent = Parent;
        handle.transform.localPosition = new Vector3(0,0,0);
        NGUITools.SetActive(handle.gameObject, true);
        handle.SetData(ShopData, CurrencyType, uIndex);
        handle.m_CurrencyType = CurrencyType;
        return handle;
    }
    private void SetData(DB_SHOP_ITEM_DATA ShopData, byte CurrencyType, uint uIndex = 0)
    {
        m_Index = uIndex;
        m_ShopData = ShopData;
        m_ItemName.text = m_ShopData.pShopProductName;
        m_ItemComment.text = m_ShopData.pShopProductContent;
		
		// Remaining purchases are the limit minus the player's bought count, done in long so the
		// result stays signed. For example, limit 5 with 2 bought gives 3, shown through string
		// 3000, while a limit of 1000 with none bought gives 1000 and hides the limit label.
		long preBought = (long)ShopData.uShopProductLimit - GData.PlayerParams.GetShopItemNum(ShopData.uShopProductID);
		
		m_LimitObj.SetActive(preBought <= 99);
		m_BuyLimit.text = preBought > 99 ? string.Empty : string.Format(_STRINGDATA_.GetString(3000), preBought);
		m_Price.text = m_ShopData.uShopProductPrice.ToString();
        m_Price.thinToFit = true;
        m_RankObj.SetActive(false);
        // Picks the icon by product type. Items and special items come from their data tables,
        // while the piece and companion types use fixed icons. A missing table entry returns here,
        // which leaves the currency badges and buy button untouched.
        if (ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_ITEM)
        {
            _ITEMDATA_ itemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(ShopData.uShopItemID);
            if (itemData == null)
                return;
            m_Icon.LoadAndSetIconExbyItemIcon(string.IsNullOrEmpty(itemData.pIcon) ? "eq51043A" : itemData.pIcon, itemData.pPath);
            // The rank badge appears only for equipment; for other item types the rank text is
            // still set but hidden.
            m_RankObj.SetActive(itemData.cType == _ITEMDATA_.EQUIP);
            m_Rank.text = itemData.cRank.ToString();
        }
        else if (m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_HERO_PIECE)
        {
            m_Icon.LoadAndSetIconExbyItemIcon("si00007", "item_icon");
        }
        else if (m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_PVE_PIECE)
        {
            m_Icon.LoadAndSetIconExbyItemIcon("si00008", "item_icon");
        }
        else if (m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_COMPANION)
        {
            m_Icon.LoadAndSetIconExbyItemIcon("si00008", "item_icon");
        }
        else
        {
            _SPECIALITEMDATA_ specialItemData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData(ShopData.uShopItemID);
            if (specialItemData == null)
                return;
            m_Icon.LoadAndSetIconExbyItemIcon(string.IsNullOrEmpty(specialItemData.pIcon) ? "eq51043A" : specialItemData.pIcon, specialItemData.pPath);
        }

        // All badges are cleared first so a reused row never shows two currencies.
        foreach (GameObject obj in m_Currency)
        {
            NGUITools.SetActive(obj, false);
        }
        switch (CurrencyType)
        {
            case (byte)EShoppingType.PointShop:
			case (byte)EShoppingType.Random_Shop:
                NGUITools.SetActive(m_Currency[0], true);
                // On the JP build the point currency picture is hidden even though its badge stays
                // active.
                if (GData.CheckCountry_JP())
                {
                    m_CurrencyPic.gameObject.SetActive(false);
                }
                break;
            case (byte)EShoppingType.Charm_Shop:
                NGUITools.SetActive(m_Currency[1], true);
                break;
            case (byte)EShoppingType.PvP_Shop:
                NGUITools.SetActive(m_Currency[2], true);
                break;
            case (byte)EShoppingType.PvE_Shop:
                NGUITools.SetActive(m_Currency[3], true);
                break;
            case (byte)EShoppingType.Casino_Shop:
                NGUITools.SetActive(m_Currency[4], true);
                break;
            case (byte)EShoppingType.CoinItem_Shop:
                // Coin-item shops take the badge icon from the item named by uShopProductCoinItem
                // rather than a fixed sprite.
                _ITEMDATA_ coinItemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(ShopData.uShopProductCoinItem);
                m_CoinitemPic.LoadAndSetIconExbyItemIcon(coinItemData.pIcon, coinItemData.pPath);
                NGUITools.SetActive(m_Currency[5], true);
                break;
            default: break;
        }
        // A row counts as sold out once the bought count reaches the limit. Its collider is
        // disabled so the buy click no longer fires, and every button state gets the region's
        // sold-out sprite.
        if (ShopData.uShopProductLimit <= GData.PlayerParams.GetShopItemNum(ShopData.uShopProductID))
        {
            m_BuyBtn.GetComponent<Collider>().enabled = false;
            if (GData.CheckCountry_JP())
            {
                m_BuyPic.target.LoadAndSetIconExbyAtlas("SoldOut_JP", "uiWordForJP");
                m_BuyPic.normalSprite = "SoldOut_JP";
                m_BuyPic.hoverSprite = "SoldOut_JP";
                m_BuyPic.pressedSprite = "SoldOut_JP";
            }
            else
            {
                m_BuyPic.target.LoadAndSetIconExbyAtlas("Sale_Out", "ui08");
                m_BuyPic.normalSprite = "Sale_Out";
                m_BuyPic.hoverSprite = "Sale_Out";
                m_BuyPic.pressedSprite = "Sale_Out";
            }
        }
        else
        {
            if (GData.CheckCountry_JP())
            {
                m_BuyPic.target.LoadAndSetIconExbyAtlas("buy_JP", "uiWordForJP");
                m_BuyPic.normalSprite = "buy_JP";
                m_BuyPic.hoverSprite = "buy_JP";
                // While buyable, only the pressed state uses a different sprite from normal and
                // hover.
                m_BuyPic.pressedSprite = "Buying_JP";
            }
            else
            {
                m_BuyPic.target.LoadAndSetIconExbyAtlas("buybtn", "uiWordForTW");
                m_BuyPic.normalSprite = "buybtn";
                m_BuyPic.hoverSprite = "buybtn";
                m_BuyPic.pressedSprite = "buybtn_shine";
            }
        }
    }
    /// <summary>
    /// Looks the product up in the item table by uShopItemID and does nothing when there is no
    /// entry; the tip is skipped for hero-piece and PvE-piece products.
    /// </summary>
    public void IsShowItemData(GameObject obj)
    {
        _ITEMDATA_ itemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(m_ShopData.uShopItemID);
        if (itemData == null)
        {
            return;
        }
        if (m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_HERO_PIECE && m_ShopData.cShopProductType !=(byte)SELLTYPE.SELLTYPE_PVE_PIECE)
        {
            MainScreen.self.OpenItemTip(itemData);
        }
    }
    /// <summary>
    /// Compares the price with the balance for currency codes 1, 2, 3, 6, 9 and 10. On a shortfall,
    /// code 1 opens the point-charge screen and the others show a note; the method then returns
    /// false. Any other code passes with true.
    /// </summary>
    public bool CheckEnoughCurrency()
    {
        switch (m_CurrencyType)
        {
            case 1:
                if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.GetPoints())
                {
                    MainTask.m_MainTask.GoToChargePoint();
                    return false;
                }
                break;
            case 2:
                if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.m_SelfData.nCharms)
                {
                    MainScreen.SendNote(3601);
                    return false;
                }
                break;
            case 3:
                if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.m_MyPvPBattleData.iPvPPoint)
                {
                    MainScreen.SendNote(8229);
                    return false;
                }
                break;
            case 6:
                if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.m_MyPvEBattleData.iPvEPoint)
                {
                    MainScreen.SendNote(8341);
                    return false;
                }
                break;
            case 9:
                if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.m_SelfData.nCasinoCoin)
                {
                    MainScreen.SendNote(10364);
                    return false;
                }
                break;
            case 10:
                // Code 10 compares against the player's stock of the event schedule's coin item,
                // not the product's own coin item.
                if (m_ShopData.uShopProductPrice > GData.PlayerParams.GetItemNum(GData.PlayerParams.m_EventShopSchedule.uCoinItem))
                {
					MainScreen.SendNote(3828);
                    return false;
                }
                break;
            default: break;
        }
        return true;
    }
    public void IsBuyShopItem(GameObject Obj)
    {
		// Companions skip every price check here and hand the row to the hero purchase window.
		if(m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_COMPANION)
		{
			MainScreen.self.OpenBuyShopHeroWnd();
			GeneralWnd<BuyShopheroData>.m_Self.UpdateHero(m_ShopData);
			return;
		}
		
        // Non-item products paid with codes 1, 2, 3, 6 or 9 get a yes/no alert whose yes runs
        // BuyShopItem. Items, and any other code, fall through to the quantity picker.
        if (m_CurrencyType == 1 && m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_ITEM)
        {
			// Hero and PvE pieces check points up front and add two lines to the prompt. The first
			// is the hero or item limit; the second is bought over limit, such as "3/10".
			if(m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_HERO_PIECE)
			{
				if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.GetPoints())
                {
                    MainTask.m_MainTask.GoToChargePoint();
                    return;
                }
                string sNumber = string.Format(_STRINGDATA_.GetString(2022), m_ShopData.uShopProductPrice);
                string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName) + "\n" + _STRINGDATA_.GetString(1229) + GData.PlayerParams.GetHeroLimit() + "\n" + _STRINGDATA_.GetString(1230) + GData.PlayerParams.GetShopItemNum(m_ShopData.uShopProductID) + "/" + m_ShopData.uShopProductLimit;
                AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
			}
			else if(m_ShopData.cShopProductType == (byte)SELLTYPE.SELLTYPE_PVE_PIECE)
			{
				if (m_ShopData.uShopProductPrice > (uint)GData.PlayerParams.GetPoints())
                {
                    MainTask.m_MainTask.GoToChargePoint();
                    return;
                }
                string sNumber = string.Format(_STRINGDATA_.GetString(2022), m_ShopData.uShopProductPrice);
                string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName) + "\n" + _STRINGDATA_.GetString(1229) + GData.PlayerParams.GetItemLimit() + "\n" + _STRINGDATA_.GetString(1230) + GData.PlayerParams.GetShopItemNum(m_ShopData.uShopProductID) + "/" + m_ShopData.uShopProductLimit;
                AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
			}
			else
			{
            	string sNumber = string.Format(_STRINGDATA_.GetString(2022), m_ShopData.uShopProductPrice);
            	string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName);
            	AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
			}
        }
        else if (m_CurrencyType == 2 && m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_ITEM)
        {
            string sNumber = string.Format(_STRINGDATA_.GetString(2023), m_ShopData.uShopProductPrice);
            string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName);
            AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
        }
        else if (m_CurrencyType == 3 && m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_ITEM)
        {
            string sNumber = string.Format(_STRINGDATA_.GetString(2024), m_ShopData.uShopProductPrice);
            string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName);
            AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
        }
        else if (m_CurrencyType == 6 && m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_ITEM)
        {
            string sNumber = string.Format(_STRINGDATA_.GetString(2025), m_ShopData.uShopProductPrice);
            string sDesc = string.Empty;
            if (GData.CheckCountry_JP())
            {
                sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName);
            }
            else
            {
                // Outside the JP build the product name is prefixed with "1" and string 4905.
                sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, "1" + _STRINGDATA_.GetString(4905) + m_ShopData.pShopProductName);
            }
            AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
        }
        else if (m_CurrencyType == 9 && m_ShopData.cShopProductType != (byte)SELLTYPE.SELLTYPE_ITEM)
        {
            string sNumber = string.Format(_STRINGDATA_.GetString(2027), m_ShopData.uShopProductPrice);
            string sDesc = string.Format(_STRINGDATA_.GetString(4923), sNumber, m_ShopData.pShopProductName);
            AlertYesNo alert = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1500), sDesc, BuyShopItem);
        }
        else
        {
			// The picker is created once, 20 units nearer in z than this row, and is then reused
			// with this row's data.
			if(GeneralWnd<SelectNumWnd>.m_Self == null)
				SelectNumWnd.Create(MainScreen.self.transform, new Vector3(0, 0, transform.position.z - 20));
			
            GeneralWnd<SelectNumWnd>.m_Self.SetData(m_ShopData, m_CurrencyType, m_Index);
			GeneralWnd<SelectNumWnd>.m_Self.PlayAnim(true);
        }
    }
	/// <summary>
	/// Yes-callback of the confirmation alert; the balance is checked again just before sending.
	/// PvP and PvE shops have their own packets, and all other shops use the generic buy packet
	/// with a count of one.
	/// </summary>
	private void BuyShopItem()
    {
        if (!CheckEnoughCurrency())
            return;
        if (m_CurrencyType == (byte)EShoppingType.PvP_Shop)
        {
            BuyPvPShopItem();
            return;
        }
        if (m_CurrencyType == (byte)EShoppingType.PvE_Shop)
        {
            BuyPvEShopItem();
            return;
        }
        C2M_BuyShopItem Packet = new C2M_BuyShopItem();
        Packet.cCurrency = m_CurrencyType;
        Packet.uCount = 1;
        Packet.uShopID = m_ShopData.uShopProductID;
        NetworkTask.PostPacket(Packet);
    }
    private void BuyPvPShopItem()
    {
        C2M_BuyPvPArticle Packet = new C2M_BuyPvPArticle();
        // The PvP request carries the player's current PvP battle data along with the article ID.
        Packet.playerPvPData = GData.PlayerParams.m_MyPvPBattleData;
        Packet.iCount = 1;
        Packet.iArticleID = (int)m_ShopData.uShopProductID;
        NetworkTask.PostPacket(Packet);
    }
    private void BuyPvEShopItem()
    {
        C2M_BuyPvEArticle Packet = new C2M_BuyPvEArticle();
        Packet.iCount = 1;
        Packet.iArticleID = (int)m_ShopData.uShopProductID;
        NetworkTask.PostPacket(Packet);
    }
}
