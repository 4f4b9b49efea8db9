/*
 * Drives a hero interaction window: it shows a hero portrait, five stat values and a favorability
 * percentage, and lets the player stroke the hero's head, give a gift, read the rules or review
 * the hero's story. Holding the stroke button starts a per-frame coroutine that maps the pointer
 * into a 720x1280 layout and fills a progress bar while the pointer moves inside the hero's touch
 * area. When the bar fills, a request is posted to the server. The server response is expected to
 * come back through OpenDialogBoxForMoMoHead, which highlights the changed stats, and CloseTalkWnd
 * later rebuilds the plain label text from the stored feelings. m_InteractiveHeroDBData is shared
 * by all of these steps, so SetInteractiveHero must run before any of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using System.Linq;

/// <summary>
/// Single-instance window: the static Create reaches the instance through m_Self from the
/// GeneralWnd base.
/// </summary>
public class InteractiveWnd : GeneralWnd<InteractiveWnd>
{
    public UISprite m_InteractiveHeroFace;//登场人物

    public GameObject m_TouchHeadBtn;   //触摸摸头
    public GameObject m_GiveGiftBtn;    //赠送礼物
    public GameObject m_RuleBtn;        //规则说明
    public GameObject m_StoryReviewBtn;    //剧情回顾

    public UILabel[] m_LabelTitle;//说明文字
    /// <summary>
    /// Indices 0 to 4 show stats A to E, and index 5 shows favorability. Several methods write to
    /// these fixed indices, so the array needs at least six entries.
    /// </summary>
    public UILabel[] m_LabelStatus;//状态文字
    public UILabel m_ProduceTime;//每日发生次数

    /// <summary>
    /// 当前登场角色数据
    /// </summary>
    public DB_HERO_DATA m_InteractiveHeroDBData;

    public GameObject m_Momo;   //左下角摸摸头容器.
    public GameObject m_Hand;   //摸摸头手
    public UISprite m_MomoBar;  //摸摸头进度条
    public GameObject m_MomoBarPoint;   //摸摸头进度容器
    public GameObject m_HandWorkBar;    //摸摸头进度条容器
    /// <summary>
    /// Only used when m_DebugMode is on, to draw the computed touch rectangle.
    /// </summary>
    public UISprite m_TestSprite;   //测试
    public bool m_DebugMode;    //测试模式
    
    [HideInInspector]
    public uint m_TempItemXID = 0; //当前赠送的道具

    /// <summary>
    /// Resting position of the hand, captured in SetInteractiveHero and restored on release or
    /// success so the hand snaps back after following the pointer.
    /// </summary>
    private Vector3 m_HandLoc;

    // Use this for initialization
    void Start()
    {
        //摸摸头
        UIEventListener.Get(m_TouchHeadBtn).onPress += MomoHeadOnPress;

        //赠送礼物
        UIEventListener.Get(m_GiveGiftBtn).onClick += GiveGift;

        //规则说明
        UIEventListener.Get(m_RuleBtn).onClick += OnRuleShow;

        // The title labels start hidden; nothing in this class shows them again.
        UIEventListener.Get(m_StoryReviewBtn).onClick += StoryReview;

        for (int i = 0; i < m_LabelTitle.Length; i++)
        {
            m_LabelTitle[i].gameObject.SetActive(false);
        }
    }

    public static InteractiveWnd Create(Transform parentTrans, Vector3 localPos, DB_HERO_DATA heroDBData)
    {
        // Loads or reuses the window prefab through the base class, which assigns m_Self, so every
        // m_Self access below depends on this call.
        Create("InteractiveWnd", "ResGUI/HeroWnd/", false);
        NGUITools.SetActive(m_Self.gameObject, true);
        // ObjShow also plays the level-up sound each time the window is created.
        m_Self.ObjShow(true);
        // Hero data is applied before reparenting, so the portrait load starts while the window is
        // still at its default parent.
        m_Self.SetInteractiveHero(heroDBData);
        m_Self.transform.parent = parentTrans;
        m_Self.transform.localPosition = localPos;

        return m_Self;
    }

    //设置当前对话角色
    public void SetInteractiveHero(DB_HERO_DATA heroDBData)
    {
        // Passing true always reloads the portrait picture.
        SetInteractiveHero(heroDBData, true);
    }

    //设置当前对话角色
    public void SetInteractiveHero( DB_HERO_DATA heroDBData, bool reloadPic)
    {
        // A null argument keeps the previously shown hero, which lets callers refresh the labels
        // without passing data again.
        if (heroDBData != null)
        {
            m_InteractiveHeroDBData = heroDBData;
        }

        if (m_InteractiveHeroDBData == null)
        {
            return;
        }

        ProtoHero heroData = new ProtoHero(m_InteractiveHeroDBData);
        if (reloadPic)
        {
            // The load completes asynchronously; heroData is handed to SetInteractiveHeroIcon so
            // it can position the sprite once the picture is set.
            m_InteractiveHeroFace.LoadAndSetIconExbyCharaPic(GData.PlayerParams.GetCharaPic(heroData.uXID, heroData.bAwakeSet),
                SetInteractiveHeroIcon,
                heroData);
        }

        _HEROGROUPDATA_ heroGroupData = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(heroData.XmlData.uPicid);
        // A hero group without exactly four touch-area values has no usable rectangle, so the
        // stroking UI is hidden for that hero.
        if (heroGroupData.sTouchArea.Count() != 4)
        {
            m_Momo.SetActive(false);
            m_HandWorkBar.SetActive(false);
        }
        // Captured on every call, so it records wherever the hand is at that moment.
        m_HandLoc = m_Hand.transform.localPosition;
        m_HandWorkBar.SetActive(false);

        // A fresh record is used when the player has no feelings entry for this hero group, so all
        // labels show its default values.
        DB_HERO_FEELING heroFeelData = new DB_HERO_FEELING();

        // Feelings are keyed by the group picture id (uPicid), not by the hero's own uXID.
        if (GData.PlayerParams.m_HeroFeelings.ContainsKey(heroData.XmlData.uPicid))
        {
            heroFeelData = GData.PlayerParams.m_HeroFeelings[heroData.XmlData.uPicid];
        }
        // Favorability is stored in tenths of a percent. For example, 455 becomes 45.5 and is
        // shown as "45.5%".
        double favRate = heroFeelData.iFavorability / 10.0;

        // A value of exactly 999 gets an NGUI color tag prefix; any other value is shown as plain
        // text.
        m_LabelStatus[0].text = heroFeelData.iNumericalA == 999 ? "[ff8080]" + heroFeelData.iNumericalA : heroFeelData.iNumericalA.ToString();
        m_LabelStatus[1].text = heroFeelData.iNumericalB == 999 ? "[ff8080]" + heroFeelData.iNumericalB : heroFeelData.iNumericalB.ToString();
        m_LabelStatus[2].text = heroFeelData.iNumericalC == 999 ? "[ff8080]" + heroFeelData.iNumericalC : heroFeelData.iNumericalC.ToString();
        m_LabelStatus[3].text = heroFeelData.iNumericalD == 999 ? "[ff8080]" + heroFeelData.iNumericalD : heroFeelData.iNumericalD.ToString();
        m_LabelStatus[4].text = heroFeelData.iNumericalE == 999 ? "[ff8080]" + heroFeelData.iNumericalE : heroFeelData.iNumericalE.ToString();
        // Only exactly 100.0, which comes from a stored 1000, gets the color tag.
        m_LabelStatus[5].text = favRate == 100.0 ? "[ff8080]" + favRate.ToString("#0.0") + "%" : favRate.ToString("#0.0") + "%";

        // Appends the player's remaining interaction count to a localized prefix.
        m_ProduceTime.text = _STRINGDATA_.GetString(8208) + GData.PlayerParams.GetInteractive();
    }

    void SetInteractiveHeroIcon(object obj)
    {
        ProtoHero heroData = obj as ProtoHero;
        if (heroData != null)
        {
            // Top-left pivot makes the group centre values act as offsets from the sprite's
            // corner.
            m_InteractiveHeroFace.pivot = UIWidget.Pivot.TopLeft;

            // The awake centre is used only when the chosen picture path equals the awake folder
            // path built from pAwakePicID; otherwise the normal centre is used. MomoHeadAni makes
            // the same choice for the touch area.
            Vector2 charaCenter = GData.PlayerParams.GetCharaPic(heroData.uXID, heroData.bAwakeSet) ==
                string.Format("{0}/", "ResDATA/MERC/" + heroData.GroupData.pAwakePicID)
                ?new Vector2(heroData.GroupData.nACenterX, heroData.GroupData.nACenterY)
                :new Vector2(heroData.GroupData.nCenterX, heroData.GroupData.nCenterY);

            // The -525 vertical base plus the group centre places the portrait. For example, a
            // centre of (-300, 900) puts the sprite at (-300, 375).
            m_InteractiveHeroFace.transform.localPosition = new Vector3(0.0f, -525.0f, 0.0f) 
                + new Vector3(charaCenter.x, charaCenter.y, 0);
        }
    }

    //打开询问是否消费
    public void SetBuyInteractive()
    {
        // Item 1015 must exist in the item table; without it no purchase prompt is shown.
        _ITEMDATA_ itemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(1015);
        if (itemData == null)
        {
            return;
        }

        // The item name fills the placeholder in the localized question, and answering yes calls
        // ConfirmToBuyInteractive.
        AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),
            string.Format(_STRINGDATA_.GetString(3813), itemData.pName),
            ConfirmToBuyInteractive);
    }

    //购买登场人物次数确认
    void ConfirmToBuyInteractive()
    {
        // The player must hold at least one of item 1015; otherwise an alert is shown and no
        // request is sent.
        if (GData.PlayerParams.GetItemNum(1015) <= 0)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3),
            _STRINGDATA_.GetString(3828), null);
            return;
        }
        // The updated count is expected to arrive through the server.
        NetworkTask.PostPacket(new C2M_BuyInteractiveTimes());
    }

    /// <summary>
    /// 赠送礼物
    /// </summary>
    void GiveGift(GameObject go)
    {
        MainScreen.self.OpenGivePresentWnd(m_InteractiveHeroDBData);
    }

    private void StoryReview(GameObject obj)
    {
        // Looks up the hero and then its group; a stored hero id missing from either table would
        // cause a null dereference here.
        _HERODATA_ heroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_InteractiveHeroDBData.uXID);
        _HEROGROUPDATA_ groupData = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(heroData.uPicid);
        // A group without a quest id has no story to review, so an alert is shown instead.
        if (groupData.uHeroQuestID == 0)
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(3839), null);
            return;
        }
        MainScreen.self.OpenFavorabilityStoryReviewWnd(m_InteractiveHeroDBData);
    }

    //摸摸头对话 
    public void OpenDialogBoxForMoMoHead(M2C_PrincessMaker resData)
    {
        // A particle effect is attached next to the portrait, slightly forward on z, and destroyed
        // after three seconds.
        GameObject prefab = GData.dataLoadManager.LoadParticleObject("5504a");
        prefab.SetActive(true);
        prefab.transform.parent = m_InteractiveHeroFace.gameObject.transform.parent.transform;
        prefab.transform.localPosition = new Vector3(0, 0, 8f);

        Object.Destroy(prefab, 3f);
        if (resData != null)
        {
            // Each stat the server reports as changed, whether up or down, gets a color tag
            // prepended to its current text. The tag stays until CloseTalkWnd rebuilds the labels.
            if (resData.iNumericalA != 0)
            {
                m_LabelStatus[0].text = "[00ff00]" + m_LabelStatus[0].text;
            }

            if (resData.iNumericalB != 0)
            {
                m_LabelStatus[1].text = "[00ff00]" + m_LabelStatus[1].text;
            }

            if (resData.iNumericalC != 0)
            {
                m_LabelStatus[2].text = "[00ff00]" + m_LabelStatus[2].text;
            }

            if (resData.iNumericalD != 0)
            {
                m_LabelStatus[3].text = "[00ff00]" + m_LabelStatus[3].text;
            }

            if (resData.iNumericalE != 0)
            {
                m_LabelStatus[4].text = "[00ff00]" + m_LabelStatus[4].text;
            }

            // Favorability is always highlighted, whatever the response contains.
            m_LabelStatus[5].text = "[00ff00]" + m_LabelStatus[5].text;
        }

        //开启对话框
        MainScreen.self.OpenTalkWndByMoMoHead(m_InteractiveHeroDBData.uXID);
    }

    //赠送礼物对话
    public void OpenDialogBoxForGift()
    {
        GameObject prefab = GData.dataLoadManager.LoadParticleObject("5504a");
        prefab.SetActive(true);
        prefab.transform.parent = m_InteractiveHeroFace.gameObject.transform.parent.transform;
        prefab.transform.localPosition = new Vector3(0, 0, 8f);

        Object.Destroy(prefab, 3f);

        //显示状态数值增长表现
        _ITEMDATA_ itemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(m_TempItemXID);
        if (itemData != null)
        {
            // The item's type picks the single stat label to highlight. Types not listed highlight
            // only favorability.
            switch ((TypeID)itemData.cType)
            {
                case TypeID.TYPE_PERSONALITY:
                    m_LabelStatus[0].text = "[00ff00]" + m_LabelStatus[0].text;
                break;

                case TypeID.TYPE_BROADMIND:
                    m_LabelStatus[1].text = "[00ff00]" + m_LabelStatus[1].text;
                break;

                case TypeID.TYPE_CHIVALROUS:
                    m_LabelStatus[2].text = "[00ff00]" + m_LabelStatus[2].text;
                break;

                case TypeID.TYPE_MAGICPOWER:
                    m_LabelStatus[3].text = "[00ff00]" + m_LabelStatus[3].text;
                break;

                case TypeID.TYPE_CURE:
                    m_LabelStatus[4].text = "[00ff00]" + m_LabelStatus[4].text;
                break;

                default:
                break;
            }

            // Runs only when m_TempItemXID resolves to an item.
            m_LabelStatus[5].text = "[00ff00]" + m_LabelStatus[5].text;
        }
        
        //开启对话框
        MainScreen.self.OpenTalkWndByGift(m_InteractiveHeroDBData.uXID, m_TempItemXID);
    }

    //关闭对话框
    public void CloseTalkWnd()
    {
        // Rebuilds all six labels from the stored feelings using the same rules as
        // SetInteractiveHero, which removes the tags added by the dialog methods.
        _HERODATA_ heroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_InteractiveHeroDBData.uXID);

        DB_HERO_FEELING heroFeelData = new DB_HERO_FEELING();

        if (GData.PlayerParams.m_HeroFeelings.ContainsKey(heroData.uPicid))
        {
            heroFeelData = GData.PlayerParams.m_HeroFeelings[heroData.uPicid];
        }
        double favRate = heroFeelData.iFavorability / 10.0;


        m_LabelStatus[0].text = heroFeelData.iNumericalA == 999 ? "[ff8080]" + heroFeelData.iNumericalA : heroFeelData.iNumericalA.ToString();
        m_LabelStatus[1].text = heroFeelData.iNumericalB == 999 ? "[ff8080]" + heroFeelData.iNumericalB : heroFeelData.iNumericalB.ToString();
        m_LabelStatus[2].text = heroFeelData.iNumericalC == 999 ? "[ff8080]" + heroFeelData.iNumericalC : heroFeelData.iNumericalC.ToString();
        m_LabelStatus[3].text = heroFeelData.iNumericalD == 999 ? "[ff8080]" + heroFeelData.iNumericalD : heroFeelData.iNumericalD.ToString();
        m_LabelStatus[4].text = heroFeelData.iNumericalE == 999 ? "[ff8080]" + heroFeelData.iNumericalE : heroFeelData.iNumericalE.ToString();
        m_LabelStatus[5].text = favRate == 100.0 ? "[ff8080]" + favRate.ToString("#0.0") + "%" : favRate.ToString("#0.0") + "%";
    }

    /// <summary>
    /// 打开窗口
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            // The activeSelf checks avoid redundant SetActive calls. The sound plays on every show
            // request, even if the window is already visible.
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            GData.soundManager.PlayLvUpTake();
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
    /// NGUI press callback: state is true on touch-down and false on release.
    /// </summary>
    private void MomoHeadOnPress(GameObject go, bool state)
    {
        if (state)
        {
            // With zero or fewer remaining interactions, pressing opens the purchase prompt
            // instead of starting the stroke.
            if (GData.PlayerParams.GetInteractive() <= 0)
            {
                SetBuyInteractive();
                return;
            }
            if (m_Hand != null)
            {
                m_Hand.gameObject.SetActive(true);
            }
            // The coroutine is started by name so that StopCoroutine with the same string can end
            // it here and in MomoHeadSuccess.
            StartCoroutine("MomoHeadAni");
        }
        else
        {
            // On release, the hand snaps back and the progress bar is hidden. Accumulated progress
            // lives in the coroutine's locals, so the next press starts from zero.
            if (m_Hand != null)
            {
                m_Hand.transform.localPosition = m_HandLoc;
            }
            StopCoroutine("MomoHeadAni");
            m_HandWorkBar.gameObject.SetActive(false);
        }
    }

    IEnumerator MomoHeadAni()
    {
        // These ratios scale screen pixels into a 720x1280 layout. Subtracting 360 and 640 below
        // centres it at the origin; for example, on a 1080-wide screen, pointer x 540 maps to
        // 540*0.667-360 = 0.
        float Xrate = 720 / (float)Screen.width;
        float Yrate = 1280 / (float)Screen.height;
        float fNewPosX = 0;
        float fNewPosY = 0;
        float fOldPosX = 0;
        float fOldPosY = 0;
        // DateTime ticks are 100 ns each, so 10,000,000 ticks is one second of qualifying movement
        // needed to fill the bar.
        long Range = 10000000;
        long lLastTime = 0;
        long lAllRange = 0;
        bool bFirst = true;
        ProtoHero PHero = new ProtoHero(m_InteractiveHeroDBData);
        // Vector4 packs the area as centre x, centre y, width and height. Both touch-area arrays
        // need four values, or the indexing throws.
        Vector4 Area = GData.PlayerParams.GetCharaPic(PHero.uXID, PHero.bAwakeSet) == string.Format("{0}/", "ResDATA/MERC/" + PHero.GroupData.pAwakePicID) ?
            new Vector4(PHero.GroupData.sATouchArea[0], PHero.GroupData.sATouchArea[1], PHero.GroupData.sATouchArea[2], PHero.GroupData.sATouchArea[3]) :
            new Vector4(PHero.GroupData.sTouchArea[0], PHero.GroupData.sTouchArea[1], PHero.GroupData.sTouchArea[2], PHero.GroupData.sTouchArea[3]);
        float nPicX = Area.x;
        float nPicY = Area.y;
        float picW = Area.z;
        float picH = Area.w;
        if (m_DebugMode == true)
        {
            m_TestSprite.transform.localPosition = new Vector3(nPicX, nPicY, -100);
            m_TestSprite.transform.localScale = new Vector3(picW, picH, -1);        
        }
        
        // The area is centred on (x, y). For example, a centre of (0, 100) with size 200x100
        // accepts x between -100 and 100 and y between 50 and 150, with the edges excluded.
        float rightLine = nPicX + (picW / 2);
        float leftLine = nPicX - (picW / 2);
        float upLine = nPicY + (picH / 2);
        float downLine = nPicY - (picH / 2);

        // Places the progress bar just left of and below the touch area.
        m_HandWorkBar.transform.localPosition = new Vector3(leftLine - 12, nPicY - 88, m_HandWorkBar.transform.localPosition.z);

        Vector3 pressPos = new Vector3(0, 0, 0);
        while (true)
        {
           pressPos = Input.mousePosition;
           fNewPosX = pressPos.x * Xrate - 360;
           fNewPosY = pressPos.y * Yrate - 640;

           m_Hand.transform.localPosition = new Vector3(fNewPosX, fNewPosY, m_Hand.transform.localPosition.z);

           // Movement counts only when the pointer changed by more than one layout unit on either
           // axis since the previous frame, so holding still does not fill the bar.
           bool bMove = ((fNewPosX - fOldPosX) > 1.0f || (fNewPosX - fOldPosX) < -1.0f || (fNewPosY - fOldPosY) > 1.0f || (fNewPosY - fOldPosY) < -1.0f);
		   if (fNewPosX < rightLine && fNewPosX > leftLine && fNewPosY < upLine && fNewPosY > downLine && bMove == true )
		   {
               // Plays the stroke sound only when no other sound is currently listed as playing.
               if (GData.soundManager.PlayerList.Count == 0)
               {
                   GData.soundManager.PlaySound("battle_buff08", "ResDATA/SOUND");
               }
               if (bFirst == true)
               {
                   // On entering the area, the timer is reset so no time spent outside it is
                   // counted, and the bar is shown.
                   lLastTime = System.DateTime.Now.Ticks;
                   m_HandWorkBar.SetActive(true);
                   bFirst = false;
               }
               // lLastTime is reset at the end of every frame, so this is the length of one frame.
               // At 60 fps, that adds about 166,000 ticks, or roughly 1.7% of the bar, per frame.
               long lNewRange = System.DateTime.Now.Ticks - lLastTime;
               lAllRange += lNewRange;
               if (Range > lAllRange)
               {
                   float rate = (float)lAllRange / (float)Range;
                   m_MomoBar.fillAmount = rate;
                   // The marker rises with the fill over a 170-unit track.
                   m_MomoBarPoint.transform.localPosition = new Vector3(m_MomoBarPoint.transform.localPosition.x, rate * 170, m_MomoBarPoint.transform.localPosition.z);
               }
               else
               {
                   // Called once the accumulated time reaches one second.
                   MomoHeadSuccess();
               }
		   }
		   else
		   {
               long lNewRange = System.DateTime.Now.Ticks - lLastTime;
               // Outside the area, or when the pointer is not moving, progress drains at 5% of
               // elapsed time. A full second away removes 500,000 ticks, which is 5% of the bar.
               if (lNewRange * 0.05 > lAllRange)
               {
                   lNewRange = lAllRange;
               }
               lAllRange -= (long)(lNewRange * 0.05);
               float rate = (float)lAllRange / (float)Range;
               m_MomoBar.fillAmount = rate;
               m_MomoBarPoint.transform.localPosition = new Vector3(m_MomoBarPoint.transform.localPosition.x, rate * 170, m_MomoBarPoint.transform.localPosition.z);
               // Re-entering the area shows the bar again and restarts the timer.
               bFirst = true;
		   }

            fOldPosX = fNewPosX;
            fOldPosY = fNewPosY;
            lLastTime = System.DateTime.Now.Ticks;
           
            // Yields once per frame; the loop only ends through StopCoroutine.
            yield return null;
        }
    }

    void MomoHeadSuccess()
    {
        GData.soundManager.PlaySound("battle_buff06", "ResDATA/SOUND");
        if (m_Hand != null)
        {
            m_Hand.transform.localPosition = m_HandLoc;
        }
        // Stops the sampling loop so success fires once per completed stroke.
        StopCoroutine("MomoHeadAni");
        m_HandWorkBar.gameObject.SetActive(false);
        //点击摸摸头
        if (m_InteractiveHeroDBData == null)
        {
            return;
        }

        _HERODATA_ hero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_InteractiveHeroDBData.uXID);
        if (hero == null)
        {
            return;
        }

        // The request is identified by the group picture id, which matches the key used for
        // m_HeroFeelings, plus an action code of 7.
        NetworkTask.PostPacket(new C2M_PrincessMaker()
        {
            uXID = hero.uPicid,
            bAction = 7
        });
    }

    private void OnRuleShow(GameObject Obj)
    {
        // Opens the shared rule popup with localized text and z -1300, placed under this window.
        GuildMoneyTreeRuleObj.Create(transform, new Vector3(0, 0, -1300), _STRINGDATA_.GetString(8203), string.Empty, _STRINGDATA_.GetString(3849));
    }
}
