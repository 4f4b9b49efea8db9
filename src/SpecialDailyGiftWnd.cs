/*
 * Shows a special or new-player daily gift schedule. A character slides in with a talk line, a
 * banner is downloaded, and a column of day cells is shown. SetDailyGiftWnd is the entry point: it
 * positions the character, builds or refreshes the cells, starts the banner download and starts
 * SetGiftAnim. SetGiftAnim slides every cell in and then hands over to GetGiftAnim. GetGiftAnim
 * scrolls to the newest claimed day, stamps it and greys it out, then nudges the next day's cell.
 * m_GetGiftCount, set in UpdateDailyGiftItems, decides which cells count as claimed in all three
 * steps.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpecialDailyGiftWnd : MonoBehaviour
{
    /// <summary>
    /// Keyed by zero-based day index into m_SepcialGiftData.nItem.
    /// </summary>
    public SortedList<int, SpecialDailyGiftObj> m_ItemObjList = new SortedList<int, SpecialDailyGiftObj>();
    public UITexture m_AnnTexture;
    public Texture2D m_BannerJP;
    public UILabel m_CharaTalkLabel;
    public UISprite m_CharaPic;
    public UIDraggablePanel m_DraggablePanel;
    public DB_DAILYGIFT_SCHEDULE m_SpDailyData;
    public _SPECIALITEMDATA_ m_SepcialGiftData;
    public TweenAlpha m_CharaTalkLTween;
    public TweenAlpha m_CharaTalkSTween;
    public TweenPosition m_CharaTween;
    public GameObject m_AnimBlock;
    public GameObject m_ItemList;
    public UIGrid m_ItemGrid;
    private string m_PicURL;
    /// <summary>
    /// The number of days claimed on this schedule. Index m_GetGiftCount - 1 is the day that gets
    /// animated.
    /// </summary>
    private int m_GetGiftCount;

    /// <summary>
    /// Returns early, with no cells, banner or animation, when the talk data or the hero data is
    /// missing. The tweens are reset first so the slide-in can restart.
    /// </summary>
    public void SetDailyGiftWnd(DB_DAILYGIFT_SCHEDULE scheduleData)
    {
        this.m_SpDailyData = scheduleData;
        this.m_CharaTween.Reset();
        this.m_CharaTalkLTween.Reset();
        this.m_CharaTalkSTween.Reset();
        _MAINTALKDATA_ data = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(this.m_SpDailyData.uHeroPicID);
        if (data == null)
        {
            return;
        }
        this.m_CharaTalkLabel.text = data.pTalk;
        _HEROGROUPDATA_ hero = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(data.uHeroID);
        if (hero == null)
        {
            return;
        }
        string talkCharaPic = GData.PlayerParams.GetTalkCharaPic(data.uHeroID, data.bAwake);
        this.m_CharaPic.LoadAndSetIconExbyCharaPic(talkCharaPic, null, null, true, false);
        this.m_CharaPic.pivot = UIWidget.Pivot.TopLeft;
        // The awake-picture centre is used only when the talk picture path equals the awake
        // picture path for this hero.
        Vector2 picCenter = (GData.PlayerParams.GetTalkCharaPic(data.uHeroID, data.bAwake) ==
            (string.Format("{0}/", "ResDATA/MERC/" + hero.pAwakePicID)))
            ? new Vector2(hero.nACenterX, hero.nACenterY)
            : new Vector2(hero.nCenterX, hero.nCenterY);
        // Example: a centre of (100, 50) gives a resting position of (-102, -569). The character
        // is then placed at x -1400 and tweened back to that x.
        this.m_CharaPic.transform.localPosition = new Vector3(-202f, -619f, 0f) + new Vector3(picCenter.x, picCenter.y, 0f);
        float targetX = this.m_CharaPic.transform.localPosition.x;
        this.m_CharaPic.transform.localPosition = new Vector3(-1400f, this.m_CharaPic.transform.localPosition.y, this.m_CharaPic.transform.localPosition.z);
        this.m_CharaTween.from = new Vector3(-1400f, this.m_CharaPic.transform.localPosition.y, this.m_CharaPic.transform.localPosition.z);
        this.m_CharaTween.to = new Vector3(targetX, this.m_CharaPic.transform.localPosition.y, this.m_CharaPic.transform.localPosition.z);
        this.UpdateDailyGiftItems();
        this.SetPic(this.m_SpDailyData.uBannerID.ToString());
        this.m_CharaTween.Play(true);
        base.StartCoroutine(this.SetGiftAnim());
    }

    /// <summary>
    /// The coroutine is started by name, so it can also be stopped by that name.
    /// </summary>
    public void SetPic(string annPicID)
    {
        this.m_PicURL = GData.wwwResLoader.URL + "AnnouncePic/" + annPicID + ".jpg";
        base.StartCoroutine("GetPic");
    }

    /// <summary>
    /// The texture is assigned only when the download reports no error. The request is disposed in
    /// both cases.
    /// </summary>
    private IEnumerator GetPic()
    {
        WWW www = new WWW(this.m_PicURL);
        yield return www;
        if (www.error == null)
        {
            this.m_AnnTexture.mainTexture = www.texture;
        }
        www.Dispose();
    }

    /// <summary>
    /// iType 0 takes the new-player claim count; any other value takes the special count. The loop
    /// stops at the first zero reward, so entries after a gap are never shown. The stamp is shown
    /// for claimed days except the newest one, which GetGiftAnim stamps. With a count of 3, days 0
    /// and 1 are stamped now.
    /// </summary>
    public void UpdateDailyGiftItems()
    {
        this.m_SepcialGiftData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData(this.m_SpDailyData.uSpecialItemID);
        this.m_GetGiftCount = (this.m_SpDailyData.iType == 0)
            ? GData.PlayerParams.m_DailyGiftData.iNewHandDailyGiftCount
            : GData.PlayerParams.m_DailyGiftData.iSpecialDailyGiftCount;
        for (int i = 0; i < this.m_SepcialGiftData.nItem.Length; i++)
        {
            if (this.m_SepcialGiftData.nItem[i] == 0)
            {
                break;
            }
            if (!this.m_ItemObjList.ContainsKey(i))
            {
                this.m_ItemObjList.Add(i, this.CreateDailyGiftObj(i));
            }
            else
            {
                this.m_ItemObjList[i].GetComponent<SpecialDailyGiftObj>().m_ItemXID = (uint)this.m_SepcialGiftData.nItem[i];
                _ITEMDATA_ data = _GAMEDATA_<uint, _ITEMDATA_>.GetData((uint)this.m_SepcialGiftData.nItem[i]);
                if (data != null)
                {
                    this.m_ItemObjList[i].GetComponent<SpecialDailyGiftObj>().m_ItemPic.LoadAndSetIconExbyItemIcon(data.pIcon, data.pPath, null, null);
                    this.m_ItemObjList[i].m_LastDay.SetActive((i < this.m_GetGiftCount) && (i != (this.m_GetGiftCount - 1)));
                }
            }
        }
        this.m_ItemGrid.Reposition();
    }

    /// <summary>
    /// Adds UIDragPanelContents so dragging a cell scrolls the panel. Days claimed before are
    /// greyed and get a slide target of x -50 rather than -30. The label shows the one-based day,
    /// for example index 0 shows "1 Day". Colours, label and tween target are set only when the
    /// item data exists.
    /// </summary>
    public SpecialDailyGiftObj CreateDailyGiftObj(int index)
    {
        SpecialDailyGiftObj giftObj = GData.dataLoadManager.LoadObject("SpecialDailyGiftObj", "ResGUI/DailyGiftWnd/").GetComponent<SpecialDailyGiftObj>();
        giftObj.transform.parent = this.m_ItemList.transform;
        giftObj.transform.localPosition = Vector3.zero;
        giftObj.gameObject.AddComponent<UIDragPanelContents>();
        giftObj.name = index.ToString("#000");
        UIEventListener.Get(giftObj.gameObject).onClick += new UIEventListener.VoidDelegate(this.ClickItem);
        NGUITools.SetActive(giftObj.gameObject, true);
        giftObj.m_ItemXID = (uint)this.m_SepcialGiftData.nItem[index];
        _ITEMDATA_ data = _GAMEDATA_<uint, _ITEMDATA_>.GetData((uint)this.m_SepcialGiftData.nItem[index]);
        if (data != null)
        {
            bool receivedBefore = (index < this.m_GetGiftCount) && (index != (this.m_GetGiftCount - 1));
            giftObj.m_ItemPic.LoadAndSetIconExbyItemIcon(data.pIcon, data.pPath, null, null);
            giftObj.m_LastDay.SetActive(receivedBefore);
            giftObj.m_ItemPic.color = receivedBefore ? Color.gray : Color.white;
            giftObj.m_ItemFrame.color = receivedBefore ? Color.gray : Color.white;
            giftObj.m_GiftObjBG.color = receivedBefore ? Color.gray : Color.white;
            giftObj.m_GetGiftDays.text = string.Format("{0} Day", index + 1);
            float tweenToX = receivedBefore ? -50f : -30f;
            giftObj.m_Tween.to = new Vector3(tweenToX, giftObj.m_Tween.transform.localPosition.y, giftObj.m_Tween.transform.localPosition.z);
        }
        return giftObj;
    }

    private void ClickItem(GameObject obj)
    {
        MainScreen.self.OpenItemTip(obj.GetComponent<SpecialDailyGiftObj>().m_ItemXID);
    }

    /// <summary>
    /// Plays both talk-bubble alpha tweens.
    /// </summary>
    public void ChampionWordTweenCallBack()
    {
        this.m_CharaTalkLTween.Play(true);
        this.m_CharaTalkSTween.Play(true);
    }

    /// <summary>
    /// m_AnimBlock stays active until GetGiftAnim ends. Each cell's tween lasts 3 seconds divided
    /// by the cell count; with 10 cells that is 0.3 s. Cells start 0.05 s apart, and GetGiftAnim
    /// begins without waiting for the last tween.
    /// </summary>
    private IEnumerator SetGiftAnim()
    {
        this.m_AnimBlock.SetActive(true);
        float defaultSpend = 3f;
        float avgSpeed = defaultSpend / this.m_ItemObjList.Count;
        foreach (SpecialDailyGiftObj obj in this.m_ItemObjList.Values)
        {
            obj.m_Tween.duration = avgSpeed;
            obj.m_Tween.Play(true);
            yield return new WaitForSeconds(0.05f);
        }
        base.StartCoroutine(this.GetGiftAnim());
    }

    /// <summary>
    /// For claimed indices above 2, the panel scrolls in 5 steps 0.02 s apart so the previous cell
    /// sits near the top with a 50-unit margin. Each step moves the panel transform by moveY and
    /// the clip range by -moveY, so the visible area stays fixed while the content scrolls.
    /// </summary>
    private IEnumerator GetGiftAnim()
    {
        int index = this.m_GetGiftCount - 1;
        float frameCount = 5f;
        float moveY = 0f;
        if (index > 2)
        {
            moveY = ((this.m_DraggablePanel.panel.clipRange.y - this.m_ItemObjList[index - 1].gameObject.transform.localPosition.y) - 50f) / frameCount;
            for (int frame = 0; frame < frameCount; frame++)
            {
                this.m_DraggablePanel.gameObject.transform.localPosition += new Vector3(0f, moveY, 0f);
                this.m_DraggablePanel.panel.clipRange -= new Vector4(0f, moveY, 0f, 0f);
                yield return new WaitForSeconds(0.02f);
            }
        }
        // Starting from the cell's current target makes the tween push it 20 units further left
        // instead of replaying the slide-in.
        this.m_ItemObjList[index].m_Tween.from = new Vector3(this.m_ItemObjList[index].m_Tween.to.x,
            this.m_ItemObjList[index].m_Tween.transform.localPosition.y,
            this.m_ItemObjList[index].m_Tween.transform.localPosition.z);
        SpecialDailyGiftObj targetObj = this.m_ItemObjList[index];
        targetObj.m_Tween.to += new Vector3(-20f, 0f, 0f);
        this.m_ItemObjList[index].m_Tween.Play(true);
        yield return new WaitForSeconds(this.m_ItemObjList[index].m_Tween.duration);
        // The stamp appears at scale 2 and settles to 1.2. Icon, frame and background fade to grey
        // to match cells claimed earlier.
        this.m_ItemObjList[index].m_LastDay.SetActive(true);
        this.m_ItemObjList[index].m_LastDay.transform.localScale = new Vector3(2f, 2f, 1f);
        TweenScale.Begin(this.m_ItemObjList[index].m_LastDay, 0.1f, new Vector3(1.2f, 1.2f, 1.2f));
        TweenColor.Begin(this.m_ItemObjList[index].m_ItemPic.gameObject, 0.1f, Color.gray);
        TweenColor.Begin(this.m_ItemObjList[index].m_ItemFrame.gameObject, 0.1f, Color.gray);
        TweenColor.Begin(this.m_ItemObjList[index].m_GiftObjBG.gameObject, 0.1f, Color.gray);
        yield return new WaitForSeconds(0.1f);
        GameObject particle5108 = GData.dataLoadManager.LoadParticleObject("5108");
        particle5108.SetActive(true);
        particle5108.transform.parent = this.m_ItemObjList[index].m_LastDay.transform;
        particle5108.transform.localPosition = new Vector3(0f, 0f, -5f);
        GameObject particle5107 = GData.dataLoadManager.LoadParticleObject("5107");
        particle5107.SetActive(true);
        particle5107.transform.parent = this.m_ItemObjList[index].m_LastDay.transform;
        particle5107.transform.localPosition = new Vector3(0f, 0f, -10f);
        yield return new WaitForSeconds(0.5f);
        // While unclaimed days remain, the panel scrolls so the newest claimed cell is at the clip
        // centre. The cell at index m_GetGiftCount, the next day, is then pushed 20 units left the
        // same way.
        if (this.m_GetGiftCount != this.m_ItemObjList.Count)
        {
            if (index >= 1)
            {
                moveY = (this.m_DraggablePanel.panel.clipRange.y - this.m_ItemObjList[index].gameObject.transform.localPosition.y) / frameCount;
                for (int frame = 0; frame < frameCount; frame++)
                {
                    this.m_DraggablePanel.gameObject.transform.localPosition += new Vector3(0f, moveY, 0f);
                    this.m_DraggablePanel.panel.clipRange -= new Vector4(0f, moveY, 0f, 0f);
                    yield return new WaitForSeconds(0.02f);
                }
            }
            this.m_ItemObjList[this.m_GetGiftCount].m_Tween.from = new Vector3(this.m_ItemObjList[this.m_GetGiftCount].m_Tween.to.x,
                this.m_ItemObjList[this.m_GetGiftCount].m_Tween.transform.localPosition.y,
                this.m_ItemObjList[this.m_GetGiftCount].m_Tween.transform.localPosition.z);
            SpecialDailyGiftObj nextObj = this.m_ItemObjList[this.m_GetGiftCount];
            nextObj.m_Tween.to += new Vector3(-20f, 0f, 0f);
            this.m_ItemObjList[this.m_GetGiftCount].m_Tween.Play(true);
        }
        // Input is blocked only from SetGiftAnim until here.
        this.m_AnimBlock.SetActive(false);
    }
}
