/*
 * Drives one draw-pool panel in the card-draw screen. SetData takes a DRAWCARD_DATA_EX and fills
 * in the prices and limit texts, chooses which draw buttons show and where, sets the currency
 * icons, renames the GameObject and starts the banner coroutine. A button click goes to OnDraw,
 * which checks roster and inventory space, the draw limits, the new-player first draw and the
 * currency balance. It then builds a confirmation whose yes-callback calls SendDraw, and SendDraw
 * posts the packet that matches the pool kind. Every step reads the shared m_DrawcardDataEx, so
 * SetData has to run before the first click if the checks are to see a real pool.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using DefineType;
using FY;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

/// <summary>
/// Each instance shows one pool, and all of its logic reads m_DrawcardDataEx. Calling SetData again
/// swaps the whole pool and redraws the panel.
/// </summary>
public class DrawCardObj : GeneralWnd<DrawCardObj>
{
    /// <summary>
    /// Holds the pool from the last SetData call and starts as a new empty instance. Start reads it
    /// through UpdatenPointDrawTimes, so the first label text depends on whether SetData has
    /// already run.
    /// </summary>
    public DRAWCARD_DATA_EX m_DrawcardDataEx = new DRAWCARD_DATA_EX();

    public GameObject m_DrawCardBtn;
    public GameObject m_DrawCardTenBtn;
    public GameObject m_ShowHeroMenuBtn;
    public GameObject m_ResetBtn;
    public GameObject m_GetFreeTimeObj;
    public GameObject m_DrawCardTiltle;
    public UITexture m_AnnTexture;

    public UILabel m_DrawCardTimes;         //抽卡次数
    public UILabel m_GetFreeTimeCounter;    // 免費次數倒數 
    public UILabel m_DrawPrice;             //抽一次的價錢
    public UILabel m_Draw10Price;           //抽10次的價錢
    public UILabel m_DrawLimit;             //一次抽劵限制次數
    public UILabel m_Draw10Limit;           //十次抽劵限制次數

    public GameObject m_BuyPointLabel;      //買幣       一次
    public GameObject m_BuyPoint10Label;    //十次
    public UILabel m_TitleType;
    public UISprite m_BtnType;
    public UISprite m_BtnTenType;
    public UISprite m_BuyTypeIcon1;
    public UISprite m_BuyTypeIcon2;


    public Texture2D m_BannerTW;        // 台灣banner
    public Texture2D m_BannerJP;        // 日本banner
    public Texture2D m_BannerCH;        // 中國banner
    public Texture2D m_BannerTI;
    C2M_DrawCard.Colume m_cType;        //目前顯示何種卡池
    String m_PicURL;
    int nDrawCardTimes;                 //端午活動 已抽卡次數


	// Use this for initialization
	void Start ()
    {
        // Handlers are added with +=. Start runs once per component, so each button gets one
        // subscription.
        UIEventListener.Get(m_DrawCardBtn.gameObject).onClick += this.ClickDraw;
        UIEventListener.Get(m_DrawCardTenBtn.gameObject).onClick += this.ClickTenDraw;
        UIEventListener.Get(m_ShowHeroMenuBtn.gameObject).onClick += this.ShowProbMenu;
        UIEventListener.Get(m_ResetBtn).onClick += this.ResetDrawPool;
        
        // Fills the counter label from whatever pool data is present now; SetData fills it again
        // with the real pool.
        UpdatenPointDrawTimes();

        //news的活動標題

        m_DrawCardTiltle.SetActive(false);

        //限定日本
        if (GData.CheckCountry_JP())
        {
            // In the Japanese build SetData leaves the title label empty, so the counter label
            // takes a spot 50 units above the title label's position.
            m_DrawCardTimes.gameObject.transform.localPosition = m_TitleType.gameObject.transform.localPosition + new Vector3(0f, 50f, 0f);
        }
    }

    public void UpdatenPointDrawTimes()
    {
        m_DrawCardTimes.text = GetPointDrawTimesText();
    }

    /// <summary>
    /// Joins the ten-draw text and the gift countdown with newlines between the parts that are not
    /// empty.
    /// </summary>
    string GetPointDrawTimesText()
    {
        // text starts empty, so the first check never adds a newline. Example: tendrawText "A" and
        // gift text "B" give "A\nB". An empty tendrawText gives just "B".
        string text = string.Empty;
        if (!string.IsNullOrEmpty(text)) text += "\n";
        text += m_DrawcardDataEx.drawcardSchedule.tendrawText;
        if (!string.IsNullOrEmpty(text)) text += "\n";
        text += GetDrawGiftTimesText();

        return text;
    }

    /// <summary>
    /// The point-draw case here is drawType 0. SetData and OnDraw use it for the new-player single
    /// draw.
    /// </summary>
    bool IsPointDraw()
    {
        return m_DrawcardDataEx.drawcardSchedule.drawType == 0;
    }

    /// <summary>
    /// Order matters. The prices are written first, because the new-player branch can overwrite the
    /// single price label. The button positions are reset before the limit logic moves them.
    /// </summary>
    public void SetData(DRAWCARD_DATA_EX data)
    {
        m_DrawcardDataEx = data;
        m_DrawPrice.text = m_DrawcardDataEx.drawcardSchedule.onedrawPrice.ToString();
        m_Draw10Price.text = m_DrawcardDataEx.drawcardSchedule.tendrawPrice.ToString();
        UpdatenPointDrawTimes();
        GetDrawGiftTimesText();

		//点数抽卡
        if (IsPointDraw()) 
        {
            // The free-count object is hidden in both branches.
            m_GetFreeTimeObj.SetActive(false);
            // Until the NHF_POEL1_NEW_HAND flag is set, the single price label shows string 1279
            // in place of a number. OnDraw checks the same flag and sends that single draw with no
            // confirmation or balance check.
            if (!PlayerParams.Instance().CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.NHF_POEL1_NEW_HAND))
            {
                m_DrawPrice.text = _STRINGDATA_.GetString(1279);
            }
        }else
        {
            m_GetFreeTimeObj.SetActive(false);
        }


        // Japan shows no pool title, which matches the label move in Start.
        m_TitleType.text = GData.CheckCountry_JP() ? string.Empty : m_DrawcardDataEx.drawcardSchedule.title;
        // These are the default side-by-side spots. The branches below may center one button at
        // x=0 when the other is hidden.
        m_DrawCardBtn.transform.localPosition = new Vector3(-157f, -216f, -1f);
        m_DrawCardTenBtn.transform.localPosition = new Vector3(157f, -216f, -1f);
        // Recruit and resient pools use the per-pool single and ten-draw limits. In both limits, a
        // negative value means unlimited, 0 means closed and a positive value is a cap on uses.
        if (m_DrawcardDataEx.drawcardSchedule.drawType == CalculationsData.RESCRUIT_NEW || m_DrawcardDataEx.drawcardSchedule.drawType == CalculationsData.RESIENT_NEW) //--- recuit or resient
        {

            m_ResetBtn.SetActive(false);

            // This is true when each draw size is either closed or used up. Example: onedrawLimit
            // 0, tendrawLimit 5 and tendrawTimes 5 give true. The parent window then refreshes and
            // this method returns early, skipping the currency icons, the rename and the banner.
            // Any negative (unlimited) limit keeps the panel.
            if ((m_DrawcardDataEx.drawcardSchedule.onedrawLimit == 0 || (m_DrawcardDataEx.drawcardSchedule.onedrawLimit > 0 && m_DrawcardDataEx.drawcardSchedule.onedrawLimit <= m_DrawcardDataEx.dbDrawcardLimit.onedrawTimes))
                && (m_DrawcardDataEx.drawcardSchedule.tendrawLimit == 0 || (m_DrawcardDataEx.drawcardSchedule.tendrawLimit > 0 && m_DrawcardDataEx.drawcardSchedule.tendrawLimit <= m_DrawcardDataEx.dbDrawcardLimit.tendrawTimes)))
            {
                DrawCardWnd_New.m_Self.RefreshData();
                return;
            }

            //--設定抽卡限制文字
            if (m_DrawcardDataEx.drawcardSchedule.onedrawLimit < 0)  //沒有次數限制
            {
                m_DrawCardBtn.SetActive(true);
                m_DrawLimit.text = string.Empty;
            }
            else if (m_DrawcardDataEx.drawcardSchedule.onedrawLimit == 0)  //表示抽卡(單)沒開放
            {
                m_DrawCardBtn.SetActive(false);
                m_DrawCardTenBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
            }
            else if (m_DrawcardDataEx.drawcardSchedule.onedrawLimit >= 0)  //有限制次數
            {
                m_DrawCardBtn.SetActive(true);
                if (m_DrawcardDataEx.dbDrawcardLimit.onedrawTimes >= m_DrawcardDataEx.drawcardSchedule.onedrawLimit) //抽卡(單) 次數到達限制
                {
                    m_DrawCardBtn.SetActive(false);
                    m_DrawCardTenBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
                }
                else
                {
                    // The remaining count is the limit minus the uses. Example: limit 10 with 3
                    // used formats "7" into string 1307.
                    m_DrawLimit.text = string.Format(_STRINGDATA_.GetString(1307), ((m_DrawcardDataEx.drawcardSchedule.onedrawLimit - m_DrawcardDataEx.dbDrawcardLimit.onedrawTimes)).ToString());
                }
            }

            // Same three-way rule as the single draw, applied to the ten-draw limit and counter.
            if (m_DrawcardDataEx.drawcardSchedule.tendrawLimit < 0)  //沒有次數限制
            {
                m_DrawCardTenBtn.SetActive(true);
                m_Draw10Limit.text = string.Empty;
            }
            else if (m_DrawcardDataEx.drawcardSchedule.tendrawLimit == 0) //表示抽卡(10)沒開放
            {
                m_DrawCardTenBtn.SetActive(false);
                m_DrawCardBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
            }
            else if (m_DrawcardDataEx.drawcardSchedule.tendrawLimit > 0) //有限制次數
            {
                m_DrawCardTenBtn.SetActive(true);
                if (m_DrawcardDataEx.dbDrawcardLimit.tendrawTimes >= m_DrawcardDataEx.drawcardSchedule.tendrawLimit) //抽卡(10) 次數到達限制
                {
                    m_DrawCardTenBtn.SetActive(false);
                    m_DrawCardBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
                }
                else
                {
                    // Example: tendrawLimit 3 with 1 used shows 2 remaining.
                    m_Draw10Limit.text = string.Format(_STRINGDATA_.GetString(1307), ((m_DrawcardDataEx.drawcardSchedule.tendrawLimit - m_DrawcardDataEx.dbDrawcardLimit.tendrawTimes)).ToString());
                }
            }
        }
        else if (m_DrawcardDataEx.drawcardSchedule.drawType == CalculationsData.SPECIAL_RECRUIT)
        {
            // Despite their names, totalTimes adds up the counts already drawn (nDrawTimes), and
            // remainingTimes adds up the base counts (nBaseLastTimes).
            int totalTimes = 0;
            int remainingTimes = 0;
            foreach (HeroStatus item in m_DrawcardDataEx.dbSpDrawcardData.nDrawTimes)
            {
                totalTimes += item.nLastTimes;
            }
            foreach (HeroStatus item in m_DrawcardDataEx.dbSpDrawcardData.nBaseLastTimes)
            {
                remainingTimes += item.nLastTimes;
            }

            // This is the base minus the drawn. Example: base 30 and drawn 25 give 5. The single
            // button shows, while the ten button is hidden and the single button is centered.
            int RealRemainingTimes = remainingTimes - totalTimes;
            // 特殊抽卡機場景
            m_ResetBtn.SetActive(false);
            // At 0 the pool is empty. Only the reset button stays usable, since the ten-draw check
            // below also hides that button (0 < 10).
            if (RealRemainingTimes == 0)
            {
                m_ResetBtn.SetActive(true);
                m_DrawCardBtn.SetActive(false);
                m_DrawCardTenBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
            }
            else
            {
                m_DrawCardBtn.SetActive(true);
            }

            // A ten draw needs at least 10 pulls left in the pool.
            if (RealRemainingTimes < 10)
            {
                m_DrawCardTenBtn.SetActive(false);
                m_DrawCardBtn.transform.localPosition = new Vector3(0f, -216f, -1f);
            }
            else
            {
                m_DrawCardTenBtn.SetActive(true);
            }
        }


        //--設定付費幣種類

        m_BuyPointLabel.SetActive(false);
        m_BuyPoint10Label.SetActive(false);
        switch (m_DrawcardDataEx.drawcardSchedule.currency)
        {
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT: //點數抽卡
                m_BtnType.LoadAndSetIconExbyAtlas("CallYellowBtn1", "ui10", true);
                m_BtnTenType.LoadAndSetIconExbyAtlas("CallYellowBtn2", "ui10", true);
                m_BuyTypeIcon1.LoadAndSetIconExbyAtlas("PointIcon", "ui_common01", true);
                m_BuyTypeIcon2.LoadAndSetIconExbyAtlas("PointIcon", "ui_common01", true);
                break;
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY: //金幣抽卡
                m_BtnType.LoadAndSetIconExbyAtlas("CallGreenBtn1", "ui10", true);
                m_BtnTenType.LoadAndSetIconExbyAtlas("CallGreenBtn2", "ui10", true);
                m_BuyTypeIcon1.LoadAndSetIconExbyAtlas("MoneyIcon", "ui_common01", true);
                m_BuyTypeIcon2.LoadAndSetIconExbyAtlas("MoneyIcon", "ui_common01", true);
                break;
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK: //連結幣抽卡
                m_BtnType.LoadAndSetIconExbyAtlas("CallBlueBtn1", "ui10", true);
                m_BtnTenType.LoadAndSetIconExbyAtlas("CallBlueBtn2", "ui10", true);
                m_BuyTypeIcon1.LoadAndSetIconExbyAtlas("LinkIcon", "ui_common01", true);
                m_BuyTypeIcon2.LoadAndSetIconExbyAtlas("LinkIcon", "ui_common01", true);
                break;
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_BUYPOINT: //付費幣抽卡
                m_BuyPointLabel.SetActive(true);
                m_BuyPoint10Label.SetActive(true);
                m_BtnType.LoadAndSetIconExbyAtlas("CallYellowBtn1", "ui10", true);
                m_BtnTenType.LoadAndSetIconExbyAtlas("CallYellowBtn2", "ui10", true);
                m_BuyTypeIcon1.LoadAndSetIconExbyAtlas("PointIcon", "ui_common01", true);
                m_BuyTypeIcon2.LoadAndSetIconExbyAtlas("PointIcon", "ui_common01", true);
                break;
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_NONE:  //無幣種條件
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_ACTIVITY_POINT:    //活動點數
            case DefineType._DRAW_CURRENCY.DRAWCARD_CURRENCY_PASSWORD:      //活動密碼
                break;
        }


        // Renames the GameObject to the DRAWCARD_TYPE name of the draw type, which is one name per
        // pool kind.
        name = ((SVR_DEFINE.DRAWCARD_TYPE)m_DrawcardDataEx.drawcardSchedule.drawType).ToString();
        // 顯示圖片的地方
        if(m_DrawcardDataEx.drawcardSchedule.bannerPicId>=0)
        StartCoroutine("GetPic");
    }

    /// <summary>
    /// Gives the "draws until gift" text, or empty. The gift counts as active when its start is
    /// before its end and server time has reached the start. Server time is not compared with the
    /// end here.
    /// </summary>
    String GetDrawGiftTimesText()
    {
        int times = 0;
        String giftTimesText = string.Empty;
        if (m_DrawcardDataEx.drawcardGift.lStartTime < m_DrawcardDataEx.drawcardGift.lEndTime && PlayerParams.Instance().GetServerTimeTicks() >= m_DrawcardDataEx.drawcardGift.lStartTime)
        {
            // The whole list is scanned, so if several entries match the gift id, the last one
            // sets times. With no match, times stays 0.
            for (int i = 0; i < PlayerParams.Instance().m_DrawCardGiftTimes.Count; i++)
            {
                if (m_DrawcardDataEx.drawcardGift.id == PlayerParams.Instance().m_DrawCardGiftTimes[i].drawType)
                {
                    times = PlayerParams.Instance().m_DrawCardGiftTimes[i].times;
                }
            }
            // The count left comes from CalculationsData. Only a positive count produces text
            // (string 1316).
            int needTime = CalculationsData.GetDrawCardGiftNeedTime(m_DrawcardDataEx.drawcardGift, times);
            if (needTime > 0)
            {
                giftTimesText = string.Format(_STRINGDATA_.GetString(1316), needTime);
            }
            else
            {
                giftTimesText = string.Empty;
            }
        }
        else
        {
            giftTimesText = string.Empty;
        }

        return giftTimesText;
    }


    /// <summary>
    /// Waits one frame at a time until the parent window reports its banner pictures ready. Only
    /// then does it choose a texture.
    /// </summary>
    IEnumerator GetPic()
    {
        while (!DrawCardWnd_New.g_PicReady)
        {
            yield return new WaitForEndOfFrame();
        }
        // Before the new-player flag is set, the default Japanese banner is used without looking
        // up the downloaded pictures.
        if (!PlayerParams.Instance().CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.NHF_POEL1_NEW_HAND))
        {
            //考慮不連线的情况，新手没连不到最新的banner，所以没有连线的话，新手引导使用默认的日文banner.
            m_AnnTexture.mainTexture = m_BannerJP;
            yield break;
        }

        //現在不會做抽卡圖切換
        Texture2D LoadPic;
        // A bannerPicId missing from the dictionary leaves the texture unchanged.
        if (DrawCardWnd_New.g_PicURLDic.TryGetValue(m_DrawcardDataEx.drawcardSchedule.bannerPicId, out LoadPic))
            m_AnnTexture.mainTexture = LoadPic;
    }

    //--------------------------------------------------------------- 抽卡
    void ClickDraw(GameObject obj)
    {
        OnDraw(false);
    }

    void ClickTenDraw(GameObject obj)
    {
        OnDraw(true);
    }

    /// <summary>
    /// Checks run in order, and the first one that fails shows a popup and returns. The order is
    /// roster or inventory space, then draw limit, then the new-player shortcut, then the currency
    /// balance. Only after all pass does a confirmation appear, and that confirmation is what
    /// triggers SendDraw.
    /// </summary>
    void OnDraw(bool bTenDraw)
    {
        // The sound plays before the checks, so it also plays on a click that ends in an error
        // popup.
        GData.soundManager.PlaySound("unit_recruited", "ResDATA/SOUND", true);
        // 先確認是替代幣是道具或活動幣
        DB_ITEM_DATA db_item = GetReplaceCurrencyDBItem(m_DrawcardDataEx.drawcardSchedule.currency, bTenDraw);
        String buySTR = "";
        String itemname = GetReplaceCurrencyItem(m_DrawcardDataEx.drawcardSchedule.currency, bTenDraw) == null ? "" : GetReplaceCurrencyItem(m_DrawcardDataEx.drawcardSchedule.currency, bTenDraw).pName;
        UInt32 itemcost = 0;
        UInt32 pointType = 0;

        // Hero pools, including special ones, need room for 1 or 10 heroes. A full roster offers a
        // jump to the melting pot window.
        if (PlayerParams.Instance().IsHeroFull(bTenDraw ? 10U : 1U))
        {
            if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RECRUIT_TYPE
                || CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.SPECIAL_REC_TYPE)
            {                
                AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4918), null, GotoMeltingPotWnd, "", _STRINGDATA_.GetString(1268));
                return;
            }
        }
        // Item (resient) pools need inventory room in the same way, and a full inventory offers a
        // jump to the item menu.
        if (PlayerParams.Instance().IsItemFull(bTenDraw ? 10U : 1U))
        {
            if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RESIENT_TYPE)
            {                
                AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4917), null, GotoItemMenu, "", _STRINGDATA_.GetString(1317));
                return;
            }
        }
        if (!bTenDraw)
        {
            // Only positive limits are enforced here. Closed (0) and unlimited (negative) sizes
            // pass, because SetData already hides a closed button.
            if (m_DrawcardDataEx.drawcardSchedule.onedrawLimit > 0 && m_DrawcardDataEx.dbDrawcardLimit.onedrawTimes >= m_DrawcardDataEx.drawcardSchedule.onedrawLimit)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(1306));
                return;
            }
        }
        else
        {
            if (m_DrawcardDataEx.drawcardSchedule.tendrawLimit > 0 && m_DrawcardDataEx.dbDrawcardLimit.tendrawTimes >= m_DrawcardDataEx.drawcardSchedule.tendrawLimit)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(1306));
                return;
            }
        }

        //---------新手辨認----
        if (IsPointDraw() && !bTenDraw && !PlayerParams.Instance().CheckNewHandFlag(TELRELIN.Network.Protocols.GameClient.GameServer.PlayerDBData.NEW_HAND_FLAG.NHF_POEL1_NEW_HAND))
        {
            SendDraw(false);
            if (GData.CheckCountry_JP())
            {
                AppsFlyer.setCustomerUserID(FY.PlayerParams.Instance().m_SelfData.login_id.ToString());
                Dictionary<string, string> eventValue = new Dictionary<string, string>();
                eventValue.Add("drawFirstCard", "success");
                eventValue.Add("playerID", FY.PlayerParams.Instance().m_SelfData.login_id.ToString());
                eventValue.Add("world", PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX).ToString());
                AppsFlyer.trackRichEvent("af_drawfirstcard", eventValue);
            }
            return;
        }

        // The price shown in the confirmation is read from the label text that SetData wrote, not
        // from the schedule numbers.
        buySTR = bTenDraw ? m_Draw10Price.text : m_DrawPrice.text;
        // pointType is a string-table id for the currency name used in strCost. For point, gold
        // and link currencies, holding a replacement item (itemcost > 0) skips the balance check.
        // Example: 50 points, tendrawPrice 300 and no item open the buy-points prompt.
        switch (m_DrawcardDataEx.drawcardSchedule.currency)
        {
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT:
                pointType = 102;
                itemcost = (db_item == null) ? 0 : db_item.uNum;
                if (PlayerParams.Instance().GetPoints() < (bTenDraw ? m_DrawcardDataEx.drawcardSchedule.tendrawPrice : m_DrawcardDataEx.drawcardSchedule.onedrawPrice) && itemcost == 0)
                {
                    String str = _STRINGDATA_.GetString(4313) + "\n" + _STRINGDATA_.GetString(4331);
                    AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), str, MainScreen.self.m_MenuTitle.GoBuyPointWnd, null, _STRINGDATA_.GetString(75), _STRINGDATA_.GetString(76));
                    return;
                }
                break;
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY:
                pointType = 101;
                itemcost = (db_item == null) ? 0 : db_item.uNum;                
                if (PlayerParams.Instance().m_SelfData.nMoney < (bTenDraw ? m_DrawcardDataEx.drawcardSchedule.tendrawPrice : m_DrawcardDataEx.drawcardSchedule.onedrawPrice) && itemcost == 0)
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4317));
                    return;
                }
                break;

            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK:
                pointType = 103;
                itemcost = (db_item == null) ? 0 : db_item.uNum;                
                if (PlayerParams.Instance().m_SelfData.nLink < (bTenDraw ? m_DrawcardDataEx.drawcardSchedule.tendrawPrice : m_DrawcardDataEx.drawcardSchedule.onedrawPrice) && itemcost == 0)
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(1215));
                    return;
                }
                break;

            // The paid currency never looks up a replacement item, so itemcost stays 0 and only
            // the balance counts.
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_BUYPOINT:    //付費幣
                if (PlayerParams.Instance().m_SelfData.nPoints < (bTenDraw ? m_DrawcardDataEx.drawcardSchedule.tendrawPrice : m_DrawcardDataEx.drawcardSchedule.onedrawPrice))
                {
                    String str = _STRINGDATA_.GetString(1310);
                    AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), str, MainScreen.self.m_MenuTitle.GoBuyPointWnd, null, _STRINGDATA_.GetString(75), _STRINGDATA_.GetString(76));
                    return;
                }
                pointType = 1311;
                break;
            // Draws in these currencies, and in any unknown one, return without a message.
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_NONE:  //無幣種條件
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_ACTIVITY_POINT:    //活動點數
            case _DRAW_CURRENCY.DRAWCARD_CURRENCY_PASSWORD:      //活動密碼
            default:
                return;
        }

        //--- default
        bool bSucc = true;
        String strMessage = "";
        String strCost = "";
        String itemtypeName = "";


        //轉換文字
        if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RECRUIT_TYPE)
        {
            itemtypeName = _STRINGDATA_.GetString(2002);

        }
        else if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RESIENT_TYPE)
        {
            itemtypeName = _STRINGDATA_.GetString(2026);
        }
        // The Japanese format string takes the currency name before the price. The other builds
        // take the price first.
        strCost = GData.CheckCountry_JP() ? string.Format(_STRINGDATA_.GetString(2001),_STRINGDATA_.GetString(pointType), buySTR, itemtypeName) : string.Format(_STRINGDATA_.GetString(2001), buySTR, _STRINGDATA_.GetString(pointType), itemtypeName);
        // When a replacement item is held, the message names the item and its count in place of
        // the currency cost.
        strMessage = itemcost > 0 ? string.Format(_STRINGDATA_.GetString(2003),itemtypeName, itemname, "") + "\n" +
            string.Format(_STRINGDATA_.GetString(5499), itemname, itemcost.ToString())+"\n" + _STRINGDATA_.GetString(4930) :
        strCost;

        // Counts the pulls left only for heroes that appear in drawcardLog. If that sum is 0,
        // string 1324 is appended as a warning.
        if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.SPECIAL_REC_TYPE)
        {
            // 計算剩餘可抽次數
            int totalTimes = 0;
            // Keyed by hero id: the base count minus the drawn count. Every hero in nDrawTimes
            // must also appear in nBaseLastTimes, or the -= indexer throws KeyNotFoundException.
            Dictionary<uint, int> AllHeros = new Dictionary<uint, int>();
            List<uint> haveHeros = new List<uint>();
            Dictionary<uint, int> AllHerosIndex = new Dictionary<uint, int>();
            totalTimes = 0;
            foreach (HeroStatus item in m_DrawcardDataEx.dbSpDrawcardData.nBaseLastTimes)
            {
                AllHeros[item.uHeroID] = item.nLastTimes;
                AllHerosIndex[item.uHeroID] = item.nIndex;
            }
            foreach (HeroStatus item in m_DrawcardDataEx.dbSpDrawcardData.nDrawTimes)
            {
                AllHeros[item.uHeroID] -= item.nLastTimes;
            }
            foreach (DrawCardLog item in m_DrawcardDataEx.drawcardLog)
            {
                haveHeros.Add(item.xid);
            }
            // Example: base {A:5, B:3}, drawn {A:5} and a log holding only A give totalTimes 0, so
            // the note is added even though B still has 3.
            foreach (uint id in AllHeros.Keys)
            {
                _HERODATA_ hero = _GAMEDATA_<uint, _HERODATA_>.GetData(id);
                if (haveHeros.Contains(id))
                {
                    totalTimes += AllHeros[id];
                }
            }
            if (totalTimes == 0)
            {
                strMessage = strMessage + "\n" + _STRINGDATA_.GetString(1324); ;
            }
        }
        

        if (bSucc)
        {
            if (bTenDraw)
            {
                // The confirmation is parented to this panel, and choosing yes calls TenDraw or
                // OneDraw, which send the packet.
                AlertYesNo.Create(transform, new Vector3(0f, 0f, -1300f), strMessage, TenDraw, null, "", "");
            }
            else
            {
                AlertYesNo.Create(transform, new Vector3(0f, 0f, -1300f), strMessage, OneDraw, null, "", "");
            }
        }
        else
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), strMessage, null, false);
    }

    /// <summary>
    /// Hero pools, normal or special, post C2M_DrawCardNew, and item pools post C2M_DrawItem. Any
    /// other kind sends nothing. The result is handled by whatever receives the server reply, not
    /// here.
    /// </summary>
    void SendDraw(bool bTenDraw)
    {
        int whatToDraw = CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType);
        if (whatToDraw == CalculationsData.RECRUIT_TYPE || whatToDraw == CalculationsData.SPECIAL_REC_TYPE)
        {
            C2M_DrawCardNew data = new C2M_DrawCardNew();
            data.cType = m_DrawcardDataEx.drawcardSchedule.drawType;
            data.bTenDraw = bTenDraw;
            NetworkTask.PostPacket(data);
        }
        else if (whatToDraw == CalculationsData.RESIENT_TYPE)
        {
            C2M_DrawItem data = new C2M_DrawItem();
            data.cType = m_DrawcardDataEx.drawcardSchedule.drawType;
            data.bTenDraw = bTenDraw;
            NetworkTask.PostPacket(data);

        }
    }

    void OneDraw()
    {
        SendDraw(false);
    }

    void TenDraw()
    {
        SendDraw(true);
    }

    /// <summary>
    /// Asks for shop data only when no BuyShopWnd exists, and only then registers the back-key
    /// route from the main window to the shop. If a shop window already exists it returns without
    /// doing either.
    /// </summary>
    void OpenStoreWnd()
    {
        if (BuyShopWnd.m_Self == null)
        {
            MainScreen.self.GetPointShopData(null);
        }
        else
            return;
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.MAIN_WND, BackKeys.BackBtnType.BUY_SHOP_WND);
    }

    //--------------------------------------------
    //新抽卡要補的
    //--------------------------------------------
    //Go到寶物熔鍊爐
    void GotoMeltingPotWnd()
    {
        if (DrawCardWnd_New.m_Self != null)
        {
            DrawCardWnd_New.m_Self.gameObject.SetActive(false);
        }
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.DRAW_CARD_WND, BackKeys.BackBtnType.HERO_MELTING_POT_WND);
        if (MainScreen.self.m_MeltingPotWnd == null)
        {
            MainScreen.self.OpenMeltingPotWnd(false, false, false);
        }else
        {
            MainScreen.self.m_MeltingPotWnd.ObjShow(true, false);
            MainScreen.self.m_MeltingPotWnd.m_SummonBtn.SetActive(false); //寶物鍊金爐視窗上的"召喚"按鈕
        }
    }
    /// <summary>
    /// Same flow as GotoMeltingPotWnd, but it targets the item menu and opens a new one only when
    /// none exists.
    /// </summary>
    void GotoItemMenu()
    {
        if (DrawCardWnd_New.m_Self != null)
        {
            DrawCardWnd_New.m_Self.gameObject.SetActive(false);
        }
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.DRAW_CARD_WND, BackKeys.BackBtnType.ITEM_MENU);
        if (ItemMenu.m_Self == null)
        {
            MainScreen.self.OpenItemMenuWnd();
        }
        else
        {
            ItemMenu.m_Self.ObjShow(true);
        }
    }

    //顯示機率表格
    void ShowProbMenu(GameObject Obj)
    {
        if (!GData.PlayerParams.CanClickBtn(1)) return;
        if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RECRUIT_TYPE)
        {
            DrawCardWnd_New.m_Self.CreateDrawHeroMenuWnd(m_DrawcardDataEx.drawcardSchedule.currency);
            DrawCardWnd_New.m_Self.m_DrawHeroMenuWnd.CreateHeroBallNew(m_DrawcardDataEx.getHeroList, m_DrawcardDataEx.drawcardSchedule.currency, m_DrawcardDataEx.nProbs);
        }
        else if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.RESIENT_TYPE)
        {
            DrawCardWnd_New.m_Self.CreateDrawItemMenuWnd(m_DrawcardDataEx.drawcardSchedule.currency);
            DrawCardWnd_New.m_Self.m_DrawItemMenuWnd.CreateItemObj(m_DrawcardDataEx.getItemList, m_DrawcardDataEx.drawcardSchedule.currency, m_DrawcardDataEx.nProbs);
        }
        else if (CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.SPECIAL_REC_TYPE)
        {
            DrawCardWnd_New.m_Self.CreateDrawHeroMenuWnd(m_DrawcardDataEx.drawcardSchedule.currency);
            // 創建機率表頭像
            DrawCardWnd_New.m_Self.m_DrawHeroMenuWnd.CreateHeroBallNew(m_DrawcardDataEx.getHeroList, m_DrawcardDataEx.drawcardSchedule.currency, m_DrawcardDataEx.dbSpDrawcardData, m_DrawcardDataEx.drawcardLog);
        }
    }

    //reset  drawPool
    void ResetDrawPool(GameObject go)
    {
        // The click overload only asks for confirmation. Passing ResetDrawPool as the yes-callback
        // picks the overload with no parameters, which sends the reset.
        AlertYesNo.Create(MainScreen.self.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(1318), ResetDrawPool, null, "", "");
    }
    void ResetDrawPool()
    {
        // Tells the server to reset the pool of this drawType. The button only appears when a
        // special pool reaches 0 pulls left.
        NetworkTask.PostPacket(new C2M_ResetDrawPool { cType = m_DrawcardDataEx.drawcardSchedule.drawType });
    }
    /// <summary>
    /// 抽卡顯示替代幣
    /// </summary>
    public _ITEMDATA_ GetReplaceCurrencyItem(byte currency, bool tenDraw)
    {
        _ITEMDATA_ item = null;
        int whatToDraw = CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType);

        if (whatToDraw == CalculationsData.RECRUIT_TYPE || whatToDraw == CalculationsData.SPECIAL_REC_TYPE)
        {
            switch (currency)
            {
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1002U : 1001U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1007U : 1004U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1008U : 1005U);
                    break;
            }
        }
        else if (whatToDraw == CalculationsData.RESIENT_TYPE)
        {
            switch (currency)
            {
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1022U : 1021U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1024U : 1023U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK:
                    item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(tenDraw ? 1026U : 1025U);
                    break;
            }
        }

        return item;
    }
    /// <summary>
    /// 抽卡顯示替代幣
    /// </summary>
    public DB_ITEM_DATA GetReplaceCurrencyDBItem(byte currency, bool tenDraw)
    {
        DB_ITEM_DATA item = null;
        int whatToDraw = CalculationsData.WhatToDraw(m_DrawcardDataEx.drawcardSchedule.drawType);
        if (whatToDraw == CalculationsData.RECRUIT_TYPE || whatToDraw == CalculationsData.SPECIAL_REC_TYPE)
        {
            switch (currency)
            {
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1002U : 1001U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1007U : 1004U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1008U : 1005U);
                    break;
            }
        }
        else if (whatToDraw == CalculationsData.RESIENT_TYPE)
        {
            switch (currency)
            {
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_POINT:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1022U : 1021U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_MONEY:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1024U : 1023U);
                    break;
                case _DRAW_CURRENCY.DRAWCARD_CURRENCY_LINK:
                    item = PlayerParams.Instance().FindItem(tenDraw ? 1026U : 1025U);
                    break;
            }
        }
        return item;
    }
}
