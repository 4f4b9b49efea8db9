/*
 * Shows the available draw-card schedules as a three-slot carousel with a page-indicator row of
 * checkboxes. Below it, a log of recently drawn heroes is shown for the centered schedule. SetData
 * or RefreshData filters the server's schedule list into m_DrawcardDataEx, which is keyed by
 * consecutive slot numbers. ResetObjData maps the selected key and its two wrap-around neighbours
 * onto the three DrawCardObj slots. Drags and the next/previous buttons move the slots through
 * OnDrag, and BackToPoint snaps them back. The static GetPic coroutine downloads banner textures
 * into a shared cache before it asks MainScreen to open the window.
 */
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.Linq;
using TELRELIN;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;
public class DrawCardWnd_New : GeneralWnd<DrawCardWnd_New>
{
	public enum OpenType : byte
	{
		NotClose = 0,
		CloseWnd = 1,
		CloseActivityWnd = 2,
		CloseMeltingPotWnd = 3,
		CloseShopStreetWnd = 4
	}

	/// <summary>
	/// Banner textures shared by every instance, keyed by banner picture id; a 1x1 texture marks an
	/// id whose download has not succeeded.
	/// </summary>
	public static Dictionary<int, Texture2D> g_PicURLDic = new Dictionary<int, Texture2D>();

	/// <summary>
	/// Cleared while GetPic downloads banners and set again once the download pass finishes.
	/// </summary>
	public static bool g_PicReady = false;

	private const int m_nMovePos = 720;

	public static DrawCardWnd_New.OpenType g_OpenType = DrawCardWnd_New.OpenType.NotClose;

	/// <summary>
	/// Schedule id to centre on when the list is built; if no kept schedule matches, key 0 is
	/// centred.
	/// </summary>
	public static int g_CenterIndex = 0;

	/// <summary>
	/// Hero log entries currently in the log grid; cleared whenever the log is rebuilt.
	/// </summary>
	private List<DrawCardHeroObj> m_HeroViewList = new List<DrawCardHeroObj>();

	/// <summary>
	/// Rest positions of the left, centre and right slots, 720 apart; the centre sits one unit
	/// further toward negative z.
	/// </summary>
	private Vector3[] m_EventTitlePos = new Vector3[]
	{
		new Vector3(-720f, 0f, -9f),
		new Vector3(0f, 0f, -10f),
		new Vector3(720f, 0f, -9f)
	};

	private const float TITLE_INTEVAL = 720f;

	/// <summary>
	/// Rest scales matching m_EventTitlePos: side slots at 0.8, centre at full size.
	/// </summary>
	private Vector3[] m_StoneScale = new Vector3[]
	{
		new Vector3(0.8f, 0.8f, 1f),
		new Vector3(1f, 1f, 1f),
		new Vector3(0.8f, 0.8f, 1f)
	};

	/// <summary>
	/// Filtered schedules keyed 0..Count-1 with no gaps, so modulo arithmetic on a key always
	/// yields another valid key.
	/// </summary>
	private Dictionary<int, DRAWCARD_DATA_EX> m_DrawcardDataEx = new Dictionary<int, DRAWCARD_DATA_EX>();

	public TweenPosition m_BambooCurtain;

	public DrawHeroMenuWnd m_DrawHeroMenuWnd;

	public DrawItemMenuWnd m_DrawItemMenuWnd;

	public DrawCardAnim m_DrawCardAnim;

	public DrawItemAnim m_DrawItemAnim;

	public UISprite m_PickUp;

	public GameObject m_DrawCardArea;

	public DrawCardObj[] m_DrawCardObjs;

	public GameObject m_DrawCardLogWnd;

	public GameObject m_NextBtn;

	public GameObject m_PresBtn;

	public UIGrid m_CheckBoxArea;

	public UIGrid m_DrawCardLogGrid;

	public UIPanel m_DrawCardLogPanel;

	public UICheckbox[] m_CheckBoxs;

	public bool b_GiveGift;

	/// <summary>
	/// Committed key of the centred schedule, used by ResetObjData, BackToPoint and the draw
	/// responses.
	/// </summary>
	private int m_select;

	/// <summary>
	/// Key currently shown in the centre during a drag, taken from whole titles already passed.
	/// </summary>
	private int m_nSelectInMoving;

	/// <summary>
	/// Key nearest the centre during a drag, using a rounded title count; it becomes m_select on
	/// release.
	/// </summary>
	private int m_nChildWndSelect;

	/// <summary>
	/// Accumulated horizontal drag since the last press, already scaled by 1.5.
	/// </summary>
	private float m_fTotalMoveX;

	/// <summary>
	/// Item id from the last draw response, passed to the gift window.
	/// </summary>
	private uint m_giveItemID;

	/// <summary>
	/// Set by any drag so that release rebuilds the log only when the carousel actually moved.
	/// </summary>
	private bool bDrag = false;

	private void Awake()
	{
		UIEventListener.Get(this.m_DrawCardArea).onDrag += new UIEventListener.VectorDelegate(this.DragContent);
		UIEventListener.Get(this.m_DrawCardArea).onPress += new UIEventListener.BoolDelegate(this.PressContent);
		UIEventListener.Get(this.m_NextBtn).onClick += new UIEventListener.VoidDelegate(this.NextContent);
		UIEventListener.Get(this.m_PresBtn).onClick += new UIEventListener.VoidDelegate(this.PresContent);
		// Three slot objects are created once here and then only get new data, so the carousel
		// never holds more than three, whatever the schedule count.
		this.m_DrawCardObjs = new DrawCardObj[3];
		for (int i = 0; i < 3; i++)
		{
			DrawCardObj drawCardObj = GData.dataLoadManager.LoadObject("DrawCardObj", "ResGUI/ShopWnd/").GetComponent<DrawCardObj>();
			drawCardObj.transform.parent = this.m_DrawCardArea.transform;
			drawCardObj.transform.localPosition = this.m_EventTitlePos[i];
			this.m_DrawCardObjs[i] = drawCardObj;
			drawCardObj.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Rebuilds the carousel from a fresh server list and centres it on the schedule whose id
	/// equals g_CenterIndex.
	/// </summary>
	public void SetData(M2C_GetDrawcardSchedule protocol)
	{
		GData.soundManager.PlayBgm("02_summon_take01", "ResDATA/BGM", false);
		this.m_DrawcardDataEx.Clear();
		int slot = 0;
		int centerIdx = 0;
		for (int i = 0; i < protocol.drawcardDatas.Length; i++)
		{
			// Until the INITED_DRAWCARD new-hand flag is set, only schedules of draw type 0 are
			// kept.
			if (!GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.INITED_DRAWCARD) && protocol.drawcardDatas[i].drawcardSchedule.drawType != 0)
			{
				continue;
			}
			if (!this.m_DrawcardDataEx.ContainsKey(slot))
			{
				// A recruit or RESIENT-type schedule is dropped when both its single-draw and
				// ten-draw limits are either 0 or already reached by the recorded draw counts.
				// Example: onedrawLimit 5 with 5 draws and tendrawLimit 0 is dropped; onedrawLimit
				// 5 with 4 draws is kept.
				if ((CalculationsData.WhatToDraw(protocol.drawcardDatas[i].drawcardSchedule.drawType) == CalculationsData.RECRUIT_TYPE || CalculationsData.WhatToDraw(protocol.drawcardDatas[i].drawcardSchedule.drawType) == CalculationsData.RESIENT_TYPE) && (protocol.drawcardDatas[i].drawcardSchedule.onedrawLimit == 0 || (protocol.drawcardDatas[i].drawcardSchedule.onedrawLimit > 0 && protocol.drawcardDatas[i].drawcardSchedule.onedrawLimit <= protocol.drawcardDatas[i].dbDrawcardLimit.onedrawTimes)) && (protocol.drawcardDatas[i].drawcardSchedule.tendrawLimit == 0 || (protocol.drawcardDatas[i].drawcardSchedule.tendrawLimit > 0 && protocol.drawcardDatas[i].drawcardSchedule.tendrawLimit <= protocol.drawcardDatas[i].dbDrawcardLimit.tendrawTimes)))
				{
					continue;
				}
				this.m_DrawcardDataEx.Add(slot, protocol.drawcardDatas[i]);
				if (protocol.drawcardDatas[i].drawcardSchedule.id == DrawCardWnd_New.g_CenterIndex)
				{
					centerIdx = slot;
				}
				slot++;
			}
		}
		// With no schedule left, a message is shown and the main window opens; the checkboxes and
		// slots are left as they were.
		if (this.m_DrawcardDataEx.Count == 0)
		{
			GData.ShowMsgAndOpenMainWnd(_STRINGDATA_.GetString(5323u));
			return;
		}
		// Old indicators are destroyed immediately, not at frame end, so the grid's Reposition
		// below does not count them.
		if (this.m_CheckBoxs.Length > 0)
		{
			for (int j = 0; j < this.m_CheckBoxs.Length; j++)
			{
				UnityEngine.Object.DestroyImmediate(this.m_CheckBoxs[j].gameObject);
			}
		}
		List<UICheckbox> checkBoxes = new List<UICheckbox>();
		for (int k = 0; k < this.m_DrawcardDataEx.Count; k++)
		{
			UICheckbox checkBox = GData.dataLoadManager.LoadObject("CheckBox", "ResGUI/ShopWnd/").GetComponent<UICheckbox>();
			checkBox.transform.parent = this.m_CheckBoxArea.transform;
			checkBox.transform.localPosition = Vector3.zero;
			// The name is zero-padded to nine digits, such as 3 becoming "000000003", so name
			// order matches index order.
			checkBox.gameObject.name = k.ToString("00000000#");
			checkBox.gameObject.SetActive(true);
			checkBoxes.Add(checkBox);
		}
		this.m_CheckBoxs = checkBoxes.ToArray();
		// The indicator row is shifted left by 25 per extra schedule, for example x = -50 for
		// three schedules.
		this.m_CheckBoxArea.transform.localPosition = new Vector3((this.m_DrawcardDataEx.Count - 1) * -25, this.m_CheckBoxArea.transform.localPosition.y, this.m_CheckBoxArea.transform.localPosition.z);
		this.m_CheckBoxArea.Reposition();
		this.m_select = centerIdx;
		this.ResetObjData(this.m_select);
		this.ShowDrawCardLog();
	}

	/// <summary>
	/// Reloads the three slots from the current data without refiltering or moving the selection.
	/// </summary>
	public void RefreshDataByReset()
	{
		this.ResetObjData(this.m_select);
	}

	/// <summary>
	/// Drops the currently centred schedule, renumbers the rest through the same filter as SetData
	/// and rebuilds the indicators and log.
	/// </summary>
	public void RefreshData()
	{
		this.m_DrawcardDataEx.Remove(this.m_select);
		// Values are copied out before Clear because the dictionary is refilled under new
		// consecutive keys.
		DRAWCARD_DATA_EX[] drawcardDatas = this.m_DrawcardDataEx.Values.ToArray();
		this.m_DrawcardDataEx.Clear();
		int slot = 0;
		int centerIdx = 0;
		for (int i = 0; i < drawcardDatas.Length; i++)
		{
			if (!GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.INITED_DRAWCARD) && drawcardDatas[i].drawcardSchedule.drawType != 0)
			{
				continue;
			}
			if (!this.m_DrawcardDataEx.ContainsKey(slot))
			{
				if ((CalculationsData.WhatToDraw(drawcardDatas[i].drawcardSchedule.drawType) == CalculationsData.RECRUIT_TYPE || CalculationsData.WhatToDraw(drawcardDatas[i].drawcardSchedule.drawType) == CalculationsData.RESIENT_TYPE) && (drawcardDatas[i].drawcardSchedule.onedrawLimit == 0 || (drawcardDatas[i].drawcardSchedule.onedrawLimit > 0 && drawcardDatas[i].drawcardSchedule.onedrawLimit <= drawcardDatas[i].dbDrawcardLimit.onedrawTimes)) && (drawcardDatas[i].drawcardSchedule.tendrawLimit == 0 || (drawcardDatas[i].drawcardSchedule.tendrawLimit > 0 && drawcardDatas[i].drawcardSchedule.tendrawLimit <= drawcardDatas[i].dbDrawcardLimit.tendrawTimes)))
				{
					continue;
				}
				this.m_DrawcardDataEx.Add(slot, drawcardDatas[i]);
				if (drawcardDatas[i].drawcardSchedule.id == DrawCardWnd_New.g_CenterIndex)
				{
					centerIdx = slot;
				}
				slot++;
			}
		}
		if (this.m_DrawcardDataEx.Count == 0)
		{
			GData.ShowMsgAndOpenMainWnd(_STRINGDATA_.GetString(5323u));
			return;
		}
		if (this.m_CheckBoxs.Length > 0)
		{
			for (int j = 0; j < this.m_CheckBoxs.Length; j++)
			{
				UnityEngine.Object.DestroyImmediate(this.m_CheckBoxs[j].gameObject);
			}
		}
		List<UICheckbox> checkBoxes = new List<UICheckbox>();
		for (int k = 0; k < this.m_DrawcardDataEx.Count; k++)
		{
			UICheckbox checkBox = GData.dataLoadManager.LoadObject("CheckBox", "ResGUI/ShopWnd/").GetComponent<UICheckbox>();
			checkBox.transform.parent = this.m_CheckBoxArea.transform;
			checkBox.transform.localPosition = Vector3.zero;
			checkBox.gameObject.name = k.ToString("00000000#");
			checkBox.gameObject.SetActive(true);
			checkBoxes.Add(checkBox);
		}
		this.m_CheckBoxs = checkBoxes.ToArray();
		this.m_CheckBoxArea.transform.localPosition = new Vector3((this.m_DrawcardDataEx.Count - 1) * -25, this.m_CheckBoxArea.transform.localPosition.y, this.m_CheckBoxArea.transform.localPosition.z);
		this.m_CheckBoxArea.Reposition();
		this.m_select = centerIdx;
		this.ResetObjData(this.m_select);
		this.ShowDrawCardLog();
	}

	/// <summary>
	/// Downloads banner textures when any schedule's banner is missing or only a placeholder, and
	/// then always opens the draw-card window with the same protocol.
	/// </summary>
	public static IEnumerator GetPic(M2C_GetDrawcardSchedule protocol)
	{
		bool needRefesh = false;
		foreach (DRAWCARD_DATA_EX data in protocol.drawcardDatas)
		{
			Texture2D source;
			if (DrawCardWnd_New.g_PicURLDic.TryGetValue(data.drawcardSchedule.bannerPicId, out source))
			{
				// A 1x1 texture is the placeholder left by a failed or pending download, so it
				// counts as missing.
				if (source.width == 1 && source.height == 1)
				{
					needRefesh = true;
				}
			}
			else
			{
				needRefesh = true;
			}
		}
		if (needRefesh)
		{
			TELRELIN.NetworkTasks.NetworkTask.ShowConnectingObject(60f);
			// The whole cache is rebuilt, not just the missing ids, so each banner listed in this
			// protocol is fetched again.
			DrawCardWnd_New.g_PicURLDic.Clear();
			DrawCardWnd_New.g_PicReady = false;
			foreach (DRAWCARD_DATA_EX data in protocol.drawcardDatas)
			{
				if (data.drawcardSchedule.bannerPicId >= 0)
				{
					// Placeholders are inserted first so the cache holds every non-negative id
					// even if its download fails.
					DrawCardWnd_New.g_PicURLDic[data.drawcardSchedule.bannerPicId] = new Texture2D(1, 1);
				}
			}
			// Keys are copied to a list because the loop writes into the dictionary it enumerates.
			foreach (int picId in DrawCardWnd_New.g_PicURLDic.Keys.ToList())
			{
				string url = GData.wwwResLoader.URL + "AnnouncePic/" + picId.ToString() + ".jpg";
				WWW www = new WWW(url);
				yield return www;
				// On error the 1x1 placeholder stays, so the next GetPic call downloads again.
				if (www.error == null)
				{
					DrawCardWnd_New.g_PicURLDic[picId] = www.texture;
				}
				www.Dispose();
			}
			DrawCardWnd_New.g_PicReady = true;
			TELRELIN.NetworkTasks.NetworkTask.DestroyConnectingObject();
		}
		// Runs whether or not a download happened, after the connecting indicator is removed.
		MainScreen.self.OpenDrawCardWndNew(protocol);
		yield break;
	}

	/// <summary>
	/// Shows key nCenter in the middle slot and its wrap-around neighbours on either side, then
	/// checks only the matching indicator.
	/// </summary>
	private void ResetObjData(int nCenter)
	{
		// Example with 4 schedules and nCenter 0: left is 3 and right is 1. With one schedule, all
		// three slots show key 0.
		int leftIndex = (nCenter - 1 + this.m_DrawcardDataEx.Count) % this.m_DrawcardDataEx.Count;
		int rightIndex = (nCenter + 1 + this.m_DrawcardDataEx.Count) % this.m_DrawcardDataEx.Count;
		this.m_DrawCardObjs[0].SetData(this.m_DrawcardDataEx[leftIndex]);
		this.m_DrawCardObjs[1].SetData(this.m_DrawcardDataEx[nCenter]);
		this.m_DrawCardObjs[2].SetData(this.m_DrawcardDataEx[rightIndex]);
		for (int i = 0; i < this.m_CheckBoxs.Length; i++)
		{
			if (i == nCenter)
			{
				this.m_CheckBoxs[i].isChecked = true;
			}
			else if (i != nCenter)
			{
				this.m_CheckBoxs[i].isChecked = false;
			}
		}
	}

	/// <summary>
	/// Turns every logged hero to face 180 degrees when bleft is true and 0 otherwise, and switches
	/// its animation frames to the "r-" prefix.
	/// </summary>
	public void LogDragContent(bool bleft)
	{
		foreach (DrawCardHeroObj heroView in this.m_HeroViewList)
		{
			heroView.m_HeroAni.gameObject.transform.rotation = Quaternion.Euler(new Vector3(0f, (!bleft) ? 0 : 180, 0f));
			string charaSDPicID = GData.PlayerParams.GetCharaSDPicID(heroView.m_HeroData.uXID, heroView.m_HeroData.IsAwakeSDSet());
			heroView.m_HeroAni.namePrefix = charaSDPicID + "r-";
			heroView.m_HeroPic.MakePixelPerfect();
		}
	}

	/// <summary>
	/// Switches every logged hero's animation frames to the "w-" prefix, leaving rotation
	/// unchanged.
	/// </summary>
	public void LogPressContent()
	{
		foreach (DrawCardHeroObj heroView in this.m_HeroViewList)
		{
			string charaSDPicID = GData.PlayerParams.GetCharaSDPicID(heroView.m_HeroData.uXID, heroView.m_HeroData.IsAwakeSDSet());
			heroView.m_HeroAni.namePrefix = charaSDPicID + "w-";
			heroView.m_HeroPic.MakePixelPerfect();
		}
	}

	private void DragContent(GameObject go, Vector2 delta)
	{
		this.bDrag = true;
		this.OnDrag(delta);
	}

	/// <summary>
	/// Press starts a drag from the committed selection. Release commits the nearest key, snaps the
	/// slots and rebuilds the log if anything moved.
	/// </summary>
	private void PressContent(GameObject go, bool state)
	{
		if (state)
		{
			this.m_fTotalMoveX = 0f;
			this.m_nSelectInMoving = this.m_select;
			this.m_nChildWndSelect = this.m_select;
		}
		else
		{
			this.m_select = this.m_nChildWndSelect;
			base.StartCoroutine("BackToPoint");
			if (this.bDrag)
			{
				this.ShowDrawCardLog();
				this.bDrag = false;
			}
		}
	}

	/// <summary>
	/// Simulates a one-step drag left and release. The offset -360 becomes -540 after scaling,
	/// which is 0.75 of a title; that rounds to one title, so m_select moves to the next key.
	/// </summary>
	private void NextContent(GameObject go)
	{
		this.m_fTotalMoveX = 0f;
		this.m_nSelectInMoving = this.m_select;
		this.m_nChildWndSelect = this.m_select;
		this.OnDrag(new Vector2(-360f, 0f));
		this.m_select = this.m_nChildWndSelect;
		base.StartCoroutine("BackToPoint");
		this.ShowDrawCardLog();
	}

	/// <summary>
	/// Mirror of NextContent: +540 after scaling rounds to one title to the right, so m_select
	/// moves to the previous key.
	/// </summary>
	private void PresContent(GameObject go)
	{
		this.m_fTotalMoveX = 0f;
		this.m_nSelectInMoving = this.m_select;
		this.m_nChildWndSelect = this.m_select;
		this.OnDrag(new Vector2(360f, 0f));
		this.m_select = this.m_nChildWndSelect;
		base.StartCoroutine("BackToPoint");
		this.ShowDrawCardLog();
	}

	/// <summary>
	/// Moves the three slots by the accumulated drag. Whenever a whole title has been passed, it
	/// reloads their data around the new centre, so three objects appear to scroll an endless
	/// strip.
	/// </summary>
	private void OnDrag(Vector2 delta)
	{
		// The log is hidden and the curtain plays back quickly during any movement;
		// ShowDrawCardLog reopens them later.
		this.m_DrawCardLogWnd.gameObject.SetActive(false);
		this.m_BambooCurtain.duration = 0.1f;
		this.m_BambooCurtain.Play(false);
		this.m_fTotalMoveX += delta.x * 1.5f;
		// Fraction of the current title travelled, between 0 and 1. C# % keeps the sign, so -540 %
		// 720 is -540 and the absolute value gives 0.75.
		float moveRatio = Mathf.Abs(this.m_fTotalMoveX % TITLE_INTEVAL / TITLE_INTEVAL);
		// Signed number of titles travelled, wrapped by the schedule count. Example: +800 with 3
		// schedules gives about +1.11.
		float movedTitles = Mathf.Abs(this.m_fTotalMoveX) / TITLE_INTEVAL % (float)this.m_DrawcardDataEx.Count * ((this.m_fTotalMoveX >= 0f) ? 1f : -1f);
		// Truncation counts only titles fully passed. With +800 and m_select 1 this gives key 0,
		// while -540 leaves the key unchanged.
		int passedSelect = (this.m_select - (int)movedTitles + this.m_DrawcardDataEx.Count) % this.m_DrawcardDataEx.Count;
		int nearestSelect = (this.m_select - Mathf.RoundToInt(movedTitles) + this.m_DrawcardDataEx.Count) % this.m_DrawcardDataEx.Count;
		for (int i = 0; i < this.m_DrawCardObjs.Length; i++)
		{
			// A rightward total offsets each slot in x and lerps its y, z and scale toward the
			// slot on its right, wrapping from slot 2 to slot 0. A leftward total lerps toward the
			// left neighbour instead.
			if (this.m_fTotalMoveX >= 0f)
			{
				int nextSlot = (i + 1 + this.m_DrawCardObjs.Length) % this.m_DrawCardObjs.Length;
				this.m_DrawCardObjs[i].transform.localPosition = this.m_EventTitlePos[i] + new Vector3(this.m_fTotalMoveX % TITLE_INTEVAL, (this.m_EventTitlePos[nextSlot].y - this.m_EventTitlePos[i].y) * moveRatio, (this.m_EventTitlePos[nextSlot].z - this.m_EventTitlePos[i].z) * moveRatio);
				this.m_DrawCardObjs[i].transform.localScale = Vector3.Lerp(this.m_StoneScale[i], this.m_StoneScale[nextSlot], moveRatio);
			}
			else
			{
				int prevSlot = (i - 1 + this.m_DrawCardObjs.Length) % this.m_DrawCardObjs.Length;
				this.m_DrawCardObjs[i].transform.localPosition = this.m_EventTitlePos[i] + new Vector3(this.m_fTotalMoveX % TITLE_INTEVAL, (this.m_EventTitlePos[prevSlot].y - this.m_EventTitlePos[i].y) * moveRatio, (this.m_EventTitlePos[prevSlot].z - this.m_EventTitlePos[i].z) * moveRatio);
				this.m_DrawCardObjs[i].transform.localScale = Vector3.Lerp(this.m_StoneScale[i], this.m_StoneScale[prevSlot], moveRatio);
			}
		}
		if (this.m_nChildWndSelect != nearestSelect)
		{
			this.m_nChildWndSelect = nearestSelect;
		}
		// After a full title is passed, the x offset wraps back by 720 while the data shifts by
		// one key, so the strip looks continuous.
		if (this.m_nSelectInMoving != passedSelect)
		{
			this.m_nSelectInMoving = passedSelect;
			this.ResetObjData(this.m_nSelectInMoving);
		}
	}

	/// <summary>
	/// Puts every slot back at its rest position and scale and reloads data around m_select;
	/// nothing waits, so it completes inside the StartCoroutine call.
	/// </summary>
	private IEnumerator BackToPoint()
	{
		for (int i = 0; i < this.m_DrawCardObjs.Length; i++)
		{
			this.m_DrawCardObjs[i].transform.localPosition = this.m_EventTitlePos[i];
			this.m_DrawCardObjs[i].transform.localScale = this.m_StoneScale[i];
		}
		this.ResetObjData(this.m_select);
		yield break;
	}

	/// <summary>
	/// Rebuilds the hero log for the centre slot, stopping any rebuild still in progress.
	/// </summary>
	public void ShowDrawCardLog()
	{
		// Stopping by name works because the coroutine is always started by name.
		base.StopCoroutine("CreateDrawCardHeroObj");
		if (this.m_DrawCardLogGrid.transform.childCount != 0)
		{
			for (int i = 0; i < this.m_DrawCardLogGrid.transform.childCount; i++)
			{
				UnityEngine.Object.Destroy(this.m_DrawCardLogGrid.transform.GetChild(i).gameObject);
			}
			// Destroy only takes effect at frame end, so the children are detached now to keep
			// them out of the grid's child count and layout.
			this.m_DrawCardLogGrid.gameObject.transform.DetachChildren();
			this.m_HeroViewList.Clear();
		}
		// Without the INITED_DRAWCARD flag the log stays empty.
		if (GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.INITED_DRAWCARD))
		{
			base.StartCoroutine("CreateDrawCardHeroObj");
		}
	}

	/// <summary>
	/// Fills the log grid one hero at a time from the centre schedule's draw log. Each entry waits
	/// for its picture, and at the end the list scrolls to the start and the curtain opens.
	/// </summary>
	private IEnumerator CreateDrawCardHeroObj()
	{
		this.m_PickUp.gameObject.SetActive(GData.CheckCountry_JP());
		// Reads the schedule held by the centre slot, so ResetObjData must have run for the
		// current selection first.
		DrawCardLog[] drawCardLogs = this.m_DrawCardObjs[1].m_DrawcardDataEx.drawcardLog;
		if (drawCardLogs.Length > 0)
		{
			this.m_DrawCardLogWnd.gameObject.SetActive(true);
			// For special-recruit schedules this maps hero id to remaining count: the base count
			// minus the drawn count. Every hero in nDrawTimes must also appear in nBaseLastTimes,
			// or the lookup throws.
			Dictionary<uint, int> lastTimes = new Dictionary<uint, int>();
			if (CalculationsData.WhatToDraw(this.m_DrawCardObjs[1].m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.SPECIAL_REC_TYPE)
			{
				DB_SPDRAW_CARD_DATA dbSpDrawcardData = this.m_DrawCardObjs[1].m_DrawcardDataEx.dbSpDrawcardData;
				foreach (HeroStatus baseStatus in dbSpDrawcardData.nBaseLastTimes)
				{
					lastTimes[baseStatus.uHeroID] = baseStatus.nLastTimes;
				}
				foreach (HeroStatus drawnStatus in dbSpDrawcardData.nDrawTimes)
				{
					lastTimes[drawnStatus.uHeroID] = lastTimes[drawnStatus.uHeroID] - drawnStatus.nLastTimes;
				}
			}
			int i = 0;
			foreach (DrawCardLog drawCardLog in drawCardLogs)
			{
				DrawCardHeroObj drawCardHeroObj = DrawCardHeroObj.Create(this.m_DrawCardLogGrid.transform);
				DB_HERO_DATA hero_data = new DB_HERO_DATA
				{
					uXID = drawCardLog.xid,
					nLevel = 1
				};
				drawCardHeroObj.setData(hero_data);
				drawCardHeroObj.m_HeroAni.enabled = true;
				drawCardHeroObj.name = i.ToString("00000000#");
				i++;
				if (!GData.CheckCountry_JP())
				{
					drawCardHeroObj.m_HeroName.text = drawCardLog.playerName;
				}
				// Remaining counts show only in the JP region on special-recruit schedules, and
				// each logged xid must then be a key of lastTimes; elsewhere the player name is
				// shown instead.
				if (GData.CheckCountry_JP() && CalculationsData.WhatToDraw(this.m_DrawCardObjs[1].m_DrawcardDataEx.drawcardSchedule.drawType) == CalculationsData.SPECIAL_REC_TYPE)
				{
					drawCardHeroObj.m_LastTime.text = "x" + lastTimes[hero_data.uXID].ToString();
					// The count's background grows with the label: a label 40 units wide gives a
					// background 70 by 34.
					int lastTimeWidth = (int)(drawCardHeroObj.m_LastTime.relativeSize.x * drawCardHeroObj.m_LastTime.transform.localScale.x);
					drawCardHeroObj.m_LastTimeBG.transform.localScale = new Vector3(30 + lastTimeWidth, 34f, 1f);
				}
				else
				{
					drawCardHeroObj.m_LastTimeObj.SetActive(false);
				}
				this.m_HeroViewList.Add(drawCardHeroObj);
				// The next entry is not created until this one reports its picture ready, checked
				// once per frame.
				while (!drawCardHeroObj.m_PicReady)
				{
					yield return new WaitForEndOfFrame();
				}
			}
			this.m_DrawCardLogGrid.Reposition();
			// The panel and its clip x are both reset to 0, which scrolls the log back to its
			// first entry.
			this.m_DrawCardLogPanel.transform.localPosition = new Vector3(0f, this.m_DrawCardLogPanel.transform.localPosition.y, this.m_DrawCardLogPanel.transform.localPosition.z);
			this.m_DrawCardLogPanel.clipRange = new Vector4(0f, this.m_DrawCardLogPanel.clipRange.y, this.m_DrawCardLogPanel.clipRange.z, this.m_DrawCardLogPanel.clipRange.w);
			this.m_BambooCurtain.duration = 0.5f;
			this.m_BambooCurtain.Play(true);
		}
		else
		{
			this.m_DrawCardLogWnd.gameObject.SetActive(false);
		}
		yield break;
	}

	/// <summary>
	/// Creates the hero draw menu at most once; it stays until something else clears the reference.
	/// </summary>
	public void CreateDrawHeroMenuWnd(byte type)
	{
		if (this.m_DrawHeroMenuWnd == null)
		{
			this.m_DrawHeroMenuWnd = DrawHeroMenuWnd.CreateNew(base.transform, new Vector3(0f, 0f, -300f), type);
		}
	}

	/// <summary>
	/// Handles a hero draw result: it replaces any running draw animation, records gift data and
	/// updates the drawn schedule's counts.
	/// </summary>
	public void M2C_DrawCard(M2C_DrawCard protocol)
	{
		if (this.m_DrawCardAnim != null)
		{
			UnityEngine.Object.Destroy(this.m_DrawCardAnim.gameObject);
		}
		// Stored for OpenDrawCardGiftWnd, which opens the gift window only when this flag is set.
		this.b_GiveGift = protocol.IsGiveGift;
		this.m_giveItemID = protocol.GiveItemID;
		// The back-key entry for the animation is registered only for multi-hero results.
		if (protocol.dbHeroData.Length > 1)
		{
			MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.DRAW_CARD_WND, BackKeys.BackBtnType.DRAW_CARD_ANIM);
		}
		// The bottom menu stays blocked during the animation until the INITED_MAINFB flag is set;
		// CloseDrawAnim unblocks it.
		MainScreen.self.m_MenuBottoms.SetBlock(!GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.INITED_MAINFB), false);
		MainScreen.self.m_BackKeys.gameObject.SetActive(false);
		this.m_DrawCardAnim = DrawCardAnim.Create(base.transform, new Vector3(0f, 0f, -400f), protocol.dbHeroData, new DrawCardAnim.DisableAnimWndFunc(this.CloseDrawAnim));
		// The matching entry is updated in place, so the slot shows new counts at once. A schedule
		// whose limits are now used up stays listed until the next SetData or RefreshData.
		foreach (DRAWCARD_DATA_EX drawcardData in this.m_DrawcardDataEx.Values)
		{
			if (drawcardData.drawcardSchedule.id == protocol.dbDrawcardLimit.scheduleID)
			{
				drawcardData.dbDrawcardLimit = protocol.dbDrawcardLimit;
				this.ResetObjData(this.m_select);
				break;
			}
		}
	}

	/// <summary>
	/// Creates the item draw menu at most once, at the same depth as the hero menu.
	/// </summary>
	public void CreateDrawItemMenuWnd(byte type)
	{
		if (this.m_DrawItemMenuWnd == null)
		{
			this.m_DrawItemMenuWnd = DrawItemMenuWnd.Create(base.transform, new Vector3(0f, 0f, -300f), type);
		}
	}

	/// <summary>
	/// Item-draw counterpart of M2C_DrawCard. The bottom menu is always blocked, and the back-key
	/// entry is registered only when at least one item came back.
	/// </summary>
	public void M2C_DrawItem(M2C_DrawItem protocol)
	{
		if (this.m_DrawItemAnim != null)
		{
			UnityEngine.Object.Destroy(this.m_DrawItemAnim.gameObject);
		}
		this.b_GiveGift = protocol.IsGiveGift;
		this.m_giveItemID = protocol.GiveItemID;
		if (protocol.getItemList.Length > 0)
		{
			MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.DRAW_CARD_WND, BackKeys.BackBtnType.DRAW_ITEM_ANIM);
		}
		MainScreen.self.m_MenuBottoms.SetBlock(true, false);
		MainScreen.self.m_BackKeys.gameObject.SetActive(false);
		this.m_DrawItemAnim = DrawItemAnim.Create(base.transform, new Vector3(0f, 0f, -400f), protocol.getItemList, new DrawItemAnim.DisableAnimWndFunc(this.CloseDrawAnim));
		foreach (DRAWCARD_DATA_EX drawcardData in this.m_DrawcardDataEx.Values)
		{
			if (drawcardData.drawcardSchedule.id == protocol.dbDrawcardLimit.scheduleID)
			{
				drawcardData.dbDrawcardLimit = protocol.dbDrawcardLimit;
				this.ResetObjData(this.m_select);
				break;
			}
		}
	}

	/// <summary>
	/// Asks each of the three slots to refresh its draw-count display.
	/// </summary>
	public void UpdataDrawTimes()
	{
		for (int i = 0; i < this.m_DrawCardObjs.Length; i++)
		{
			this.m_DrawCardObjs[i].UpdatenPointDrawTimes();
		}
	}

	/// <summary>
	/// Opens the gift window in front of MainScreen at z -1300 with the item id from the last draw
	/// response, only when that response set the gift flag.
	/// </summary>
	public void OpenDrawCardGiftWnd()
	{
		if (this.b_GiveGift)
		{
			GeneralWnd<DrawCardGiftWnd>.Create("DrawCardGiftWnd", "ResGUI/ShopWnd/", false);
			GeneralWnd<DrawCardGiftWnd>.m_Self.transform.parent = MainScreen.self.transform;
			GeneralWnd<DrawCardGiftWnd>.m_Self.transform.localPosition = new Vector3(0f, 0f, -1300f);
			GeneralWnd<DrawCardGiftWnd>.m_Self.gameObject.SetActive(true);
			GeneralWnd<DrawCardGiftWnd>.m_Self.UpdateData(this.m_giveItemID);
		}
	}

	/// <summary>
	/// Callback passed to both draw animations; it reverses the menu block and the hidden back keys
	/// that M2C_DrawCard and M2C_DrawItem set.
	/// </summary>
	public void CloseDrawAnim()
	{
		MainScreen.self.m_MenuBottoms.SetBlock(false, false);
		MainScreen.self.m_BackKeys.gameObject.SetActive(true);
	}
}
