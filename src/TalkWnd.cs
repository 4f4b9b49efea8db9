/*
 * Runs a dialogue window in two modes. The first shows one hero line, a report, head-touch or gift
 * reaction, and closes on the next tap. The second steps through a story of _MAINTALKDATA_
 * records. For a story record, MainTalkPlay animates out any speaker the previous record forced
 * out and swaps the background. WaitForCutOut then places and brings in the new speaker,
 * WaitForCutIn fills in the name and text, and ShowEffect plays any shake or flash before clearing
 * m_bShowing. Taps go through Next and CheckNextOrOption, which follow the first uNext link once
 * m_bShowing is clear. Each of those three stages stops at once if m_TalkData no longer holds the
 * record it was started for.
 */
using UnityEngine;
using System.Collections;
using TELRELIN.GameData;
using System.Collections.Generic;
using Oblefen.Tasks;
using System.Linq;

public class TalkWnd : MonoBehaviour {
    /// <summary>
    /// Seconds taken by every portrait slide or fade in and out. MainTalkPlay and WaitForCutOut
    /// wait exactly this long before starting the next stage, so the next stage begins when the
    /// tween ends.
    /// </summary>
    public const float CUT_TIME = 0.5f;
	/// <summary>
	/// Depths for the two portrait groups. WaitForCutOut gives the speaking side's group FRONT_Z
	/// (-15) and the other side REAR_Z (-10), so the speaker's group sits at the more negative z.
	/// SetHeroPic also places each portrait sprite at REAR_Z inside its group.
	/// </summary>
	public const float FRONT_Z = -15f;
	public const float REAR_Z = -10f;

	public UILabel m_Name1;
	public UILabel m_DialogText;

	/// <summary>
	/// m_BgPack, m_Black and m_BG are turned on only for story talks. The single-line modes hide
	/// them together with both portraits.
	/// </summary>
	public UISprite m_Bg;
	public UISprite m_Black;
	public GameObject m_BgPack;

    /// <summary>
    /// Rest positions for portraits. A speaker sits at LEFT_HERO or RIGHT_HERO (x -200 or 200)
    /// while the opposite slot's GID is set, and at DEFAULT_HERO (centre) while it is empty. These
    /// are public static fields, so a change to them affects every TalkWnd.
    /// </summary>
    public static Vector2 LEFT_HERO = new Vector2(-200f, 0f);
    public static Vector2 RIGHT_HERO = new Vector2(200f, 0f);
    public static Vector2 DEFAULT_HERO = new Vector2(0f, 0f);

    public GameObject m_TouchBC;
    public GameObject m_SkipBtn;


    private int m_defaultspeed = 30;
    private float m_defaultPosx;
    /// <summary>
    /// Vertical base for portrait sprites. SetHeroPic sets each sprite's y to this value minus
    /// (1024 - the hero's centre y).
    /// </summary>
    private float m_defaultPosy = 120f;
    private float m_InPosx = 200f;

    /// <summary>
    /// m_uStartID_N is the ID a run was started with, and m_uNowID_N is the ID now on screen. In
    /// the single-line modes both hold a hero ID. In story mode m_uNowID_N moves along uNext links.
    /// Close sets both to 0, and Next treats 0 as nothing to advance.
    /// </summary>
    private uint m_uStartID_N = 0;
    private uint m_uNowID_N = 0;

    /// <summary>
    /// m_Left and m_Right are only moved in z for draw order. The m_LeftHero and m_RightHero
    /// children are what slide, fade and get deactivated.
    /// </summary>
    public GameObject m_Left;
    public GameObject m_LeftHero;
    /// <summary>
    /// Hero ID, as a string, of the portrait now on the left; empty means the left slot is vacant.
    /// Whether this and m_RightHeroGID are empty decides if the other speaker is centred or sits at
    /// its side. A match with the next record's hero skips reloading the sprite.
    /// </summary>
    protected string m_LeftHeroGID = string.Empty;
    /// <summary>
    /// Group data of the left hero. WaitForCutOut loads it together with the portrait and hands it
    /// to SetHeroPic for the centre point. MainTalkPlay(uint, ...) clears it and its right-hand
    /// twin.
    /// </summary>
    private _HEROGROUPDATA_ m_HeroGData1 = null;
    Vector3 m_Target1 = Vector3.zero;
    public UISprite m_HeroPic1;
    public TweenPosition m_LeftHeroTweenP;
    public TweenAlpha m_LeftHeroPicTweenA;

    public GameObject m_Right;
    public GameObject m_RightHero;
    protected string m_RightHeroGID = string.Empty;
    Vector3 m_Target2 = Vector3.zero; 
    private _HEROGROUPDATA_ m_HeroGData2 = null;
    public UISprite m_HeroPic2;
    public TweenPosition m_RightHeroTweenP;
    public TweenAlpha m_RightHeroPicTweenA;

    /// <summary>
    /// Full-screen overlay that ShowEffect tints white or black and fades. MainTalkPlay(uint, ...)
    /// starts it at alpha 0 with its tween off. m_WndTweenPos moves the whole window for
    /// SHAKE_ONCE.
    /// </summary>
    public UISprite m_Effect;
    public TweenAlpha m_EffectTweenA;
    public TweenPosition m_WndTweenPos;
    public UISprite m_BG;

    /// <summary>
    /// Tint SetHeroUnTalk gives the portrait that is not speaking. SetHeroTalk puts it back to
    /// white.
    /// </summary>
    private Color HeroGrey = new Color(0.643f, 0.643f, 0.643f, 1f);
	/// <summary>
	/// Record driving the window. At the top of MainTalkPlay() it still holds the previous record,
	/// whose force-out and cut-out settings are read before it is overwritten. Every stage
	/// coroutine compares against it.
	/// </summary>
	private _MAINTALKDATA_ m_TalkData = null;

    public delegate void OnCallBack();

    /// <summary>
    /// Called from Close after the reward alert is created and before the battle or party handoff.
    /// MainTalkPlay(uint, ...) replaces it each time, null included.
    /// </summary>
    public OnCallBack OnFinishBack;

	/// <summary>
	/// Wires the full-window touch area to Next and the skip button to SkipSence. Unity runs Start
	/// only once per component, so the handlers are added a single time even if the window is shown
	/// again.
	/// </summary>
	void Start () {
		UIEventListener.Get(m_TouchBC).onClick += this.Next;
        UIEventListener.Get(m_SkipBtn).onClick += this.SkipSence;
	}

    /// <summary>
    /// Options stored by MainTalkPlay(uint, ...) and used only by Close. m_bCheckFlag makes Close
    /// call BeforeBattleCheckGiftItem. m_bLvUp chooses which MainTask method the reward alert calls
    /// back. m_RewardTip is appended to that alert's text.
    /// </summary>
    private bool m_bCheckFlag = false;
    private bool m_bLvUp = false;
    /// <summary>
    /// Set at the start of each story record and cleared at the end of ShowEffect. While set,
    /// CheckNextOrOption drops taps, so a line cannot be skipped during its entrance or effect. A
    /// stage that stops early because the record changed leaves it set until a later ShowEffect
    /// finishes.
    /// </summary>
    protected bool m_bShowing = false;
    private string m_RewardTip;
    /// <summary>
    /// Mode that Next and Close branch on. mainscreen is used for the single-line reactions,
    /// maintalk for story records, and none after Close.
    /// </summary>
    public enum TalkType : byte
    {
        none = 0,
        mainscreen = 1,
        maintalk = 2,

    }
    public enum PreSpeaker : byte
    {
        Player = 0,
        Left = 1,
        Right = 2,
    }
    /// <summary>
    /// Name of the BGM that was playing when a story talk began, so Close can restore it after
    /// records change tracks. The single-line entry points do not update it.
    /// </summary>
    private string m_DefaultBGM;
    private TalkType m_TalkType = TalkType.none;
	private PreSpeaker m_PreSpeaker = PreSpeaker.Player;
	private uint m_PreSpeakerHeroID = 0;

    /// <summary>
    /// Entry for a hero report line. It stores the hero ID and sets mainscreen mode, so the next
    /// tap closes the window. It then shows the window without the skip button and fills it.
    /// </summary>
    public void Play(uint uID)
    {
        m_uNowID_N = m_uStartID_N = uID;
        m_TalkType = TalkType.mainscreen;
        this.gameObject.SetActive(true);
        m_SkipBtn.SetActive(false);
        this.Play();
    }

    /// <summary>
    /// Builds a level-1 ProtoHero for the stored ID to reach its table and group data, and closes
    /// the window if either is missing. It hides the story-only elements, shows the hero's name,
    /// then shows a random report line with the matching voice clip.
    /// </summary>
    private void Play()
    {
        ProtoHero hero = new ProtoHero(m_uStartID_N, 1, default(CTeamPos));
        if (hero.XmlData == null || hero.GroupData == null)
        {
            Close();
            return;
        }

        m_BgPack.SetActive(false);
        m_HeroPic1.gameObject.SetActive(false);
        m_HeroPic2.gameObject.SetActive(false);
        m_Black.gameObject.SetActive(false);
        m_BG.gameObject.SetActive(false);
        m_Name1.text = hero.XmlData.pName;

        // With no report data the window stays open with only the name updated and the text label
        // unchanged.
        _REPORTTALK_ reportTalk = _GAMEDATA_<uint, _REPORTTALK_>.GetData(hero.XmlData.uPicid);
        if (reportTalk == null)
        {
            return;
        }

        int randomIndex = _REPORTTALK_.GetReportTalkRandomIndex(hero.XmlData.uPicid);
        // The index is zero-based while clip names count from one with two digits. Index 2 gives
        // "push03", index 9 gives "push10".
        GData.soundManager.PlayVoice("push" + string.Format("{0:00}", randomIndex+1), hero.GroupData.pVPack, true);

        m_DialogText.text = reportTalk.pText[randomIndex];
    }


    /// <summary>
    /// Entry for the head-touch reaction. It works like Play(uint) but shows a talk line from the
    /// hero's group data.
    /// </summary>
    public void PlayMoMoHead(uint uID)
	{
		m_uNowID_N = m_uStartID_N = uID;
		m_TalkType = TalkType.mainscreen;
		this.gameObject.SetActive(true);
        m_SkipBtn.SetActive(false);
		this.PlayMoMoHead();
	}

	/// <summary>
	/// Same checks and hiding as Play(). It then picks one of three talk strings from the group
	/// data found by the hero's picture ID, and plays the group's pVMofu voice from its voice pack.
	/// </summary>
	private void PlayMoMoHead()
    {
        ProtoHero hero = new ProtoHero(m_uStartID_N, 1, default(CTeamPos));
        if (hero.XmlData == null || hero.GroupData == null)
        {
            Close();
            return;
        }

			
		m_BgPack.SetActive(false);
		m_HeroPic1.gameObject.SetActive(false);
		m_HeroPic2.gameObject.SetActive(false);
		m_Black.gameObject.SetActive(false);
		m_BG.gameObject.SetActive(false);
		m_Name1.text = hero.XmlData.pName;

        _HEROGROUPDATA_ DefaultHeroInfo = _HEROGROUPDATA_.GetData(hero.XmlData.uPicid);
        if (DefaultHeroInfo == null)
        {
            return;
        }
        System.Random random = new System.Random();
        // Random.Next excludes its upper bound, so index is 1, 2 or 3, and each value picks one of
        // the three talk fields.
        int index = random.Next(1, 4);
        if (index == 1)
        {
            m_DialogText.text = DefaultHeroInfo.pTalk1;
        }
        else if (index == 2)
        {
            m_DialogText.text = DefaultHeroInfo.pTalk2;
        }
        else
        {
            m_DialogText.text = DefaultHeroInfo.pTalk3;
        }
        // A blank pTalk2 or pTalk3 falls back to pTalk1. If pTalk1 is blank too, the label stays
        // empty.
        if (m_DialogText.text == string.Empty)
        {
            m_DialogText.text = DefaultHeroInfo.pTalk1;
        }
        GData.soundManager.PlayVoice(hero.GroupData.pVMofu, hero.GroupData.pVPack, true);
	}

    /// <summary>
    /// Entry for the gift reaction. Unlike Play and PlayMoMoHead it leaves the skip button in
    /// whatever state it already has.
    /// </summary>
    public void PlayGift(uint uID, uint uItemXID)
    {
        m_uNowID_N = m_uStartID_N = uID;
        m_TalkType = TalkType.mainscreen;
        this.gameObject.SetActive(true);
        this.PlayGift(uItemXID);
    }

    private void PlayGift(uint uItemXID)
    {
        ProtoHero hero = new ProtoHero(m_uStartID_N, 1, default(CTeamPos));
        if (hero.XmlData == null || hero.GroupData == null)
        {
            Close();
            return;
        }


        m_BgPack.SetActive(false);
        m_HeroPic1.gameObject.SetActive(false);
        m_HeroPic2.gameObject.SetActive(false);
        m_Black.gameObject.SetActive(false);
        m_BG.gameObject.SetActive(false);

        m_Name1.text = hero.XmlData.pName;

        _HEROGROUPDATA_ DefaultHeroInfo = _HEROGROUPDATA_.GetData(hero.XmlData.uPicid);
        if (DefaultHeroInfo == null)
        {
            return;
        }

        // pGiftTalk2 is used when the item ID is in the hero's liked-gift list, otherwise
        // pGiftTalk1. A blank pGiftTalk2 falls back to pGiftTalk1 just below.
        bool bIsLike = DefaultHeroInfo.uLikeGift.ToList().Contains(uItemXID);

        if (bIsLike)
        {
            m_DialogText.text = DefaultHeroInfo.pGiftTalk2;
            
        }
        else
        {
            m_DialogText.text = DefaultHeroInfo.pGiftTalk1;
            
        }

        if (m_DialogText.text == string.Empty)
        {
            m_DialogText.text = DefaultHeroInfo.pGiftTalk1;
        }
        
        GData.soundManager.PlayVoice(hero.GroupData.pVGift, hero.GroupData.pVPack, true);
    }

	/// <summary>
	/// Starts a story at record uID. It fades in from black over the window, turns on all story
	/// elements, forgets cached hero data, and stops leftover shake and overlay tweens with the
	/// overlay clear. It stores the Close options and callback and saves the current BGM name. Then
	/// it plays the first record through MainTalkPlay().
	/// </summary>
	public void MainTalkPlay(uint uID, OnCallBack callback = null, bool checkflag = false, bool bLvUp = false, string pTip = "")
    {
        m_TalkType = TalkType.maintalk;

        m_uStartID_N = uID;
        m_uNowID_N = uID;

        FadeBlack.FadeIn(0.3f, this.transform, new Vector3(0f, 0f, -100f)); 

        this.gameObject.SetActive(true);
        m_BgPack.SetActive(true);
        m_HeroPic1.gameObject.SetActive(true);
        m_HeroPic2.gameObject.SetActive(true);
        m_Black.gameObject.SetActive(true);
        m_HeroGData1 = null;
        m_HeroGData2 = null;
        
        m_WndTweenPos.enabled = false;
        m_EffectTweenA.enabled = false;
        m_Effect.alpha = 0f;
        m_Effect.gameObject.SetActive(true);
        m_bCheckFlag = checkflag;
        m_bLvUp = bLvUp;
        m_RewardTip = pTip;
        this.m_DefaultBGM =  GData.soundManager.BgmPlayer.sldata.name;
        this.OnFinishBack = callback;
        this.MainTalkPlay();
    }
   
    /// <summary>
    /// Plays record m_uNowID_N; an ID with no record closes the window. It first removes any
    /// speakers the previous record forced out, then redraws the background if needed. Finally it
    /// starts WaitForCutOut, after CUT_TIME if something is animating out and with no delay
    /// otherwise.
    /// </summary>
    public void MainTalkPlay()
    {
        _MAINTALKDATA_ talkData = null;
        talkData = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(m_uNowID_N);
        if (talkData == null)
        {
            Close();
            return;
        }

        m_bShowing = true;

        bool bNeedWait = false;

        // A cForceOut above zero means the previous record sends a speaker off now. YES removes
        // only the side that record was on, and TOTAL removes both sides.
        if (m_TalkData != null && (int)m_TalkData.cForceOut > 0)
        {
            // The left speaker leaves if the previous line was on the left with YES or TOTAL, or
            // with TOTAL from any position.
            if ((m_TalkData.cPos == _MAINTALKDATA_.Pos.LEFT && (m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.YES || m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.TOTAL)) ||
                m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.TOTAL)
            {
                // The exit starts from the left portrait's resting place. That is the centre when
                // the right slot is empty, unless the mode is TOTAL; with TOTAL both portraits are
                // assumed to sit at their sides.
                float posx = m_RightHeroGID == string.Empty && m_TalkData.cForceOut != _MAINTALKDATA_.ForceOut.TOTAL ? TalkWnd.DEFAULT_HERO.x : TalkWnd.LEFT_HERO.x;
                float posy = m_RightHeroGID == string.Empty && m_TalkData.cForceOut != _MAINTALKDATA_.ForceOut.TOTAL ? TalkWnd.DEFAULT_HERO.y : TalkWnd.LEFT_HERO.y;
                Vector3 vTarget = new Vector3(posx, posy, TalkWnd.FRONT_Z);
                // CUT_IN_OUT slides the portrait at full alpha 1024 units to the left over
                // CUT_TIME. WaitAndHide deactivates it after the same delay, and bNeedWait delays
                // the next entrance until then.
                if (m_TalkData.cCutOut == _MAINTALKDATA_.Cut.CUT_IN_OUT)
                {
                    this.m_LeftHeroPicTweenA.enabled = false;
                    m_HeroPic1.alpha = 1f;

                    this.m_LeftHero.transform.localPosition = vTarget;

                    this.m_LeftHeroTweenP.from = vTarget;
                    this.m_LeftHeroTweenP.to = vTarget - new Vector3(1024f, 0f, 0f);
                    this.m_LeftHeroTweenP.duration = TalkWnd.CUT_TIME;
                    this.m_LeftHeroTweenP.Reset();
                    this.m_LeftHeroTweenP.Play(true);

                    bNeedWait = true;

                    StartCoroutine(this.WaitAndHide(this.m_LeftHero, TalkWnd.CUT_TIME));
                }
                else if (m_TalkData.cCutOut == _MAINTALKDATA_.Cut.ORIGIN_SPOT_ALPHA)
                {
                    this.m_LeftHeroTweenP.enabled = false;
                    this.m_LeftHero.transform.localPosition = vTarget;

                    this.m_LeftHeroPicTweenA.from = 1f;
                    this.m_LeftHeroPicTweenA.to = 0f;
                    this.m_LeftHeroPicTweenA.duration = TalkWnd.CUT_TIME;
                    this.m_LeftHeroPicTweenA.Reset();
                    this.m_LeftHeroPicTweenA.Play(true);

                    bNeedWait = true;
                    StartCoroutine(this.WaitAndHide(this.m_LeftHero, TalkWnd.CUT_TIME));
                }
                else
                {
                    this.m_LeftHeroTweenP.enabled = false;
                    this.m_LeftHero.transform.localPosition = vTarget;
                    this.m_LeftHeroPicTweenA.enabled = false;
                    m_HeroPic1.alpha = 0f;
                    this.m_LeftHero.SetActive(false);
                }
                // Emptying the GID marks the left slot vacant. The recentring step below and the
                // next entrance's position read this.
                this.m_LeftHeroGID = string.Empty;
            }
            if ((m_TalkData.cPos == _MAINTALKDATA_.Pos.RIGHT && (m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.YES || m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.TOTAL)) ||
                m_TalkData.cForceOut == _MAINTALKDATA_.ForceOut.TOTAL)
            {
                float posx = m_LeftHeroGID == string.Empty && m_TalkData.cForceOut != _MAINTALKDATA_.ForceOut.TOTAL ? TalkWnd.DEFAULT_HERO.x : TalkWnd.RIGHT_HERO.x;
                float posy = m_LeftHeroGID == string.Empty && m_TalkData.cForceOut != _MAINTALKDATA_.ForceOut.TOTAL ? TalkWnd.DEFAULT_HERO.y : TalkWnd.RIGHT_HERO.y;
                Vector3 vTarget = new Vector3(posx, posy, 0f);
                if (m_TalkData.cCutOut == _MAINTALKDATA_.Cut.CUT_IN_OUT)
                {
                    this.m_RightHeroPicTweenA.enabled = false;
                    m_HeroPic2.alpha = 1f;

                    this.m_RightHero.transform.localPosition = vTarget;

                    this.m_RightHeroTweenP.from = vTarget;
                    this.m_RightHeroTweenP.to = vTarget + new Vector3(1024f, 0f, 0f);
                    this.m_RightHeroTweenP.duration = TalkWnd.CUT_TIME;
                    this.m_RightHeroTweenP.Reset();
                    this.m_RightHeroTweenP.Play(true);

                    bNeedWait = true;
                    // Drops any callback left on the reused right tween so it does not fire at the
                    // end of this exit.
                    this.m_RightHeroTweenP.onFinished = null;
                    StartCoroutine(this.WaitAndHide(this.m_RightHero, TalkWnd.CUT_TIME));
                }
                else if (m_TalkData.cCutOut == _MAINTALKDATA_.Cut.ORIGIN_SPOT_ALPHA)
                {
                    this.m_RightHeroTweenP.enabled = false;
                    this.m_RightHero.transform.localPosition = vTarget;

                    this.m_RightHeroPicTweenA.from = 1f;
                    this.m_RightHeroPicTweenA.to = 0f;
                    this.m_RightHeroPicTweenA.duration = TalkWnd.CUT_TIME;
                    this.m_RightHeroPicTweenA.Reset();
                    this.m_RightHeroPicTweenA.Play(true);

                    bNeedWait = true;
                    StartCoroutine(this.WaitAndHide(this.m_RightHero, TalkWnd.CUT_TIME));
                }
                else
                {
                    this.m_RightHeroTweenP.enabled = false;
                    this.m_RightHero.transform.localPosition = vTarget;
                    this.m_RightHeroPicTweenA.enabled = false;
                    m_HeroPic2.alpha = 0f;
                    this.m_RightHero.SetActive(false);
                }
                m_RightHeroGID = string.Empty;
            }
            // After the removals, if exactly one side is still occupied, that portrait glides from
            // its side position to the centre over CUT_TIME. Example: the right speaker leaves
            // with YES while the left GID stays set, so the left tweens from (-200, 0) to (0, 0).
            if (m_RightHeroGID == string.Empty && m_LeftHeroGID != string.Empty)
            {
                this.m_LeftHeroTweenP.from = new Vector3(TalkWnd.LEFT_HERO.x, TalkWnd.LEFT_HERO.y, 0f);
                this.m_LeftHeroTweenP.to = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                this.m_LeftHeroTweenP.duration = TalkWnd.CUT_TIME;
                this.m_LeftHeroTweenP.Reset();
                this.m_LeftHeroTweenP.Play(true);
            }
            else if (m_RightHeroGID != string.Empty && m_LeftHeroGID == string.Empty)
            {
                this.m_RightHeroTweenP.from = new Vector3(TalkWnd.RIGHT_HERO.x, TalkWnd.RIGHT_HERO.y, 0f);
                this.m_RightHeroTweenP.to = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                this.m_RightHeroTweenP.duration = TalkWnd.CUT_TIME;
                this.m_RightHeroTweenP.Reset();
                this.m_RightHeroTweenP.Play(true);
            }
        }

        // The background is drawn for the first record and redrawn only when the map type changes
        // from the previous record.
        if (m_TalkData != null)
        {
            if (talkData == null || m_TalkData.cBGPic != talkData.cBGPic)
            {
                SetBG(talkData);
            }
        }
        else
        {
            SetBG(talkData);
        }

        // From here on m_TalkData is the new record, and every coroutine started below checks
        // against it.
        m_TalkData = talkData;

        // A record with a blank BGM name keeps the current track.
        PlayBgm(m_TalkData.pBGM);
        if (bNeedWait)
            StartCoroutine(WaitForCutOut(talkData, TalkWnd.CUT_TIME));
        else
            StartCoroutine(WaitForCutOut(talkData, 0f));
    }

    /// <summary>
    /// Touch handler. In mainscreen or none mode a tap closes the window. In maintalk it reloads
    /// the current record and lets CheckNextOrOption advance, ignore the tap or close. Once Close
    /// has zeroed m_uNowID_N, taps in story mode do nothing.
    /// </summary>
    public void Next(GameObject go)
    {
        switch (m_TalkType)
        {
            case TalkType.mainscreen:
                this.Close();
                break;
		case TalkType.maintalk:
			if (m_uNowID_N != 0)
			{
				m_TalkData = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(m_uNowID_N);
				CheckNextOrOption();
			}
			break;
        default:
            this.Close();
            break;
        }
    }

	/// <summary>
	/// Shows a yes/no alert far in front of the main screen, at z -1510, using string 2307. Yes
	/// calls Close, which ends the story at once with the same handoff as reaching its end.
	/// </summary>
	public void SkipSence(GameObject go)
	{
		AlertYesNo.Create(MainScreen.self.transform, new Vector3(0, 0, -1510), _STRINGDATA_.GetString(2307), this.Close, null);
    }


    /// <summary>
    /// Single exit for every mode. It fades, stops coroutines, runs the pre-battle gift check if
    /// asked, resets mode and IDs, and restores the saved BGM. It then tells InteractiveWnd, shows
    /// the reward alert if quests exist, runs OnFinishBack, and hands over to battle, party or
    /// destruction.
    /// </summary>
    public void Close()
    {
        // Story talks fade in from black over the main screen; the single-line modes close without
        // a fade.
        if (m_TalkType != TalkType.mainscreen)
        {
            FadeBlack.FadeIn(0.3f, MainScreen.self.transform, new Vector3(0f, 0f, -450f));
        }        
        // Cancels pending hides, entrances and effects so none of them touch the window after its
        // state is reset.
        StopAllCoroutines();
		if(m_bCheckFlag)
		{
			MainScreen.self.BeforeBattleCheckGiftItem();
		}
		m_TalkType = TalkType.none;
		m_uNowID_N = 0;
		m_uStartID_N = 0;
        m_Target1 = Vector3.zero;
        m_Target2 = Vector3.zero;
		// Restores the BGM saved when the story began. A null or empty name leaves the music as it
		// is.
		PlayBgm(m_DefaultBGM);
        if (GeneralWnd<InteractiveWnd>.m_Self != null)
        {
            GeneralWnd<InteractiveWnd>.m_Self.CloseTalkWnd();
        }

        // With a quest window list present, shows a reward alert whose text is string 5110
        // followed by m_RewardTip. Its callback is IsQuestNewHand, or LvUpShow when m_bLvUp was
        // passed.
        if (MainScreen.self.m_QuestWndList != null)
        {
            if (!m_bLvUp)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5110) + m_RewardTip, MainTask.m_MainTask.IsQuestNewHand, false);
            }
            else
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(5110) + m_RewardTip, MainTask.m_MainTask.LvUpShow, false);
            }
        }
        if (OnFinishBack != null)
   		    OnFinishBack();

        // Handoff order: an open battle window comes first, then a party window. Only when neither
        // exists does Close destroy this window's object itself.
        if (MainScreen.self.m_BattleWnd != null)
        {
			// A negative m_Rank outside PVE stages closes the battle with its boss-check flag and
			// then runs CheckStatus for its map. Otherwise the battle is closed with false and
			// true arguments, and Close returns at once without CheckStatus.
			if(MainScreen.self.m_BattleWnd.m_Rank < 0 && MainScreen.self.m_BattleWnd.m_StageType != BattleWnd.STAGETYPE.PVE_STAGE)
                MainScreen.self.m_BattleWnd.CloseBattle(MainScreen.self.m_BattleWnd.m_ForCheckBossOpen, MainScreen.self.m_BattleWnd.m_FirstWin);
			else
			{
				MainScreen.self.m_BattleWnd.CloseBattle(false, MainScreen.self.m_BattleWnd.m_FirstWin, true);
				return;
			}

			MainScreen.self.m_BattleWnd.CheckStatus(MainScreen.self.m_BattleWnd.m_MapID);
        }
        else if (GeneralWnd<PartyWnd>.m_Self != null)
        {
            GeneralWnd<PartyWnd>.m_Self.GoToBattle();
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    /// <summary>
    /// Switches the window object on or off only when its state differs. Showing it also resets the
    /// remembered previous speaker to the player.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            if (!gameObject.activeSelf)
                gameObject.SetActive(true);

            m_PreSpeaker = PreSpeaker.Player;
            m_PreSpeakerHeroID = 0;
        }
        else
        {
            if (gameObject.activeSelf)
                gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Decides what a story tap does. A null record closes the window. While m_bShowing is set the
	/// tap is dropped, not queued. A record with no options and at least one next ID advances. A
	/// record with no next IDs closes the window.
	/// </summary>
	private void CheckNextOrOption()
	{
		if (m_TalkData == null)
        {
            Close();
            return;
        }
		
		if (m_bShowing)
        {
            return;
        }

        uint[] aNext = m_TalkData.uNext;

		if (m_TalkData.Option.Length == 0 && aNext.Length > 0)
		{
			// Only the first next ID is followed here.
			m_uNowID_N = aNext[0];
			MainTalkPlay();
		}
		else if ((m_TalkData.Option.Length > 0 && aNext.Length > 0))
		{
            
		}
		else
		{
            Close();
		}
	}

    /// <summary>
    /// Leaves the current background in place for a null record or a NULL map type.
    /// </summary>
    private void SetBG(_MAINTALKDATA_ dialog)
    {
        if (dialog == null)
        {
            return;
        }

        if (dialog.cBGPic != _MAINTALKDATA_.MapBGType.NULL)
            SetTalkBG(dialog.cBGPic, m_BG);
    }

    /// <summary>
    /// Loads tracks from the ResDATA/BGM folder. It ignores null or empty names, so callers can
    /// pass a record's BGM field without checking it.
    /// </summary>
    public void PlayBgm(string pBgm)
    {
        if (!string.IsNullOrEmpty(pBgm))
            GData.soundManager.PlayBgm(pBgm, "ResDATA/BGM", false);     
    }

    /// <summary>
    /// Loads the portrait, pivots it on its left edge and places it from the hero's centre point.
    /// If the path equals "ResDATA/MERC/" + pAwakePicID + "/", the awake centre nACenterX/Y is
    /// used; otherwise nCenterX/Y. y = m_defaultPosy - (1024 - centreY), so a centre y of 900 gives
    /// 120 - 124 = -4.
    /// </summary>
    void SetHeroPic(UISprite heroPic, string heroGroupID, _HEROGROUPDATA_ groupData, bool bLeft = false)
    {
        heroPic.LoadAndSetIconExbyCharaPic(heroGroupID);
        heroPic.pivot = UIWidget.Pivot.Left;
        Vector2 pos = heroGroupID == string.Format("{0}/", "ResDATA/MERC/" + groupData.pAwakePicID) ? new Vector2(groupData.nACenterX, groupData.nACenterY) : new Vector2(groupData.nCenterX, groupData.nCenterY);
        heroPic.transform.localPosition = new Vector3(pos.x, m_defaultPosy - (1024 - pos.y), TalkWnd.REAR_Z);
        heroPic.gameObject.SetActive(true);
    }

    /// <summary>
    /// Null-safe; returns a portrait to full colour when its side is speaking.
    /// </summary>
    void SetHeroTalk(UISprite Body)
    {
        if (Body != null)
        {
            Body.color = Color.white;
        }
    }

    /// <summary>
    /// Null-safe; greys out the portrait that is not speaking.
    /// </summary>
    void SetHeroUnTalk(UISprite Body)
    {
        if (Body != null)
        {
            Body.color = HeroGrey;
        }
    }
    
    /// <summary>
    /// Deactivates the object once its exit tween has run. Close's StopAllCoroutines cancels a hide
    /// that has not fired yet.
    /// </summary>
    IEnumerator WaitAndHide(GameObject go, float delay)
    {
        yield return new WaitForSeconds(delay);
        go.SetActive(false);
    }

    /// <summary>
    /// Second stage. After the exit delay it loads, highlights and places the new speaker, and sets
    /// which side is drawn in front. It then starts WaitForCutIn, delayed by CUT_TIME if an
    /// entrance animation runs. It stops if another record has replaced talk in the meantime.
    /// </summary>
    IEnumerator WaitForCutOut(_MAINTALKDATA_ talk, float fDelay)
    {
        if (fDelay > 0f)
            yield return new WaitForSeconds(fDelay);

        if (m_TalkData == null || m_TalkData != talk)
            yield break;
        bool bCutAni = false;
        // Background-only records clear both portrait sprites and mark both slots vacant, without
        // any animation.
        if (m_TalkData.cType == _MAINTALKDATA_.Type.BACKGROUND)
        {
            m_HeroPic1.atlas = null;
            m_HeroPic1.spriteName = string.Empty;
            this.m_LeftHeroGID = string.Empty;

            m_HeroPic2.atlas = null;
            m_HeroPic2.spriteName = string.Empty;
            this.m_RightHeroGID = string.Empty;
        }
        else if (m_TalkData.cPos == _MAINTALKDATA_.Pos.LEFT)
        {
            switch (m_TalkData.cType)
            {
                    // With a hero ID, the left portrait is reloaded only when the hero differs
                    // from the one already shown. It is then highlighted and made active, and the
                    // right portrait is greyed if it is showing. With hero ID 0 both sides are
                    // greyed.
                    case _MAINTALKDATA_.Type.PLAYER:
                    case _MAINTALKDATA_.Type.DIRECT:
                        if (talk.uHeroID != 0)
                        {
                            if (this.m_LeftHeroGID != talk.uHeroID.ToString())
                            {
                                this.m_HeroGData1 = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(talk.uHeroID);
                                this.m_LeftHeroGID = talk.uHeroID.ToString();
                                string HeroPic = GData.PlayerParams.GetTalkCharaPic(talk.uHeroID, talk.bAwake);
                                SetHeroPic(m_HeroPic1, HeroPic, m_HeroGData1, true);
                            }

                            SetHeroTalk(m_HeroPic1);

                            this.m_LeftHero.SetActive(true);
                            if (m_HeroPic2.isValid && m_HeroPic2.isActiveAndEnabled)
                            {
                                SetHeroUnTalk(m_HeroPic2);
                            }
                        }
                        else
                        {
                            SetHeroUnTalk(m_HeroPic2);
                            SetHeroUnTalk(m_HeroPic1);
                        }
                        break;
                // Other record types clear the left sprite and free the slot.
                default:
                    m_HeroPic1.atlas = null;
                    m_HeroPic1.spriteName = string.Empty;
                    this.m_LeftHeroGID = string.Empty;
                    break;
            }

            // The left speaker goes to the centre when the right slot is empty, otherwise to
            // LEFT_HERO at (-200, 0).
            float posx = this.m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.LEFT_HERO.x;
            float posy = this.m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.LEFT_HERO.y;
            Vector3 vTarget = new Vector3(posx, posy, 0f);

            // CUT_IN_OUT slides the left portrait in from 1024 units left of its target. If the
            // left slot is filled and the right portrait sits exactly at centre x, the right one
            // is moved out to RIGHT_HERO at the same time so the two do not overlap.
            if (m_TalkData.cCutIn == _MAINTALKDATA_.Cut.CUT_IN_OUT)
            {
                this.m_LeftHeroPicTweenA.enabled = false;
                m_HeroPic1.alpha = 1f;

                this.m_LeftHero.transform.localPosition = vTarget - new Vector3(1024f, 0f, 0f);

                this.m_LeftHeroTweenP.from = vTarget - new Vector3(1024f, 0f, 0f);
                this.m_LeftHeroTweenP.to = vTarget;
                this.m_LeftHeroTweenP.duration = TalkWnd.CUT_TIME;
                this.m_LeftHeroTweenP.Reset();
                this.m_LeftHeroTweenP.Play(true);

                if (this.m_LeftHeroGID != string.Empty)
                {
                    if (this.m_RightHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_RightHeroTweenP.from = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                        this.m_RightHeroTweenP.to = new Vector3(TalkWnd.RIGHT_HERO.x, TalkWnd.RIGHT_HERO.y, 0f);
                        this.m_RightHeroTweenP.duration = TalkWnd.CUT_TIME;
                        this.m_RightHeroTweenP.Reset();
                        this.m_RightHeroTweenP.Play(true);
                    }
                }
                bCutAni = true;
            }
            else if (m_TalkData.cCutIn == _MAINTALKDATA_.Cut.ORIGIN_SPOT_ALPHA)
            {
                this.m_LeftHeroTweenP.enabled = false;
                this.m_LeftHero.transform.localPosition = vTarget;

                this.m_LeftHeroPicTweenA.from = 0f;
                this.m_LeftHeroPicTweenA.to = 1f;
                this.m_LeftHeroPicTweenA.duration = TalkWnd.CUT_TIME;
                this.m_LeftHeroPicTweenA.Reset();
                this.m_LeftHeroPicTweenA.Play(true);

                if (this.m_LeftHeroGID != string.Empty)
                {
                    if (this.m_RightHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_RightHeroTweenP.from = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                        this.m_RightHeroTweenP.to = new Vector3(TalkWnd.RIGHT_HERO.x, TalkWnd.RIGHT_HERO.y, 0f);
                        this.m_RightHeroTweenP.duration = TalkWnd.CUT_TIME;
                        this.m_RightHeroTweenP.Reset();
                        this.m_RightHeroTweenP.Play(true);
                    }
                }
                bCutAni = true;
            }
            else
            {
                this.m_LeftHeroTweenP.enabled = false;
                this.m_LeftHero.transform.localPosition = vTarget;
                this.m_LeftHeroPicTweenA.enabled = false;
                m_HeroPic1.alpha = 1f;

                if (this.m_LeftHeroGID != string.Empty)
                {
                    if (this.m_RightHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_RightHero.transform.localPosition = new Vector3(TalkWnd.RIGHT_HERO.x, TalkWnd.RIGHT_HERO.y, 0f);
                    }
                }
            }
            // Puts the left group at FRONT_Z and the right group at REAR_Z for this line.
            m_Left.transform.localPosition = new Vector3(m_Left.transform.localPosition.x, m_Left.transform.localPosition.y, TalkWnd.FRONT_Z);
            m_Right.transform.localPosition = new Vector3(m_Right.transform.localPosition.x, m_Right.transform.localPosition.y, TalkWnd.REAR_Z);
        }
        else if (m_TalkData.cPos == _MAINTALKDATA_.Pos.RIGHT)
        {
            // Mirror of the left branch. The right hero enters from 1024 units to the right, and a
            // centred left portrait is pushed to LEFT_HERO.
            switch (m_TalkData.cType)
            {
                    case _MAINTALKDATA_.Type.PLAYER:
                    case _MAINTALKDATA_.Type.DIRECT:
                        if (talk.uHeroID != 0)
                        {
                            if (!m_RightHeroGID.Equals(talk.uHeroID.ToString()))
                            {
                                this.m_HeroGData2 = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(talk.uHeroID);
                                this.m_RightHeroGID = talk.uHeroID.ToString();
                                string HeroPic = GData.PlayerParams.GetTalkCharaPic(talk.uHeroID, talk.bAwake);
                                SetHeroPic(m_HeroPic2, HeroPic, m_HeroGData2, false);
                            }

                            SetHeroTalk(m_HeroPic2);

                            this.m_RightHero.SetActive(true);
                            if (m_HeroPic1.isValid && m_HeroPic1.isActiveAndEnabled)
                            {
                                SetHeroUnTalk(m_HeroPic1);
                            }
                        }
                        else
                        {
                            SetHeroUnTalk(m_HeroPic2);
                            SetHeroUnTalk(m_HeroPic1);
                        }
                        break;
                default:
                    m_HeroPic2.atlas = null;
                    m_HeroPic2.spriteName = string.Empty;
                    this.m_RightHeroGID = string.Empty;
                    break;
            }

            float posx = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.RIGHT_HERO.x;
            float posy = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.RIGHT_HERO.y;
            Vector3 vTarget = new Vector3(posx, posy, 0f);

            if (m_TalkData.cCutIn == _MAINTALKDATA_.Cut.CUT_IN_OUT)
            {
                this.m_RightHeroPicTweenA.enabled = false;
                m_HeroPic2.alpha = 1f;

                this.m_RightHero.transform.localPosition = vTarget + new Vector3(1024f, 0f, 0f);

                this.m_RightHeroTweenP.from = vTarget + new Vector3(1024f, 0f, 0f);
                this.m_RightHeroTweenP.to = vTarget;
                this.m_RightHeroTweenP.duration = TalkWnd.CUT_TIME;
                this.m_RightHeroTweenP.Reset();
                this.m_RightHeroTweenP.Play(true);

                if (this.m_RightHeroGID != string.Empty)
                {
                    if (this.m_LeftHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_LeftHeroTweenP.from = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                        this.m_LeftHeroTweenP.to = new Vector3(TalkWnd.LEFT_HERO.x, TalkWnd.LEFT_HERO.y, 0f);
                        this.m_LeftHeroTweenP.duration = TalkWnd.CUT_TIME;
                        this.m_LeftHeroTweenP.Reset();
                        this.m_LeftHeroTweenP.Play(true);
                    }
                }
                bCutAni = true;
            }
            else if (m_TalkData.cCutIn == _MAINTALKDATA_.Cut.ORIGIN_SPOT_ALPHA)
            {
                this.m_RightHeroTweenP.enabled = false;
                this.m_RightHero.transform.localPosition = vTarget;

                this.m_RightHeroPicTweenA.from = 0f;
                this.m_RightHeroPicTweenA.to = 1f;
                this.m_RightHeroPicTweenA.duration = TalkWnd.CUT_TIME;
                this.m_RightHeroPicTweenA.Reset();
                this.m_RightHeroPicTweenA.Play(true);

                if (this.m_RightHeroGID != string.Empty)
                {
                    if (this.m_LeftHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_LeftHeroTweenP.from = new Vector3(TalkWnd.DEFAULT_HERO.x, TalkWnd.DEFAULT_HERO.y, 0f);
                        this.m_LeftHeroTweenP.to = new Vector3(TalkWnd.LEFT_HERO.x, TalkWnd.LEFT_HERO.y, 0f);
                        this.m_LeftHeroTweenP.duration = TalkWnd.CUT_TIME;
                        this.m_LeftHeroTweenP.Reset();
                        this.m_LeftHeroTweenP.Play(true);
                    }
                }
                bCutAni = true;
            }
            else
            {
                this.m_RightHeroTweenP.enabled = false;
                this.m_RightHero.transform.localPosition = vTarget;
                this.m_RightHeroPicTweenA.enabled = false;
                m_HeroPic2.alpha = 1f;
                if (this.m_RightHeroGID != string.Empty)
                {
                    if (this.m_LeftHero.transform.localPosition.x == TalkWnd.DEFAULT_HERO.x)
                    {
                        this.m_LeftHero.transform.localPosition = new Vector3(TalkWnd.LEFT_HERO.x, TalkWnd.LEFT_HERO.y, 0f);
                    }
                }
            }
            m_Left.transform.localPosition = new Vector3(m_Left.transform.localPosition.x, m_Left.transform.localPosition.y, TalkWnd.REAR_Z);
            m_Right.transform.localPosition = new Vector3(m_Right.transform.localPosition.x, m_Right.transform.localPosition.y, TalkWnd.FRONT_Z);
        }
        else
        {
            SetHeroUnTalk(m_HeroPic2);
            SetHeroUnTalk(m_HeroPic1);
        }
        // Without an entrance animation, WaitForCutIn gets no delay. It has no yield before its
        // work, so the text is set during this call.
        if (bCutAni)
        {
            StartCoroutine(WaitForCutIn(talk, TalkWnd.CUT_TIME));
        }
        else
        {
            StartCoroutine(WaitForCutIn(talk));
        }
    }

    /// <summary>
    /// Third stage. It sets the speaker name and dialog text, then starts ShowEffect. A record at
    /// neither LEFT nor RIGHT leaves the previous name and text on screen and goes straight to its
    /// effect.
    /// </summary>
    IEnumerator WaitForCutIn(_MAINTALKDATA_ aDialog, float fDelay = 0)
    {
        if (fDelay > 0)
        {
            yield return new WaitForSeconds(fDelay);
        }

        if (m_TalkData == null || m_TalkData != aDialog)
            yield break;

        if (m_TalkData.cPos == _MAINTALKDATA_.Pos.LEFT)
        {
            // PLAYER shows the player's own name, or the literal "Player" when PlayerParams is
            // null. DIRECT shows the record's pName. Other types blank the name.
            switch (m_TalkData.cType)
            {
                case _MAINTALKDATA_.Type.PLAYER:
                    if (GData.PlayerParams != null)
                    {
                        m_Name1.text = GData.PlayerParams.m_SelfData.pName;
                    }
                    else
                    {
                        m_Name1.text = "Player";
                    }
                    break;

                case _MAINTALKDATA_.Type.DIRECT:
                    m_Name1.text = m_TalkData.pName;
                    break;
                default:
                    m_Name1.text = string.Empty;
                    break;
            }

            // Text with a {0} placeholder has the player name put in through string.Format. Such
            // text must hold no other unescaped braces or higher indexes, because Format throws on
            // them.
            if (m_TalkData.pTalk.IndexOf("{0}") >= 0)
            {
                string pPlayerName = "Player";
                if (GData.PlayerParams != null)
                {
                    pPlayerName = GData.PlayerParams.m_SelfData.pName;
                }

                m_DialogText.text = string.Format(m_TalkData.pTalk, pPlayerName);
            }
            else
            {
                m_DialogText.text = m_TalkData.pTalk;
            }
            
        }
        else if (m_TalkData.cPos == _MAINTALKDATA_.Pos.RIGHT)
        {
            switch (m_TalkData.cType)
            {
                case _MAINTALKDATA_.Type.PLAYER:
                    if (GData.PlayerParams != null)
                    {
                        m_Name1.text = GData.PlayerParams.m_SelfData.pName;
                    }
                    else
                    {
                        m_Name1.text = "Player";
                    }
                    break;

                case _MAINTALKDATA_.Type.DIRECT:
                    m_Name1.text = m_TalkData.pName;
                    break;
                default:
                    m_Name1.text = string.Empty;
                    break;
            }

            if (m_TalkData.pTalk.IndexOf("{0}") >= 0)
            {
                string pPlayerName = "Player";
                if (GData.PlayerParams != null)
                {
                    pPlayerName = GData.PlayerParams.m_SelfData.pName;
                }

                m_DialogText.text = string.Format(m_TalkData.pTalk, pPlayerName);
            }
            else
            {
                m_DialogText.text = m_TalkData.pTalk;
            }
        }

        StartCoroutine(ShowEffect(aDialog));
    }

    /// <summary>
    /// Final stage. It plays the record's effect, then clears m_bShowing so taps are accepted
    /// again. Effects with waits keep taps blocked until their last tween has started. A record
    /// with no listed effect unblocks taps at once.
    /// </summary>
    IEnumerator ShowEffect(_MAINTALKDATA_ dialog)
    {
        if (m_TalkData == null || m_TalkData != dialog)
            yield break;

        switch (m_TalkData.cEffect)
        {
            // Moves the whole window linearly up to y 10 in 0.0625 s, down to -10 in 0.125 s, and
            // back to 0 in 0.0625 s. Each step starts from wherever the window is, for 0.25 s in
            // total.
            case _MAINTALKDATA_.Effect.SHAKE_ONCE:
                m_WndTweenPos.from = m_WndTweenPos.transform.localPosition;
                m_WndTweenPos.to = new Vector3(0f, 10f, 0f);
                m_WndTweenPos.duration = 0.0625f;
                m_WndTweenPos.method = UITweener.Method.Linear;
                m_WndTweenPos.style = UITweener.Style.Once;
                m_WndTweenPos.Reset();
                m_WndTweenPos.Play(true);
                yield return new WaitForSeconds(0.0625f);
                m_WndTweenPos.from = m_WndTweenPos.transform.localPosition;
                m_WndTweenPos.to = new Vector3(0f, -10f, 0f);
                m_WndTweenPos.duration = 0.125f;
                m_WndTweenPos.method = UITweener.Method.Linear;
                m_WndTweenPos.style = UITweener.Style.Once;
                m_WndTweenPos.Reset();
                m_WndTweenPos.Play(true);
                yield return new WaitForSeconds(0.125f);
                m_WndTweenPos.from = m_WndTweenPos.transform.localPosition;
                m_WndTweenPos.to = new Vector3(0f, 0f, 0f);
                m_WndTweenPos.duration = 0.0625f;
                m_WndTweenPos.method = UITweener.Method.Linear;
                m_WndTweenPos.style = UITweener.Style.Once;
                m_WndTweenPos.Reset();
                m_WndTweenPos.Play(true);
                break;
            // Shakes the speaking portrait ±10 in x around its rest position, which is the centre
            // or its side by the vacancy rule in WaitForCutOut. The steps take 0.0625, 0.125 and
            // 0.0625 s. The left portrait moves left first and the right one right first, and both
            // end at rest.
            case _MAINTALKDATA_.Effect.HERO_PIC_SHAKE_LR_ONCE:
                if (m_TalkData.cPos == _MAINTALKDATA_.Pos.LEFT)
                {
                    float posx = m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.LEFT_HERO.x;
                    float posy = m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.LEFT_HERO.y;
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx - 10f, posy, 0f);
                    m_LeftHeroTweenP.duration = 0.0625f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.0625f);
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx + 10f, posy, 0f);
                    m_LeftHeroTweenP.duration = 0.125f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.125f);
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx, posy, 0f);
                    m_LeftHeroTweenP.duration = 0.0625f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                }
                else if (m_TalkData.cPos == _MAINTALKDATA_.Pos.RIGHT)
                {
                    float posx = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.RIGHT_HERO.x;
                    float posy = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.RIGHT_HERO.y;
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx + 10f, posy, 0f);
                    m_RightHeroTweenP.duration = 0.0625f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.0625f);
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx - 10f, posy, 0f);
                    m_RightHeroTweenP.duration = 0.125f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.125f);
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx, posy, 0f);
                    m_RightHeroTweenP.duration = 0.0625f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                }
                break;
            // Same timing as the side-to-side shake but vertical: up 10, down 10 and back to rest,
            // for either side.
            case _MAINTALKDATA_.Effect.HERO_PIC_SHAKE_UD_ONCE:
                if (m_TalkData.cPos == _MAINTALKDATA_.Pos.LEFT)
                {
                    float posx = m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.LEFT_HERO.x;
                    float posy = m_RightHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.LEFT_HERO.y;
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx, posy + 10f, 0f);
                    m_LeftHeroTweenP.duration = 0.0625f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.0625f);
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx, posy - 10f, 0f);
                    m_LeftHeroTweenP.duration = 0.125f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.125f);
                    m_LeftHeroTweenP.from = m_LeftHero.transform.localPosition;
                    m_LeftHeroTweenP.to = new Vector3(posx, posy, 0f);
                    m_LeftHeroTweenP.duration = 0.0625f;
                    m_LeftHeroTweenP.Reset();
                    m_LeftHeroTweenP.Play(true);
                }
                else if (m_TalkData.cPos == _MAINTALKDATA_.Pos.RIGHT)
                {
                    float posx = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.x : TalkWnd.RIGHT_HERO.x;
                    float posy = this.m_LeftHeroGID == string.Empty ? TalkWnd.DEFAULT_HERO.y : TalkWnd.RIGHT_HERO.y;
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx, posy + 10f, 0f);
                    m_RightHeroTweenP.duration = 0.0625f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.0625f);
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx, posy - 10f, 0f);
                    m_RightHeroTweenP.duration = 0.125f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                    yield return new WaitForSeconds(0.125f);
                    m_RightHeroTweenP.from = m_RightHero.transform.localPosition;
                    m_RightHeroTweenP.to = new Vector3(posx, posy, 0f);
                    m_RightHeroTweenP.duration = 0.0625f;
                    m_RightHeroTweenP.Reset();
                    m_RightHeroTweenP.Play(true);
                }
                break;
            // Flash: the overlay starts opaque white and fades to clear in 0.25 s, and the black
            // case below does the same in black. Neither waits, so taps are accepted at once.
            case _MAINTALKDATA_.Effect.FULL_WHITE_THEN_ALPHA_OUT:
                m_Effect.color = Color.white;
                m_EffectTweenA.from = 1f;
                m_EffectTweenA.to = 0f;
                m_EffectTweenA.duration = 0.25f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                break;
            case _MAINTALKDATA_.Effect.FULL_BLACK_THEN_ALPHA_OUT:
                m_Effect.color = Color.black;
                m_EffectTweenA.from = 1f;
                m_EffectTweenA.to = 0f;
                m_EffectTweenA.duration = 0.25f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                break;
            // Fades the overlay to opaque white over 1 s. If the first next record exists and uses
            // a different non-NULL background, that background is drawn while the screen is
            // covered. After 0.5 s more it fades out over 1 s, and taps are accepted as soon as
            // the fade-out starts.
            case _MAINTALKDATA_.Effect.FULL_WHITE_ALPHA_IN_AND_OUT:
                m_Effect.color = Color.white;
                m_EffectTweenA.from = 0f;
                m_EffectTweenA.to = 1f;
                m_EffectTweenA.duration = 1f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                yield return new WaitForSeconds(1.0f);
                if (m_TalkData.uNext.Length > 0 && m_TalkData.uNext[0] > 0)
                {
                    _MAINTALKDATA_ NextDialog = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(m_TalkData.uNext[0]);
                    if (NextDialog != null && NextDialog.cBGPic != m_TalkData.cBGPic && NextDialog.cBGPic != _MAINTALKDATA_.MapBGType.NULL)
                    {
                        SetTalkBG(NextDialog.cBGPic, m_BG);
                    }
                }
                yield return new WaitForSeconds(0.5f);
                m_EffectTweenA.from = 1f;
                m_EffectTweenA.to = 0f;
                m_EffectTweenA.duration = 1f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                break;
            // Black version of the fade in and out: the same timing and the same early swap to the
            // next record's background.
            case _MAINTALKDATA_.Effect.FULL_BLACK_ALPHA_IN_AND_OUT:
                m_Effect.color = Color.black;
                m_EffectTweenA.from = 0f;
                m_EffectTweenA.to = 1f;
                m_EffectTweenA.duration = 1f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                yield return new WaitForSeconds(1.0f);
                if (m_TalkData.uNext.Length > 0 && m_TalkData.uNext[0] > 0)
                {
                    _MAINTALKDATA_ NextDialog = _GAMEDATA_<uint, _MAINTALKDATA_>.GetData(m_TalkData.uNext[0]);
                    if (NextDialog != null && NextDialog.cBGPic != m_TalkData.cBGPic && NextDialog.cBGPic != _MAINTALKDATA_.MapBGType.NULL)
                    {
                        SetTalkBG(NextDialog.cBGPic, m_BG);
                    }
                }
                yield return new WaitForSeconds(0.5f);
                
                m_EffectTweenA.from = 1f;
                m_EffectTweenA.to = 0f;
                m_EffectTweenA.duration = 1f;
                m_EffectTweenA.Reset();
                m_EffectTweenA.Play(true);
                break;
        }
        m_bShowing = false;
    }

    /// <summary>
    /// Maps a background type to a sprite in one of three TALK_BG atlases. BLACK clears the sprite.
    /// NULL, and any type not listed here, leaves the current background unchanged.
    /// </summary>
    private void SetTalkBG(_MAINTALKDATA_.MapBGType mapType, UISprite background)
    {
        switch (mapType)
        {
            case _MAINTALKDATA_.MapBGType.NULL:	
                break;
            case _MAINTALKDATA_.MapBGType.BLACK:	
                background.atlas = null;
                background.spriteName = string.Empty;
                break;
            case _MAINTALKDATA_.MapBGType.SAKURA:	
                background.SetIconEx("01", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.OUT_DUSK:	
                background.SetIconEx("02", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.WATERFALL:		
                background.SetIconEx("03", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.RIFT_VALLEY:	
                background.SetIconEx("05", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.GROUND:		
                background.SetIconEx("06", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.SNOW_MOUNTAIN:		
                background.SetIconEx("07", "talk_bg_01", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.CAVE_EVENING:		
                background.SetIconEx("08", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.ALTAR:		
                background.SetIconEx("09", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.CAVE_NOON:		
                background.SetIconEx("10", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.DESERT:		
                background.SetIconEx("11", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.SEASIDE:		
                background.SetIconEx("12", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.ROOM_IN:		
                background.SetIconEx("13", "talk_bg_02", "ResDATA/TALK_BG/", false, true);
                break;
            case _MAINTALKDATA_.MapBGType.FESTIVAL:		
                background.SetIconEx("14", "talk_bg_03", "ResDATA/TALK_BG/", false, true);
                break;
        }
    }

}
