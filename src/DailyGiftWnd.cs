/*
 * Shows the monthly daily gift calendar and handles signing for missed days with ticket items.
 * UpdateDailyGift reads the month's gift data and the player's claim count, works out how many
 * days can still be signed, and then builds or refreshes one item per day. ObjShow(true) either
 * posts a refresh request or goes straight to AfterRefreshDailyGift, which calls UpdateDailyGift
 * and shows the window. A sign click either calls ToSign at once or first offers a ticket
 * purchase; AfterBuySignTicket and AfterSign, which are public, resume and reset that flow through
 * the two m_CostTicket flags.
 */
using System.Linq;
using UnityEngine;

public class DailyGiftWnd : MonoBehaviour
{
    /// <summary>
    /// Keyed by zero-based day index, which is also the index into m_DailyGiftData.nItem, so entry
    /// 0 is day 1.
    /// </summary>
    public System.Collections.Generic.SortedList<int, DailyGiftItem> m_ItemObjList = new System.Collections.Generic.SortedList<int, DailyGiftItem>();
    private const float OriginExplainLabelX = 0f;
    /// <summary>
    /// The explain label moves to this X when the sign text is shown, and back to
    /// OriginExplainLabelX otherwise.
    /// </summary>
    private const float SignExplainLabelX = -112f;
    public UILabel m_ExplainText;
    public UnityEngine.GameObject m_ItemList;
    public UIGrid m_ItemGrid;
    public UnityEngine.GameObject m_SignOneBtn;
    public UnityEngine.GameObject m_SignMultiBtn;
    public UILabel m_SignOneBtnTitle;
    public UILabel m_SignMultiBtnTitle;
    public TELRELIN.Network.Protocols.GameClient.GameServer.DB_ITEM_DATA m_ItemSignTicket;
    public TELRELIN.Network.Protocols.GameClient.GameServer.DB_SHOP_ITEM_DATA m_ShopSignTicket;
    public TELRELIN.GameData._SPECIALITEMDATA_ m_DailyGiftData;
    public bool m_SystemOpen;
    /// <summary>
    /// Days the player can still sign. It is the lesser of today's day of month and the number of
    /// rewards, minus days already claimed.
    /// </summary>
    private int m_CanSignTimes;
    private int m_TicketNum;
    private int AnimNum;
    /// <summary>
    /// The ticket flags record which sign button started the ticket path. AfterBuySignTicket reads
    /// them and AfterSign clears them.
    /// </summary>
    private bool m_CostTicket_1;
    private bool m_CostTicket_Multi;
    private long m_DailyGiftTime;
    private int m_DailyGiftCounts;
    public bool m_bShow;
    private bool bInit;
    /// <summary>
    /// Handlers must be wired before any click. The shop product for id 9013 is read once here and
    /// later supplies the ticket price.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(this.m_SignOneBtn).onClick = this.ClickSignOneBtn;
        UIEventListener.Get(this.m_SignMultiBtn).onClick = this.ClickSignMultiBtn;
        this.m_ShopSignTicket = GData.PlayerParams.GetSpecialProduct(9013);
    }

    /// <summary>
    /// All the window's state comes from here: switch flags, the month's gift data, claim time and
    /// count, ticket count and signable days. It then updates the buttons, the items and the
    /// explain text. Nothing is shown when the month's gift data lookup returns null.
    /// </summary>
    public void UpdateDailyGift()
    {
        this.m_SystemOpen = GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_BATTLEMERC_ABLILITY);
        this.m_DailyGiftData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SPECIALITEMDATA_>.GetData(GData.PlayerParams.GetDailyGiftIDByMonth());
        // The SSF_PVP_COIN flag decides which PlayerParams record gives both the last claim time
        // and the claim count. ObjShow makes the same choice.
        this.m_DailyGiftTime = GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_COIN)
            ? GData.PlayerParams.m_DailyGiftData.lDailyGiftTime
            : GData.PlayerParams.m_SelfData.lDailyGiftTime;
        this.m_DailyGiftCounts = GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_COIN)
            ? GData.PlayerParams.m_DailyGiftData.iDailyGiftCount
            : (int)GData.PlayerParams.m_SelfData.cDailyGiftCount;
        if (this.m_DailyGiftData != null)
        {
            this.UpdateSignTicket();
            // Example: server date on the 10th, 28 non-zero rewards and 7 days claimed gives
            // Min(10, 28) - 7 = 3 signable days. The result can be zero or negative, and then both
            // sign buttons stay hidden.
            this.m_CanSignTimes = Mathf.Min(new System.DateTime(GData.PlayerParams.GetServerTimeTicks()).Date.Day,
                this.m_DailyGiftData.nItem.ToList().FindAll(r => r > 0).Count) - this.m_DailyGiftCounts;
            this.SetSignBtn();
            // Items are created only on the first call. Later calls refresh the existing items in
            // place.
            if (!this.bInit)
            {
                this.InitDailyGiftItems();
                this.bInit = true;
            }
            else
            {
                this.UpdateDailyGiftItems();
            }
            // The sign text adds the item-253 name and the current ticket count, so
            // UpdateSignTicket must run before this.
            this.SetExplainLabel(this.m_DailyGiftData.pComment,
                TELRELIN.GameData._STRINGDATA_.GetString(10201)
                + "\n"
                + string.Format(TELRELIN.GameData._STRINGDATA_.GetString(10203),
                    TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMDATA_>.GetData(253).pName,
                    this.m_TicketNum));
        }
    }

    /// <summary>
    /// Creates items only for non-zero reward entries. AnimNum is the index of the most recently
    /// claimed day, or -1 when none is claimed. The claim animation runs only when the MainWnd flag
    /// is set and a day has been claimed. The flag is cleared so the animation plays once per
    /// request.
    /// </summary>
    public void InitDailyGiftItems()
    {
        this.AnimNum = this.m_DailyGiftCounts - 1;
        for (int i = 0; i < this.m_DailyGiftData.nItem.Length; i++)
        {
            if (this.m_DailyGiftData.nItem[i] != 0)
            {
                this.m_ItemObjList.Add(i, this.CreateDailyGiftItem(i));
            }
        }
        this.m_ItemGrid.Reposition();
        if (MainWnd.m_bShowDailyGiftWnd && this.AnimNum >= 0)
        {
            MainWnd.m_bShowDailyGiftWnd = false;
            this.StartCoroutine(this.GetGiftAnim());
        }
    }

    /// <summary>
    /// Scales the claimed day's stamp from 2 down to 1 over 0.1 s. It then attaches particles
    /// "5108" at z -5 and "5107" at z -10 under the stamp, and 0.5 s later opens an alert showing
    /// the reward name with " x1". Closing the alert calls Close.
    /// </summary>
    private System.Collections.IEnumerator GetGiftAnim()
    {
        this.m_ItemObjList[this.AnimNum].m_LastDay.transform.localScale = new Vector3(2f, 2f, 1f);
        TweenScale.Begin(this.m_ItemObjList[this.AnimNum].m_LastDay, 0.1f, new Vector3(1f, 1f, 1f));
        yield return new WaitForSeconds(0.1f);
        UnityEngine.GameObject particle5108 = GData.dataLoadManager.LoadParticleObject("5108");
        particle5108.SetActive(true);
        particle5108.transform.parent = this.m_ItemObjList[this.AnimNum].m_LastDay.transform;
        particle5108.transform.localPosition = new Vector3(0f, 0f, -5f);
        UnityEngine.GameObject particle5107 = GData.dataLoadManager.LoadParticleObject("5107");
        particle5107.SetActive(true);
        particle5107.transform.parent = this.m_ItemObjList[this.AnimNum].m_LastDay.transform;
        particle5107.transform.localPosition = new Vector3(0f, 0f, -10f);
        yield return new WaitForSeconds(0.5f);
        TELRELIN.GameData._ITEMDATA_ itemData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMDATA_>.GetData((uint)this.m_DailyGiftData.nItem[this.AnimNum]);
        if (itemData != null)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3),
                TELRELIN.GameData._STRINGDATA_.GetString(4915)
                + "\n"
                + itemData.pName + " x1", new AlertWnd.OnCallBack(this.Close), false);
        }
    }

    /// <summary>
    /// Runs the shared back-key handling with no argument when the reward alert closes.
    /// </summary>
    private void Close()
    {
        BackKeys.self.PlayBack(null);
    }

    /// <summary>
    /// Reloads the month's data and walks all 31 possible days. Indices past the current month's
    /// length are destroyed; for example, in a 30-day month index 30 is removed. Missing indices
    /// are created. Existing ones get their item id, icon and stamp refreshed. Unlike creation,
    /// this adds an item even when its reward entry is zero.
    /// </summary>
    public void UpdateDailyGiftItems()
    {
        this.m_DailyGiftData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SPECIALITEMDATA_>.GetData(GData.PlayerParams.GetDailyGiftIDByMonth());
        System.DateTime now = new System.DateTime(GData.PlayerParams.GetServerTimeTicks());
        for (int i = 0; i < 31; i++)
        {
            if (i > (System.DateTime.DaysInMonth(now.Year, now.Month) - 1))
            {
                if (this.m_ItemObjList.ContainsKey(i))
                {
                    // The entry is destroyed before it is removed so the key never points to an
                    // object that has been destroyed.
                    DestroyImmediate(this.m_ItemObjList[i].gameObject);
                    this.m_ItemObjList.Remove(i);
                }
            }
            else if (!this.m_ItemObjList.ContainsKey(i))
            {
                this.m_ItemObjList.Add(i, this.CreateDailyGiftItem(i));
            }
            else
            {
                this.m_ItemObjList[i].GetComponent<DailyGiftItem>().m_ItemXID = (uint)this.m_DailyGiftData.nItem[i];
                TELRELIN.GameData._ITEMDATA_ itemdata = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMDATA_>.GetData((uint)this.m_DailyGiftData.nItem[i]);
                if (itemdata != null)
                {
                    this.m_ItemObjList[i].GetComponent<DailyGiftItem>().m_ItemPic.LoadAndSetIconExbyItemIcon(itemdata.pIcon, itemdata.pPath, null, null);
                    // A stamp is shown on days below the claim count. With a count of 3, days 0 to
                    // 2 are stamped.
                    if (i < this.m_DailyGiftCounts)
                    {
                        this.m_ItemObjList[i].m_LastDay.SetActive(true);
                    }
                    else
                    {
                        this.m_ItemObjList[i].m_LastDay.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Instantiates the item prefab under m_ItemList and names it with the three-digit form of the
    /// index, for example 7 becomes "007". It hooks the click to open the item tip. The icon and
    /// the claimed stamp are set only when the reward's item data exists.
    /// </summary>
    public DailyGiftItem CreateDailyGiftItem(int index)
    {
        DailyGiftItem giftItem = GData.dataLoadManager.LoadObject("ItemObj", "ResGUI/DailyGiftWnd/").GetComponent<DailyGiftItem>();
        giftItem.transform.parent = this.m_ItemList.transform;
        giftItem.transform.localPosition = Vector3.zero;
        giftItem.name = index.ToString("#000");
        UIEventListener.Get(giftItem.gameObject).onClick += new UIEventListener.VoidDelegate(this.ClickItem);
        NGUITools.SetActive(giftItem.gameObject, true);
        giftItem.m_ItemXID = (uint)this.m_DailyGiftData.nItem[index];
        TELRELIN.GameData._ITEMDATA_ itemdata = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMDATA_>.GetData((uint)this.m_DailyGiftData.nItem[index]);
        if (itemdata != null)
        {
            giftItem.m_ItemPic.LoadAndSetIconExbyItemIcon(itemdata.pIcon, itemdata.pPath, null, null);
            giftItem.m_LastDay.SetActive(index < this.m_DailyGiftCounts);
        }
        return giftItem;
    }

    /// <summary>
    /// Both buttons need the system switch on. The multi button also needs at least two signable
    /// days, because one day is covered by the single button.
    /// </summary>
    private void SetSignBtn()
    {
        this.m_SignMultiBtn.SetActive((this.m_CanSignTimes > 1) && this.m_SystemOpen);
        this.m_SignOneBtn.SetActive((this.m_CanSignTimes > 0) && this.m_SystemOpen);
        this.m_SignMultiBtnTitle.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(10204), this.m_CanSignTimes);
        this.m_SignOneBtnTitle.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(10204), 1);
    }

    /// <summary>
    /// With the system off, the plain comment is always shown at the original X. With it on, the
    /// sign text and the shifted X are used only while days remain to sign.
    /// </summary>
    private void SetExplainLabel(string pOriginal, string pSign)
    {
        if (!this.m_SystemOpen)
        {
            this.m_ExplainText.text = pOriginal;
            this.m_ExplainText.gameObject.transform.localPosition = new Vector3(OriginExplainLabelX,
                this.m_ExplainText.gameObject.transform.localPosition.y,
                this.m_ExplainText.gameObject.transform.localPosition.z);
        }
        else
        {
            this.m_ExplainText.text = (this.m_CanSignTimes > 0) ? pSign : pOriginal;
            this.m_ExplainText.gameObject.transform.localPosition = new Vector3((this.m_CanSignTimes > 0) ? SignExplainLabelX : OriginExplainLabelX,
                this.m_ExplainText.gameObject.transform.localPosition.y,
                this.m_ExplainText.gameObject.transform.localPosition.z);
        }
    }

    /// <summary>
    /// Toggles the window's visibility when the back action reaches it.
    /// </summary>
    private void OnBack()
    {
        this.ObjShow();
    }

    public void ObjShow()
    {
        if (this.m_bShow)
        {
            this.ObjShow(false);
        }
        else
        {
            this.ObjShow(true);
        }
    }

    /// <summary>
    /// Showing re-reads the claim time and count. If the last claim fell on an earlier day, a
    /// refresh packet is posted and showing is left to AfterRefreshDailyGift; otherwise that method
    /// runs at once. The year test covers a new year: a last claim on day 365 and today on day 1
    /// still triggers a refresh. Hiding only deactivates the window and clears m_bShow.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            // The title and background are changed only when the back-key stack has a parent type.
            if (BackKeys.self.GetParentype() != BackKeys.BackBtnType.NULL)
            {
                MainScreen.self.ChangeTitleAndBg("create_role_bg", "CreateRoleUI");
            }
            System.DateTime now = new System.DateTime(GData.PlayerParams.GetServerTimeTicks());
            this.m_DailyGiftTime = GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_COIN)
                ? GData.PlayerParams.m_DailyGiftData.lDailyGiftTime
                : GData.PlayerParams.m_SelfData.lDailyGiftTime;
            this.m_DailyGiftCounts = GData.PlayerParams.CheckSystemSwitchFlag(TELRELIN.Network.Protocols.GameClient.GameServer.A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SSF_PVP_COIN)
                ? GData.PlayerParams.m_DailyGiftData.iDailyGiftCount
                : (int)GData.PlayerParams.m_SelfData.cDailyGiftCount;
            System.DateTime lastGiftTime = new System.DateTime(this.m_DailyGiftTime);
            if ((now.DayOfYear > lastGiftTime.DayOfYear) || (now.Year > lastGiftTime.Year))
            {
                TELRELIN.NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_RefreshDailyGift());
            }
            else
            {
                this.AfterRefreshDailyGift();
            }
        }
        else
        {
            base.gameObject.SetActive(false);
            this.m_bShow = false;
        }
    }

    /// <summary>
    /// Completes showing by rebuilding the window data and then activating it, so the window is
    /// never shown with stale counts.
    /// </summary>
    public void AfterRefreshDailyGift()
    {
        this.UpdateDailyGift();
        base.gameObject.SetActive(true);
        this.m_bShow = true;
    }

    private void ClickItem(UnityEngine.GameObject obj)
    {
        MainScreen.self.OpenItemTip(obj.GetComponent<DailyGiftItem>().m_ItemXID);
    }

    /// <summary>
    /// Does nothing when no day can be signed or no gift data is loaded. If the loaded gift id
    /// differs from the current month's id, signing is sent without a ticket check. Otherwise one
    /// ticket is needed, and the one-sign flag is set before checking so a purchase can resume the
    /// sign.
    /// </summary>
    private void ClickSignOneBtn(UnityEngine.GameObject obj)
    {
        if (this.m_CanSignTimes <= 0)
        {
            return;
        }
        if (this.m_DailyGiftData == null)
        {
            return;
        }
        if (this.m_DailyGiftData.id != GData.PlayerParams.GetDailyGiftIDByMonth())
        {
            this.ToSign(1);
        }
        else
        {
            this.m_CostTicket_1 = true;
            if (this.m_TicketNum <= 0)
            {
                this.SignTicketNotEnough();
            }
            else
            {
                this.ToSign(1);
            }
        }
    }

    /// <summary>
    /// Needs at least two signable days. On the ticket path, the ticket count must cover every
    /// signable day; for example, 3 days need 3 tickets. Unlike the single sign, this does not
    /// check m_DailyGiftData for null.
    /// </summary>
    private void ClickSignMultiBtn(UnityEngine.GameObject obj)
    {
        if (this.m_CanSignTimes <= 1)
        {
            return;
        }
        if (this.m_DailyGiftData.id != GData.PlayerParams.GetDailyGiftIDByMonth())
        {
            this.ToSign(this.m_CanSignTimes);
        }
        else
        {
            this.m_CostTicket_Multi = true;
            if (this.m_TicketNum < this.m_CanSignTimes)
            {
                this.SignTicketNotEnough();
            }
            else
            {
                this.ToSign(this.m_CanSignTimes);
            }
        }
    }

    /// <summary>
    /// Offers a bundle of 5 tickets at five times the shop unit price. Agreeing calls
    /// BuySignTicket.
    /// </summary>
    private void SignTicketNotEnough()
    {
        string pString = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(10202),
            TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMDATA_>.GetData(253).pName,
            this.m_ShopSignTicket.uShopProductPrice * 5,
            5u);
        AlertYesNo.Create(MainScreen.self.gameObject.transform,
            new Vector3(0f, 0f, -1450f),
            pString, new AlertYesNo.OnCallBack(this.BuySignTicket));
    }

    /// <summary>
    /// Posts a purchase of 5 units of shop item 9013 with currency 1.
    /// </summary>
    private void BuySignTicket()
    {
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_BuyShopItem
        {
            cCurrency = 1,
            uCount = 5,
            uShopID = 9013
        });
    }

    /// <summary>
    /// Resumes a sign only when m_ItemSignTicket, as last set by UpdateSignTicket, is non-null. The
    /// single-sign flag is checked before the multi flag, and each sign needs a ticket count that
    /// covers it.
    /// </summary>
    public void AfterBuySignTicket()
    {
        if (this.m_ItemSignTicket != null)
        {
            if (this.m_CostTicket_1 && (this.m_ItemSignTicket.uNum >= 1))
            {
                this.ToSign(1);
            }
            else if (this.m_CostTicket_Multi && (this.m_ItemSignTicket.uNum >= this.m_CanSignTimes))
            {
                this.ToSign(this.m_CanSignTimes);
            }
        }
    }

    /// <summary>
    /// Finds the first held item with uXID 253. The count is 0 when none is held.
    /// </summary>
    private void UpdateSignTicket()
    {
        this.m_ItemSignTicket = GData.PlayerParams.m_ItemDatas.Values.ToList().Find(r => (r.uXID == 253));
        this.m_TicketNum = (this.m_ItemSignTicket == null) ? 0 : ((int)this.m_ItemSignTicket.uNum);
    }

    /// <summary>
    /// Sends the sign request with the number of days and the gift data id in use, which may be a
    /// previous month's id.
    /// </summary>
    private void ToSign(int times)
    {
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_GetPreviousDailyGift
        {
            iTimes = times,
            uDailyGiftSPID = this.m_DailyGiftData.id
        });
    }

    /// <summary>
    /// Clears both ticket flags so a later ticket purchase does not start another sign by itself.
    /// </summary>
    public void AfterSign()
    {
        this.m_CostTicket_1 = false;
        this.m_CostTicket_Multi = false;
    }
}
