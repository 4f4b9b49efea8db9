/*
 * Lets the player pick how many AP items to buy and shows the AP they would restore, then posts a
 * purchase after a yes/no confirmation. Create places and shows the single window and calls Init.
 * Init sizes the slider from the AP missing to the limit, the items owned and the current map's AP
 * cost. The slider, plus and minus buttons keep m_nBuyNum and the slider position in step. A
 * confirmed buy posts a packet and opens a reload window that can resend it, and success refreshes
 * RecoverApWnd.
 */
using System;
using UnityEngine;
using FY;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

public class UseAPNumWnd : GeneralWnd<UseAPNumWnd>
{
    public UISlider         m_Slider;
    public UILabel          m_SellNumLabel;
    public UILabel          m_HaveNumLabel;
    public UILabel          m_ItemName;
    public UILabel          m_MissionNeed;
    public UILabel          m_RecoveredAP;
    public UISprite         m_Icon;

    public GameObject       m_UseBtn;
    public GameObject       m_PlusBtn;
    public GameObject       m_MinusBtn;
    public GameObject       m_Background_Clicker;

    public GameData._ITEMDATA_  m_ItemData;
    /// <summary>
    /// Stays 0 until Init sets it, and every quantity handler returns early while it is 0.
    /// </summary>
    uint                        m_uApItemXID    = 0;                                //AP道具XID
    int                         m_nNowAp        = 0;                                //当前体力
    int                         m_nBuyNum       = 0;                                //购买数量

    public TweenAlpha   m_BackBlackAlpha;
    public UISprite     m_BackBlack;

    void Start()
    {
        UIEventListener.Get(m_UseBtn).onClick = UseAPItem;
        UIEventListener.Get(m_PlusBtn).onClick = PlusNum;
        UIEventListener.Get(m_MinusBtn).onClick = MinusNum;
        // A background click goes through the back-key stack instead of destroying the window
        // directly.
        UIEventListener.Get(m_Background_Clicker).onClick = CloseWnd;
    }

    public static UseAPNumWnd Create(Transform Parent, Vector3 Pos, uint SelectItemID)
    {
        // The lines below use m_Self, so they rely on this call leaving it set to the new window.
        Create("UseAPNumWnd", "ResGUI/ShopWnd/", false);

        m_Self.transform.parent = Parent;
        m_Self.transform.localPosition = Pos;
        NGUITools.SetActive(m_Self.gameObject, true);

        m_Self.Init(SelectItemID);

        return m_Self;
    }

    public void Init(uint SelectItemID)
    {
        m_uApItemXID = SelectItemID;
        long now = GData.PlayerParams.GetServerTimeTicks();           //当前时间
        int apLimit = GData.PlayerParams.GetApLimit();
        m_nNowAp = GData.PlayerParams.GetAP(now, apLimit); //当前体力

        //----------------------------Slider步幅
        int nStep = (int)Math.Ceiling((float)(apLimit - m_nNowAp) / GameData._GAMEDATA_<uint, GameData._ITEMDATA_>.GetData(m_uApItemXID).nSPVal);                     //保证最大体力的计算
        //进入多倍体力本的时候
        int needAPStep = (int)Math.Ceiling((float)(GameData._GAMEDATA_<uint, GameData._MAPDATA_>.GetData(MainScreen.self.m_uNowMap).nCostAP - m_nNowAp) / GameData._GAMEDATA_<uint, GameData._ITEMDATA_>.GetData(m_uApItemXID).nSPVal) - 1;
        // nStep is the number of items needed to reach the AP limit, rounded up: limit 100, AP 35,
        // 30 per item gives 65/30 = 2.17, so 3. It goes negative when AP is already above the
        // limit, so it is clamped to 0. needAPStep is the items needed for the map cost minus one,
        // a zero-based slider position: cost 60 gives 25/30 rounded up to 1, minus 1, so 0.
        if (nStep < 0)
        {
            nStep = 0;
        }

        int ownApItemNum                    = (int)GData.PlayerParams.GetItemNum(m_uApItemXID);
        // The step count is whichever is smaller, the owned count or nStep, so the slider never
        // offers more than either.
        m_Slider.numberOfSteps              = ownApItemNum > nStep ? nStep : ownApItemNum;             //显示滑杆
        // Maps needAPStep onto positions 0 to steps-1: with 3 steps and needAPStep 1 the value is
        // 0.5. Max(1, ...) keeps the divisor from reaching 0 when there are 0 or 1 steps.
        m_Slider.sliderValue = (float)needAPStep / (float)Math.Max(1, m_Slider.numberOfSteps - 1);               //显示应该到达的值
        //----------------------------
        m_ItemData                          = GameData._GAMEDATA_<uint, GameData._ITEMDATA_>.GetData(m_uApItemXID);
        m_Icon.LoadAndSetIconExbyItemIcon(m_ItemData.pIcon, m_ItemData.pPath);
        m_ItemName.text                     = m_ItemData.pName;
        m_SellNumLabel.text = m_nBuyNum.ToString();
        m_HaveNumLabel.text                 = string.Format(GameData._STRINGDATA_.GetString(7016), ownApItemNum);
        m_MissionNeed.text                  = GameData._GAMEDATA_<uint, GameData._MAPDATA_>.GetData(MainScreen.self.m_uNowMap).nCostAP.ToString();       //关卡消耗体力
        // Restored AP is current AP plus the per-item value times the count, e.g. 35 + 30 × 2 =
        // 95.
        int recoveredAP = m_nNowAp + GameData._GAMEDATA_<uint, GameData._ITEMDATA_>.GetData(m_uApItemXID).nSPVal * m_nBuyNum;
        m_RecoveredAP.text                  = recoveredAP.ToString();
    }

    public void OnSliderChange(object Step)
    {
        if (m_uApItemXID == 0)
        {
            return;
        }

        float sliderStep = (float)Step;
        // Maps the 0 to 1 slider value to a count from 1 to numberOfSteps: 3 steps at 0.5 gives
        // round(2 × 0.5) + 1 = 2.
        m_nBuyNum = Mathf.RoundToInt((m_Slider.numberOfSteps - 1) * sliderStep) + 1;
        m_SellNumLabel.text = m_nBuyNum.ToString();
        int recoveredAP = m_nNowAp + GameData._GAMEDATA_<uint, GameData._ITEMDATA_>.GetData(m_uApItemXID).nSPVal * m_nBuyNum;
        m_RecoveredAP.text = recoveredAP.ToString();
    }

    #region 加减数量
    public void PlusNum(GameObject Obj)
    {
        if (m_uApItemXID == 0)
        {
            return;
        }

        // numberOfSteps is the upper bound, the same maximum the slider can produce.
        if (m_nBuyNum >= m_Slider.numberOfSteps)
        {
            return;
        }
        ++m_nBuyNum;
        m_SellNumLabel.text = m_nBuyNum.ToString();
        // Inverse of the OnSliderChange mapping, so the slider follows the buttons: count 2 of 3
        // gives 0.5.
        m_Slider.sliderValue = (float)(m_nBuyNum - 1) / (float)(m_Slider.numberOfSteps - 1);
    }

    public void MinusNum(GameObject Obj)
    {
        if (m_uApItemXID == 0)
        {
            return;
        }

        // Count never drops below 1, matching the slider's lowest result.
        if(m_nBuyNum <= 1)
        {
            return;
        }
        --m_nBuyNum;
        m_SellNumLabel.text = m_nBuyNum.ToString();
        m_Slider.sliderValue = (float)(m_nBuyNum - 1) / (float)(m_Slider.numberOfSteps - 1);
    }
    #endregion

    #region 关闭窗口
    public void CloseWnd(GameObject obj)
    {
        MainScreen.self.m_BackKeys.PlayBack();
    }

    /// <summary>
    /// The no-argument overload destroys the window outright, while the click overload defers to
    /// the back-key stack.
    /// </summary>
    public void CloseWnd()
    {
        DestroyWnd();
    }

    /// <summary>
    /// Replaces any earlier tween with a fresh one on the dark backdrop. All child colliders are
    /// enabled only when playing forward, so the window ignores clicks while fading back.
    /// </summary>
    public void PlayAnim(bool bForward)
    {
        if (m_BackBlackAlpha != null)
        {
            Destroy(m_BackBlackAlpha);
        }
        m_BackBlackAlpha = m_BackBlack.gameObject.AddComponent<TweenAlpha>();
        BoxCollider[] bcs = gameObject.GetComponentsInChildren<BoxCollider>(true);
        if (bcs != null)
        {
            foreach (BoxCollider bc in bcs)
            {
                if (bc != null)
                {
                    bc.enabled = bForward;
                }
            }
        }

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
    }
    #endregion

    private void UseAPItem(GameObject Obj)
    {
        string conterstr = string.Empty;
        // The confirmation text shows the item name and " xN", and a yes answer calls BuyShopItem.
        conterstr = string.Format(GameData._STRINGDATA_.GetString(1225), m_ItemData.pName + " x" + m_nBuyNum);
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), conterstr, BuyShopItem);
    }

    #region 购买
    private void BuyShopItem()
    {
        // The item XID is sent as the shop ID, with the chosen count. UpdateApItemNum receives the
        // result.
        NetworkTask.PostPacket(new C2M_BuyShopItem
        {
            cCurrency = (byte)7,
            uCount = (uint)m_nBuyNum,
            uShopID = m_uApItemXID
        }, UpdateApItemNum);

        // Opens a reload window only if none exists, and its resend action repeats this purchase.
        if (GeneralWnd<ReloadWnd>.m_Self == null)
        {
            ReloadWnd.Create(transform);
            GeneralWnd<ReloadWnd>.m_Self.transform.position = new Vector3(0f, 0f, 200f);
            GeneralWnd<ReloadWnd>.m_Self.OpenResend(ReloadBuyShopItem);
        }
    }

    public void ReloadBuyShopItem(GameObject Obj)
    {
        // Reposts the same packet using the current m_nBuyNum and m_uApItemXID.
        NetworkTask.PostPacket(new C2M_BuyShopItem
        {
            cCurrency = (byte)7,
            uCount = (uint)m_nBuyNum,
            uShopID = m_uApItemXID
        }, UpdateApItemNum);
    }

    private void UpdateApItemNum(bool bState, object param)
    {
        // Only a successful reply refreshes RecoverApWnd, which must have a live m_Self at that
        // point.
        if (bState)
        {
            RecoverApWnd.m_Self.UpdateApItemNum();
        }
    }
    #endregion
}
