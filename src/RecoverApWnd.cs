/*
 * Sells the three items in m_ApItemXID and shows how many the player holds. Create loads the
 * window, stores it in m_Self and runs Init, which links each index 0 to 2 to a shop product, an
 * icon and a buy button. A buy button stores its index in m_nIndex. IsBuyShopItem then either
 * opens UseAPNumWnd, shows an alert, or asks yes/no before BuyShopItem posts the purchase. Each
 * reply refreshes the counts through UpdateApItemNum, and a ReloadWnd can resend the same purchase
 * while it waits.
 */
using UnityEngine;
using System;
using TELRELIN.GameData;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

public class RecoverApWnd : MonoBehaviour
{
    /// <summary>
    /// The window made by the latest Create call.
    /// </summary>
    public static RecoverApWnd m_Self;

    public TweenPosition m_Tween;

    /// <summary>
    /// Entries 0, 1 and 2 belong to m_Ap10Num, m_Ap50Num and m_Ap999Num, to the buy buttons and to
    /// m_ClickDo in that order; the buy packets also send these ids as the shop id.
    /// </summary>
    public UInt32[] m_ApItemXID = new UInt32[]{ 101, 102, 103}; //购买ap物品的id列表
    public UISprite[] m_ApIcons;                                //购买ap物品的icon列表
    public GameObject[] m_BuyBtns;                              //购买ap按钮列表
    public GameObject[] m_APItems;

    public DB_SHOP_ITEM_DATA[] m_ShopDatas;
    public UIEventListener.VoidDelegate[] m_ClickDo;

    public UILabel m_Ap10Num;
    public UILabel m_Ap50Num;
    public UILabel m_Ap999Num;
    public GameObject m_FriendBtn;
    public TweenAlpha m_BackBlackAlpha;     //背景黑的渐变动画
    public UISprite m_BackBlack;            //背景黑            

    /// <summary>
    /// Index of the last buy button pressed; BuyShopItem and ReloadBuyShopItem buy the item at this
    /// index.
    /// </summary>
    private int m_nIndex = 0;
    /// <summary>
    /// When true, a held item other than the third opens UseAPNumWnd, and each count refresh calls
    /// PlayBack.
    /// </summary>
    private bool m_bSelectNum;
    [HideInInspector]
    public bool bClose = false; 

	// Use this for initialization
	void Start () {
        UIEventListener.Get(m_FriendBtn.gameObject).onClick += OpenFriendWnd;
	}

    public static RecoverApWnd Create(Transform Parent, Vector3 Pos, bool bSelectNum)
    {
        RecoverApWnd wnd = GData.dataLoadManager.LoadObject("RecoverApWnd", "ResGUI/ShopWnd/").GetComponent<RecoverApWnd>();
        wnd.transform.parent = Parent;
        wnd.transform.localPosition = Pos;
        NGUITools.SetActive(wnd.gameObject, true);
        m_Self = wnd;
        wnd.Init();
        // Set after Init, so the count refresh inside Init runs with this flag's earlier value.
        wnd.m_bSelectNum = bSelectNum;
        return wnd;
    }

    /// <summary>
    /// Reply callback of the purchase packets; it refreshes only when bState is true.
    /// </summary>
    void UpdateApItemNum(bool bState, object param)
    {
        if (bState)
        {
            UpdateApItemNum();
        }
    }

    public void UpdateApItemNum()
    {
        m_Ap10Num.text = "X" + GData.PlayerParams.GetItemNum(m_ApItemXID[0]);
        m_Ap50Num.text = "X" + GData.PlayerParams.GetItemNum(m_ApItemXID[1]);
        m_Ap999Num.text = "X" + GData.PlayerParams.GetItemNum(m_ApItemXID[2]);
        if (m_bSelectNum)
        {
            // PlayBack runs twice while UseAPNumWnd is open and once otherwise.
            if (GeneralWnd<UseAPNumWnd>.m_Self != null)
            {
                MainScreen.self.m_BackKeys.PlayBack(null);
            }
            
            MainScreen.self.m_BackKeys.PlayBack(null);
        }
    }

    public void Init()
    {
        // Same order as m_ApItemXID, so button i buys item i; Init needs at least three icons and
        // buttons.
        m_ClickDo = new UIEventListener.VoidDelegate[] { Recover10AP, Recover50AP, Recover999AP };

        m_ShopDatas = new DB_SHOP_ITEM_DATA[3];
        //let us get the ap items' icons from the package
        for(int i = 0; i < 3; ++i)
        {
            // Kept in m_ShopDatas for the name and price that IsBuyShopItem puts in its messages.
            DB_SHOP_ITEM_DATA ShopData = GData.PlayerParams.GetSpecialProduct(m_ApItemXID[i]);
            _ITEMDATA_ itemData = _GAMEDATA_<UInt32, _ITEMDATA_>.GetData(m_ApItemXID[i]);
            m_ShopDatas[i] = ShopData;
            m_ApIcons[i].LoadAndSetIconExbyItemIcon(itemData.pIcon, itemData.pPath);
            UIEventListener.Get(m_BuyBtns[i]).onClick = m_ClickDo[i];
        }	

        UpdateApItemNum();
        // The friend button shows only while the player can still push to a friend.
        m_FriendBtn.SetActive(GData.PlayerParams.GetFriendCanPushCount () > 0);
    }

	public void Recover10AP(GameObject Obj)
	{
        m_nIndex = 0;
        IsBuyShopItem();
	}

    public void Recover50AP(GameObject Obj)
    {
        m_nIndex = 1;
        IsBuyShopItem();
    }

    public void Recover999AP(GameObject Obj)
    {
        m_nIndex = 2;
        IsBuyShopItem();
    }

    //-------是否已经购买过该物品------
    void IsBuyShopItem()
    {
        if (m_nIndex > 2 || m_nIndex < 0)
            return;

        string content = string.Empty;
        if (GData.PlayerParams.GetItemNum(m_ApItemXID[m_nIndex]) > 0)
        {
            // With the item held, select mode picks a count in UseAPNumWnd instead of buying,
            // except for the third item.
            if (m_bSelectNum && m_nIndex != 2)
            {
                UseAPNumWnd.Create(this.transform.parent, new Vector3(0,0,-1250), m_ApItemXID[m_nIndex]);
                MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.RECOVER_AP_WND, BackKeys.BackBtnType.USE_AP_NUM_WND);
                return;
            }
            content = string.Format(_STRINGDATA_.GetString(1225), m_ShopDatas[m_nIndex].pShopProductName);
        }
        else
        {
            // In this branch the player holds none of the item; in the JP country only the third
            // item can be bought, and the others show an alert and stop here.
            if (GData.CheckCountry_JP() && m_nIndex != 2)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), string.Format(_STRINGDATA_.GetString(1296), m_ShopDatas[m_nIndex].pShopProductName));
                return;
            }
            // The price and the product name go into string 4923 in a different order for each
            // country.
            if (GData.CheckCountry_JP())
            {
                content = string.Format(_STRINGDATA_.GetString(4923), _STRINGDATA_.GetString(102) + m_ShopDatas[m_nIndex].uShopProductPrice, m_ShopDatas[m_nIndex].pShopProductName + "1" + _STRINGDATA_.GetString(4905));
            }
            else
            {
                content = string.Format(_STRINGDATA_.GetString(4923), m_ShopDatas[m_nIndex].uShopProductPrice + _STRINGDATA_.GetString(102), "1" + _STRINGDATA_.GetString(4905) + m_ShopDatas[m_nIndex].pShopProductName);    
            }
        }

        // Every path that reaches here asks first, and only yes runs BuyShopItem, even when the
        // player already holds the item.
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), content, BuyShopItem, null);
    }

	void BuyShopItem()
	{
	    if (m_nIndex > 2 || m_nIndex < 0)
	        return;

        // Buys one of the item; the reply runs UpdateApItemNum(bool, object).
        NetworkTask.PostPacket(new C2M_BuyShopItem
        {
            cCurrency = 7,
            uCount = 1,
            uShopID = m_ApItemXID[m_nIndex]
        }, UpdateApItemNum, null);

        // No second ReloadWnd is made while one is open; its resend button reposts the purchase.
        if (GeneralWnd<ReloadWnd>.m_Self == null)
        {
            ReloadWnd.Create(this.transform);
            GeneralWnd<ReloadWnd>.m_Self.transform.position = new Vector3(0, 0, 200);
            GeneralWnd<ReloadWnd>.m_Self.OpenResend(ReloadBuyShopItem);
        }
	}

    public void ReloadBuyShopItem(GameObject Obj)
    {
        // Has no index check and uses m_nIndex as it is when the button is pressed.
        NetworkTask.PostPacket(new C2M_BuyShopItem
        {
            cCurrency = 7,
            uCount = 1,
            uShopID = m_ApItemXID[m_nIndex]
        }, UpdateApItemNum, null);
    }
    
    void OpenFriendWnd(GameObject go)
    {
        // Hides this window and its colliders before the friend window opens.
        PlayAnim(false);
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.RECOVER_AP_WND, BackKeys.BackBtnType.FRIEND_WND);
        MainScreen.self.OpenFindFriendWnd(FriendWnd.WndType.FRIEND_MENU);
    }

    //--------播放UI动画--------------------
    public void PlayAnim(bool bForward)
    {
        // Each call replaces the last TweenAlpha; Unity's Destroy removes the old one at the end
        // of the frame.
        if (m_BackBlackAlpha != null)
        {
            Destroy(m_BackBlackAlpha);
        }
        
        m_BackBlackAlpha = m_BackBlack.gameObject.AddComponent<TweenAlpha>();

        // Colliders on all children, inactive ones included, follow bForward, so a hidden window
        // takes no clicks.
        BoxCollider[] boxs = transform.GetComponentsInChildren<BoxCollider>(true);
        if (boxs != null)
        {
            foreach (BoxCollider box in boxs)
            {
                if (box != null)
                {
                    box.enabled = bForward;
                }
            }
        }
        
        bClose = bForward;
        
        if (bForward)
        {
            m_BackBlackAlpha.from = 0.5f;
            m_BackBlackAlpha.to = 1.0f;
            m_BackBlackAlpha.duration = 0.2f;
        }
        else
        {
            m_BackBlackAlpha.from = 1.0f;
            m_BackBlackAlpha.to = 0.5f;
            m_BackBlackAlpha.duration = 0.2f;
        }
        
        m_BackBlackAlpha.Play(true);
        
        // The window is turned on or off last, after the tween has started.
        this.gameObject.SetActive(bForward);
    }
}
