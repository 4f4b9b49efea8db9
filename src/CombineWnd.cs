/*
 * Runs the item-combine window. The main screen's category buttons set m_SelectType, and
 * ChoiceType lists the matching _COMBINEDATA_ entries as a grid or a detail list. Clicking an
 * entry stores its ID in m_ChoiceItemID and opens a CombineItemData popup. UpdateItemData then
 * fills the after-choice screen with materials, odds and cost. The hero view stores the chosen
 * hero in m_ChoiceHeroID through the CombineHeroData popup, and CombineOne/CombineTen check
 * materials and hero limits before CombineYes posts C2M_CombineItem. The three scrolling lists
 * create every entry up front but enable only the ones inside the clip area each LateUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class CombineWnd : GeneralWnd<CombineWnd>
{
    #region External Object
    /// <summary>
    /// The four screen roots switched by ChangeCombinType; after each switch exactly one of them is
    /// active, and CHOICEHERO and AFTERCHOICE both use m_CombineAfterChoice.
    /// </summary>
    public GameObject m_CombineItemView;
    public GameObject m_CombineMainScreen;

    public GameObject m_CombineAfterChoice;
    public GameObject m_CombineHeroView;

    public GameObject m_RuleBtn;
    #endregion
    /// <summary>
    /// Current screen, written only by ChangeCombinType.
    /// </summary>
    private CombineWnd.CombineType m_CombineType;
    [HideInInspector]
    public GameObject[] m_ItemBtns = new GameObject[9];
    [HideInInspector]
    public GameObject[] m_ItemChangeBtn = new GameObject[9];
    [HideInInspector]
    public uint m_ChoiceHeroID;
    [HideInInspector]
    public uint m_ChoiceItemID;
    public UISprite m_PicMoonRabbit;
    public UISpriteAnimation m_AnimMoonRabbit;
    public GameObject m_HeromMoonRabbit;
    /// <summary>
    /// 1-based category; ChoiceType reads m_ItemType at m_SelectType - 1 and keeps entries whose
    /// cType equals it, so it must be in 1..9 before ChoiceType runs.
    /// </summary>
    private byte m_SelectType;

    #region [ItemView]
    public UIDraggablePanel m_ItemReset;
    public GameObject m_ItemListArea;
    /// <summary>
    /// Grid entries of the item view, stored by creation slot rather than by data index (slot 0
    /// holds indices 0, 20, 40, and so on).
    /// </summary>
    private List<CombineItemViewObj> m_ItemViewList = new List<CombineItemViewObj>();
    /// <summary>
    /// Material item IDs of the current recipe, refilled by UpdateItemData and emptied by
    /// ClearItemObjList.
    /// </summary>
    private List<uint> m_ItemObjList = new List<uint>();
    /// <summary>
    /// Material icons in m_Grid, destroyed and rebuilt on each UpdateItemData.
    /// </summary>
    private List<CombineItemObj> m_CombineItemObjList = new List<CombineItemObj>();
    private CombineItemViewObj m_ItemViewObjTarget;
    private CombineItemObj m_ItemTarget;
    /// <summary>
    /// Hero group ID whose animated sprite Start loads for the main screen.
    /// </summary>
    private uint m_MoonRabbitID = 11077;

    public GameObject m_CombineBtnList;
    public GameObject m_BlackBtn;
    public GameObject m_TipBtn;
    public UILabel m_TipLabel;
    public UISprite m_TitlePic;
    /// <summary>
    /// String IDs for the category title label, in SelectType order; ChoiceType reads entry
    /// m_SelectType - 1.
    /// </summary>
    private uint[] m_ItemType = new uint[]
    {
      8603,
      8642,
      8644,
      8643, 
      8606, 
      8608, 
      8605, 
      8607, 
      8611,
    };

    #region [ItemDetail]
    public UIDraggablePanel m_ItemDetailReset;
    public GameObject m_ItemDetailArea;
    /// <summary>
    /// Entries of the detail-mode list; only this list or m_ItemViewList holds objects at a time,
    /// because each rebuild destroys both.
    /// </summary>
    private List<ItemDetailObj> m_ItemDetailObjList = new List<ItemDetailObj>();
    private ItemDetailObj m_ItemDetailTarget;
    [HideInInspector]
    public byte m_SelectHeroType;
    [HideInInspector]
    public CombineWnd.WndType m_WndType;
    #endregion
    #endregion
    #region [AfterChoice]
    /// <summary>
    /// Tells UpdateItemData which dialog string to show: the one for choosing a hero or the one
    /// after a hero has been chosen.
    /// </summary>
    public enum ChoiceWndType
    {
        CHOICEHERO,
        AFTERCHOICE,
    }
    [HideInInspector]
    public CombineWnd.ChoiceWndType m_ChoiceType;
    public UISpriteAnimation m_AniChoiceHero;
    public UISprite m_PicChoiceHero;
    public UISprite m_CombineOnePic;
    public UISprite m_CombineTenPic;
    public UISprite m_Icon;
    public UISprite m_BallPic;
    [HideInInspector]
    public UILabel[] m_LabelStatus;
    public UILabel m_ItemComment;
    public UILabel m_Dialog;
    public UILabel m_ItemTitle;
    public UIGrid m_Grid;
    public GameObject m_CharInfo;
    public GameObject m_BtnInfo;
    public GameObject m_BtnChoice;
    public GameObject m_ItemObj;
    public GameObject m_ChoiceHeroObj;
    public GameObject m_CloadChoiceHero;
    public GameObject m_CombineOne;
    public GameObject m_CombineTen;
    public GameObject m_ChangeBtn;
    public GameObject m_BtnArea;

    /// <summary>
    /// Recipe loaded by UpdateItemData. The hero view, OnShowObj, BackToChoiceHero and the combine
    /// buttons all read its fields, so UpdateItemData must have loaded a recipe before any of them
    /// run.
    /// </summary>
    private _COMBINEDATA_ m_CombineItemData;
    public UILabel m_CombineOdds;
    public UILabel m_CostTotal;
    public UILabel m_CostTotal10;
    public UILabel m_LimitHeroName;

    public UILabel m_AppointHeroName;
    #endregion

    #region [HeroView]
    public GameObject m_HeroListArea;
    public UIDraggablePanel m_HeroReset;
    private List<CombineHeroObj> m_HeroViewList = new List<CombineHeroObj>();
    /// <summary>
    /// Group filter buttons; index plus one becomes m_SelectHeroType, so their order must match
    /// SortType (TC first).
    /// </summary>
    public GameObject[] HeroTypeBtns = new GameObject[5];
    public UILabel m_HeroCountLabel;    //英雄總數量

    public UILabel m_HeroType;
    public UISprite m_NowHeroGroupBG;
    public GameObject m_HeroSortBtn;
    public GameObject m_SortConditionWnd;
    public GameObject m_HeroViewBlackBtn;
    public UISprite m_HeroViewTitlePic;
    private CombineHeroObj m_HeroTarget;
    #endregion

    /// <summary>
    /// Mirrors the active state of m_CharInfo so OnInforShow can toggle it.
    /// </summary>
    private bool m_ShowHeroInfo;
    /// <summary>
    /// Display name of the recipe's appointed numerical value, built in UpdateItemData and inserted
    /// into the comment text.
    /// </summary>
    private string m_AppointNumericalName;

    /// <summary>
    /// Opens on the main screen, starts loading the animated sprite for m_MoonRabbitID, and
    /// registers the click handlers.
    /// </summary>
    private void Start()
    {
        m_CombineType = CombineWnd.CombineType.MAINSCREEN;
        this.ChangeCombinType(this.m_CombineType);
        // If the group or its hero data is missing, Start returns here, so m_WndType is not set
        // and none of the click handlers below are registered.
        _HEROGROUPDATA_ data = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(this.m_MoonRabbitID);
        if (data == null)
        {
            return;
        }
        _HERODATA_ hero = _GAMEDATA_<uint, _HERODATA_>.GetData(data.uHeroXID);
        if (hero == null)
        {
            return;
        }
        // The group ID is kept in the sprite's object name because SetPicActive reads it back from
        // there when the load finishes.
        this.m_PicMoonRabbit.gameObject.name = this.m_MoonRabbitID.ToString();
        // The first frame is "<uSDPicID>w-00"; SetPicActive later uses "<uSDPicID>w-" as the
        // animation prefix, so the frames must follow that naming.
        string picName = data.uSDPicID + "w-00";
        this.m_PicMoonRabbit.LoadAndSetIconExbyCharaSDPic(picName, data.pPicPath, new WWWResLoader.LoadResBack(this.SetPicActive), this.m_PicMoonRabbit, true, true);
        this.m_AnimMoonRabbit.enabled = true;
        this.m_WndType = CombineWnd.WndType.NORMAL;
        // These handlers are assigned with = rather than +=, which replaces any handler already on
        // the button.
        UIEventListener.Get(this.m_ChangeBtn).onClick = new UIEventListener.VoidDelegate(this.ChangeWndType);
        UIEventListener.Get(this.m_RuleBtn).onClick += new UIEventListener.VoidDelegate(this.OpenRuleWnd);
        UIEventListener.Get(this.m_TipBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.ChoiceItemType);
        UIEventListener.Get(this.m_BlackBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.CloseChoiceType);

        UIEventListener.Get(this.m_BtnChoice.gameObject).onClick += new UIEventListener.VoidDelegate(this.BackToChoiceHero);
        UIEventListener.Get(this.m_CombineOne.gameObject).onClick += new UIEventListener.VoidDelegate(this.CombineOne);
        UIEventListener.Get(this.m_CombineTen.gameObject).onClick += new UIEventListener.VoidDelegate(this.CombineTen);
        UIEventListener.Get(this.m_BtnInfo.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnInforShow);
        UIEventListener.Get(this.m_CloadChoiceHero.gameObject).onClick += new UIEventListener.VoidDelegate(this.ChangeView);
        UIEventListener.Get(this.m_ItemObj.gameObject).onClick += new UIEventListener.VoidDelegate(this.BackToChoiceItem);

        UIEventListener.Get(this.m_HeroSortBtn).onClick += new UIEventListener.VoidDelegate(this.OnShowObj);
        UIEventListener.Get(this.m_HeroViewBlackBtn).onClick = new UIEventListener.VoidDelegate(this.CloseSortConditionWnd);
        // Every filter button, category button and drop-down button shares one handler, which
        // finds the pressed button by its array index.
        GameObject[] heroTypeBtns = this.HeroTypeBtns;
        for (int i = 0; i < heroTypeBtns.Length; i++)
        {
            GameObject obj = heroTypeBtns[i];
            UIEventListener.Get(obj).onClick += new UIEventListener.VoidDelegate(this.SelectHeroType);
        }
        GameObject[] itemBtns = this.m_ItemBtns;
        for (int i = 0; i < itemBtns.Length; i++)
        {
            GameObject obj = itemBtns[i];
            UIEventListener.Get(obj).onClick += new UIEventListener.VoidDelegate(this.SelectCombineType);
        }

        GameObject[] changeBtns = this.m_ItemChangeBtn;
        for (int i = 0; i < changeBtns.Length; i++)
        {
            GameObject obj = changeBtns[i];
            UIEventListener.Get(obj).onClick += new UIEventListener.VoidDelegate(this.ChangeCombineType);
        }
    }
    /// <summary>
    /// Flips between grid and detail mode, then rebuilds the list for the current category.
    /// </summary>
    private void ChangeWndType(GameObject obj)
    {
        if (this.m_WndType == CombineWnd.WndType.NORMAL)
        {
            this.m_WndType = CombineWnd.WndType.DETAIL;
        }
        else if (this.m_WndType == CombineWnd.WndType.DETAIL)
        {
            this.m_WndType = CombineWnd.WndType.NORMAL;
        }
        this.ChoiceType();
    }
    /// <summary>
    /// Refreshes the visible entries of each scrolling list after the frame's dragging has moved
    /// it, but only for panels whose CheckVisibility flag is set.
    /// </summary>
    private void LateUpdate()
    {
        if (this.m_ItemReset.panel.CheckVisibility)
        {
            this.UpdateItemWidges();
        }
        if (this.m_HeroReset.panel.CheckVisibility)
        {
            this.UpdateHeroWidges();
        }
        if (this.m_ItemDetailReset.panel.CheckVisibility)
        {
            this.UpdateItemDetailWidges();
        }
    }
    /// <summary>
    /// Sends the combine request for count items. It sends nothing when no recipe is chosen, or
    /// when the recipe is limited to certain heroes and no hero is chosen.
    /// </summary>
    public void CombineYes(int count)
    {
        if (this.m_ChoiceItemID == 0u)
        {
            return;
        }
        // A non-empty uLimitCharID marks a recipe that needs a hero; in the rest of the window
        // this same test selects the limited-hero branches.
        if (this.m_CombineItemData.uLimitCharID.Length > 0 && this.m_ChoiceHeroID == 0u)
        {
            return;
        }
        NetworkTask.PostPacket(new C2M_CombineItem
        {
            ItemID = this.m_ChoiceItemID,
            HeroID = this.m_ChoiceHeroID,
            Num = count
        });
    }
    /// <summary>
    /// Switches screens: it stores the type, closes any open CombineHeroData popup, toggles the
    /// roots, and runs the refresh each screen needs.
    /// </summary>
    public void ChangeCombinType(CombineWnd.CombineType type)
    {
        this.m_CombineType = type;
        // The hero detail popup belongs only to the hero view, so it is closed on every screen
        // change.
        if (GeneralWnd<CombineHeroData>.m_Self != null)
        {
            GeneralWnd<CombineHeroData>.DestroyWnd();
        }
        switch (this.m_CombineType)
        {
            case CombineWnd.CombineType.MAINSCREEN:
                this.m_CombineItemView.SetActive(false);
                this.m_CombineAfterChoice.SetActive(false);
                this.m_CombineHeroView.SetActive(false);
                this.m_CombineMainScreen.SetActive(true);
                this.m_RuleBtn.SetActive(true);
                this.m_HeromMoonRabbit.SetActive(true);
                break;
            case CombineWnd.CombineType.ITEMVIEW:
                this.m_CombineMainScreen.SetActive(false);
                this.m_CombineAfterChoice.SetActive(false);
                this.m_CombineHeroView.SetActive(false);
                this.m_CombineItemView.SetActive(true);
                this.m_CombineBtnList.SetActive(false);
                this.m_HeromMoonRabbit.SetActive(false);
                this.m_RuleBtn.SetActive(false);
                // Rebuilds the list from m_SelectType and m_WndType, so a category must already be
                // selected.
                this.ChoiceType();
                if (GData.CheckCountry_JP())
                {
                    this.m_TitlePic.LoadAndSetIconExbyAtlas("item_menu_word_jp", "uiWordForJP", true);
                }
                else
                {
                    this.m_TitlePic.LoadAndSetIconExbyAtlas("item_menu_word", "uiWordForTW", true);
                }
                break;
            case CombineWnd.CombineType.CHOICEHERO:
                this.m_CombineItemView.SetActive(false);
                this.m_CombineMainScreen.SetActive(false);
                this.m_CombineAfterChoice.SetActive(true);
                this.m_CombineHeroView.SetActive(false);
                this.m_RuleBtn.SetActive(true);
                this.m_HeromMoonRabbit.SetActive(true);
                this.m_ChoiceHeroObj.SetActive(false);
                this.m_BtnArea.SetActive(false);
                // Before a hero is chosen, the prompt to choose one is shown and the hero sprite
                // and combine buttons stay hidden.
                this.m_CloadChoiceHero.SetActive(true);
                this.m_CharInfo.SetActive(false);
                this.m_ChoiceType = CombineWnd.ChoiceWndType.CHOICEHERO;
                this.UpdateItemData();
                break;
            case CombineWnd.CombineType.HEROVIEW:
                this.m_CombineItemView.SetActive(false);
                this.m_CombineMainScreen.SetActive(false);
                this.m_CombineAfterChoice.SetActive(false);
                this.m_CombineHeroView.SetActive(true);
                this.m_RuleBtn.SetActive(false);
                this.m_HeromMoonRabbit.SetActive(false);
                this.m_SortConditionWnd.SetActive(false);
                // Each time the hero view opens, the filter goes back to PL before GetHeroData
                // builds the list.
                this.m_SelectHeroType = (byte)CombineWnd.SortType.PL;
                if (GData.CheckCountry_JP())
                {
                    this.m_HeroViewTitlePic.LoadAndSetIconExbyAtlas("herolist_JP", "uiWordForJP", true);
                }
                else
                {
                    this.m_HeroViewTitlePic.LoadAndSetIconExbyAtlas("text_hero_list", "uiWordForTW", true);
                }
                this.GetHeroData();
                break;
            case CombineWnd.CombineType.AFTERCHOICE:
                this.m_CombineItemView.SetActive(false);
                this.m_CombineMainScreen.SetActive(false);
                this.m_CombineHeroView.SetActive(false);
                this.m_CombineAfterChoice.SetActive(true);
                this.m_RuleBtn.SetActive(true);
                this.m_HeromMoonRabbit.SetActive(true);
                this.m_ChoiceHeroObj.SetActive(true);
                this.m_BtnArea.SetActive(true);
                this.m_CloadChoiceHero.SetActive(false);
                this.m_CharInfo.SetActive(false);
                this.m_ChoiceType = CombineWnd.ChoiceWndType.AFTERCHOICE;
                // UpdateHero runs first so the sprite and status labels show the chosen hero, then
                // UpdateItemData recomputes odds and button tints for that hero.
                this.UpdateHero();
                this.UpdateItemData();
                break;
        }
    }

    /// <summary>
    /// Opens the rule popup at z -200 so it draws in front of the window.
    /// </summary>
    private void OpenRuleWnd(GameObject obj)
    {
        GuildMoneyTreeRuleObj.Create(base.transform, new Vector3(0f, 0f, -200f), _STRINGDATA_.GetString(8645u), string.Empty, _STRINGDATA_.GetString(8646u));
    }
    /// <summary>
    /// Load callback for the main screen sprite. It reads the group ID from the sprite's object
    /// name, sets up an 8 fps looping animation using the same frame prefix as the first frame,
    /// places it, and activates it.
    /// </summary>
    private void SetPicActive(object obj)
    {
        UISprite heroPic = obj as UISprite;
        UISpriteAnimation anim = heroPic.gameObject.GetComponent<UISpriteAnimation>();
        if (obj == null)
        {
            return;
        }
        // Convert.ToUInt32 parses the name written in Start; a name that is not a number would
        // throw here.
        _HEROGROUPDATA_ data = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(System.Convert.ToUInt32(heroPic.gameObject.name));
        if (data == null)
        {
            return;
        }
        // For a group with uSDPicID 12, for example, the animation plays frames named "12w-00",
        // "12w-01" and so on.
        anim.namePrefix = data.uSDPicID + "w-";
        anim.framesPerSecond = 8;
        anim.transform.localPosition = new Vector3(448f, -294f, 0f);
        anim.loop = true;
        NGUITools.SetActive(anim.gameObject, true);
    }

    #region [ItemCombine]
    /// <summary>
    /// Main screen category click: IndexOf gives 0..8, so m_SelectType becomes 1..9. It then opens
    /// the item view and registers the back-key step.
    /// </summary>
    private void SelectCombineType(GameObject obj)
    {
        this.m_SelectType = (byte)(System.Array.IndexOf(m_ItemBtns, obj) + 1);
        this.ChangeCombinType(CombineWnd.CombineType.ITEMVIEW);
        // Tells the back-key handler that the item view now sits on top of the combine window.
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINE_WND, BackKeys.BackBtnType.COMBINEITEM_VIEW);
    }
    /// <summary>
    /// Sets the category title, collects every _COMBINEDATA_ whose cType equals m_SelectType, and
    /// builds either the grid or the detail list from them in table order.
    /// </summary>
    private void ChoiceType()
    {
        // With m_SelectType 0 this index would be -1 and throw, which is why a category must be
        // set first.
        this.m_TipLabel.text = _STRINGDATA_.GetString(m_ItemType[m_SelectType - 1]);
        List<_COMBINEDATA_> tarItems = new List<_COMBINEDATA_>();
        foreach (var item in _GAMEDATA_<uint, _COMBINEDATA_>.GetDataList())
        {
            if (item.cType == m_SelectType)
            {
                tarItems.Add(item);
            }
        }
        if (this.m_WndType == CombineWnd.WndType.NORMAL)
        {
			UpdateItemObjList (tarItems);
        }
        else if (this.m_WndType == CombineWnd.WndType.DETAIL)
        {
			UpdateItemDetailObjList (tarItems);
        }
    }
    private void ChoiceItemType(GameObject obj)
    {
        m_CombineBtnList.SetActive(true);
    }
    private void CloseChoiceType(GameObject obj)
    {
        m_CombineBtnList.SetActive(false);
    }
    /// <summary>
    /// Category change inside the item view: updates m_SelectType, closes the drop-down, and
    /// rebuilds the list without changing screen.
    /// </summary>
    private void ChangeCombineType(GameObject obj)
    {
        this.m_SelectType = (byte)(System.Array.IndexOf(m_ItemChangeBtn, obj) + 1);
        m_CombineBtnList.SetActive(false);
        this.ChoiceType();
    }

	#region [ItemDetail]
	/// <summary>
	/// Builds the detail list. It resets the scroll position, destroys the entries of both list
	/// modes, and creates one row per recipe, all disabled, before UpdateItemDetailWidges enables
	/// the visible ones.
	/// </summary>
	private void UpdateItemDetailObjList(List<_COMBINEDATA_> tarItems)
	{
		// Only the clip centre is reset to (0, -40); the clip width and height stay as they are.
		this.m_ItemDetailReset.panel.clipRange = new Vector4(0f, -40f, this.m_ItemDetailReset.panel.clipRange.z, this.m_ItemDetailReset.panel.clipRange.w);
		this.m_ItemDetailReset.transform.localPosition = new Vector3(0f, 0f, -20f);
		// Destroying the SpringPanel stops any spring motion left from an earlier drag, so it
		// cannot pull the panel away from the reset position.
		SpringPanel springPanel = this.m_ItemDetailReset.gameObject.GetComponent<SpringPanel>();
		if (springPanel != null)
		{
			UnityEngine.Object.Destroy(springPanel);
		}
		if (this.m_ItemDetailObjList.Count != 0)
		{
			foreach (ItemDetailObj itemDetail in this.m_ItemDetailObjList)
			{
				UnityEngine.Object.DestroyObject(itemDetail.gameObject);
			}
			this.m_ItemDetailObjList.Clear();
		}
		// The grid entries are destroyed too, so switching mode leaves no hidden objects from the
		// other mode.
		if (this.m_ItemViewList.Count != 0)
		{
			foreach (CombineItemViewObj itemView in this.m_ItemViewList)
			{
				UnityEngine.Object.DestroyObject(itemView.gameObject);
			}
			this.m_ItemViewList.Clear();
		}
		// Five creation chains: chain i handles indices i, i+5, i+10 and so on, and each row after
		// the first is cloned from the previous one in its chain.
		for (int i = 0; i < 5; i++)
		{
			ItemDetailObj itemDetailObj = null;
			int round = 0;
			while (true)
			{
				int index = round * 5 + i;
				if (index >= tarItems.Count)
				{
					break;
				}
				// Rows stack 175 units apart, one per row; for example index 7 is built by chain 2
				// in round 1 and sits at y = -1225.
				Vector3 center = new Vector3(0f, -175 * index, 0f);
				if (itemDetailObj == null)
				{
					ItemDetailObj itemObj = ItemDetailObj.CreateByComebine(this.m_ItemDetailArea.transform, center, tarItems[index], new ItemDetailObj.ClickItem(this.ClickDetailItem));
					this.m_ItemDetailObjList.Add(itemObj);
					itemDetailObj = itemObj;
				}
				else
				{
					// Cloning from an existing row avoids loading the prefab again for each row.
					itemDetailObj = ItemDetailObj.CloneByComebine(itemDetailObj, center, tarItems[index], new ItemDetailObj.ClickItem(this.ClickDetailItem));
					this.m_ItemDetailObjList.Add(itemDetailObj);
				}
				// New rows start disabled so that UpdateItemDetailWidges sees a change from
				// disabled to enabled and loads their data.
				itemDetailObj.enabled = false;
				round++;
			}
		}
		this.UpdateItemDetailWidges();
	}
	/// <summary>
	/// Computes the clip rectangle in the list area's local space, widened vertically by 52.5. Rows
	/// inside it are enabled and placed at m_Center. A row that has just turned visible gets
	/// SetCombineData, so data is loaded only when a row first scrolls into view.
	/// </summary>
	private void UpdateItemDetailWidges()
	{
		float left = this.m_ItemDetailReset.panel.clipRange.x - this.m_ItemDetailReset.panel.clipRange.z / 2f;
		float right = this.m_ItemDetailReset.panel.clipRange.x + this.m_ItemDetailReset.panel.clipRange.z / 2f;
		// Subtracting the area's local y turns panel coordinates into area coordinates, which is
		// the space m_Center is in.
		float bottom = this.m_ItemDetailReset.panel.clipRange.y - this.m_ItemDetailReset.panel.clipRange.w / 2f - this.m_ItemDetailArea.transform.localPosition.y - 52.5f;
		float top = this.m_ItemDetailReset.panel.clipRange.y + this.m_ItemDetailReset.panel.clipRange.w / 2f - this.m_ItemDetailArea.transform.localPosition.y + 52.5f;
		foreach (ItemDetailObj current in this.m_ItemDetailObjList)
		{
			bool wasEnabled = current.enabled;
			current.enabled = (current.m_Center.x >= left && current.m_Center.x <= right && current.m_Center.y >= bottom && current.m_Center.y <= top);
			// Only a change from disabled to enabled reloads data; rows that stay visible across
			// frames are not loaded again.
			if (!wasEnabled && current.enabled)
			{
				current.SetCombineData();
			}
			if (current.enabled)
			{
				current.transform.localPosition = current.m_Center;
			}
		}
		this.m_ItemDetailReset.panel.Refresh();
	}
	#endregion

    /// <summary>
    /// Builds the item grid: it resets the scroll, destroys the entries of both list modes, and
    /// creates every entry disabled in 20 creation chains (index = round * 20 + i), each entry
    /// after the first cloned from the previous one in its chain.
    /// </summary>
    private void UpdateItemObjList(List<_COMBINEDATA_> tarItems)
    {
        this.m_ItemReset.panel.clipRange = new Vector4(0f, 20f, this.m_ItemReset.panel.clipRange.z, this.m_ItemReset.panel.clipRange.w);
        this.m_ItemReset.gameObject.transform.localPosition = new Vector3(-28f, -50f, -10f);
        SpringPanel springPanel = this.m_ItemReset.gameObject.GetComponent<SpringPanel>();
        if (springPanel != null)
        {
            UnityEngine.Object.Destroy(springPanel);
        }
        if (this.m_ItemViewList.Count != 0)
        {
            foreach (CombineItemViewObj itemView in this.m_ItemViewList)
            {
                UnityEngine.Object.DestroyObject(itemView.gameObject);
            }
            this.m_ItemViewList.Clear();
        }
		if (this.m_ItemDetailObjList.Count != 0)
		{
			foreach (ItemDetailObj itemDetail in this.m_ItemDetailObjList)
			{
				UnityEngine.Object.DestroyObject(itemDetail.gameObject);
			}
			this.m_ItemDetailObjList.Clear();
		}
        // Because 20 is a multiple of 4, each chain always stays in the same column (index % 4 ==
        // i % 4).
        for (int i = 0; i < 20; i++)
        {
            CombineItemViewObj combineItemViewObj = null;
            int round = 0;
            while (true)
            {
                int index = round * 20 + i;
                if (index >= tarItems.Count)
                {
                    break;
                }
                // Four columns 160 apart and rows 150 apart; for example index 25 comes from chain
                // 5 in round 1, lands in column 1 and row 6, and sits at (0, -900).
                Vector3 center = new Vector3(-160 + 160 * (i % 4), -150 * (index / 4), -5f);
                if (combineItemViewObj == null)
                {
                    CombineItemViewObj itemObj = CombineItemViewObj.Create(this.m_ItemListArea.transform, center, tarItems[index], new CombineItemViewObj.ClickItem(this.ClickItem));
                    this.m_ItemViewList.Add(itemObj);
                    combineItemViewObj = itemObj;
                }
                else
                {
                    combineItemViewObj = CombineItemViewObj.Clone(combineItemViewObj, center, tarItems[index], new CombineItemViewObj.ClickItem(this.ClickItem));
                    this.m_ItemViewList.Add(combineItemViewObj);
                }
                combineItemViewObj.enabled = false;
                round++;
            }
        }
        this.UpdateItemWidges();
    }
    /// <summary>
    /// Same visibility pass as UpdateItemDetailWidges, with a vertical margin of 75, half the
    /// 150-unit row height; newly visible entries get UpdateData.
    /// </summary>
    private void UpdateItemWidges()
    {
        float left = this.m_ItemReset.panel.clipRange.x - this.m_ItemReset.panel.clipRange.z / 2f;
        float right = this.m_ItemReset.panel.clipRange.x + this.m_ItemReset.panel.clipRange.z / 2f;
        // For example, with clip y 20, height h and the area at y 0, the visible band runs from 20
        // - h/2 - 75 to 20 + h/2 + 75.
        float bottom = this.m_ItemReset.panel.clipRange.y - this.m_ItemReset.panel.clipRange.w / 2f - this.m_ItemListArea.transform.localPosition.y - 75f;
        float top = this.m_ItemReset.panel.clipRange.y + this.m_ItemReset.panel.clipRange.w / 2f - this.m_ItemListArea.transform.localPosition.y + 75f;
        foreach (CombineItemViewObj current in this.m_ItemViewList)
        {
            bool wasEnabled = current.enabled;
            current.enabled = (current.m_Center.x >= left && current.m_Center.x <= right && current.m_Center.y >= bottom && current.m_Center.y <= top);
            if (!wasEnabled && current.enabled)
            {
                current.UpdateData();
            }
            if (current.enabled)
            {
                current.transform.localPosition = current.m_Center;
            }
        }
        this.m_ItemReset.panel.Refresh();
    }
    /// <summary>
    /// Grid entry click: records the recipe as m_ChoiceItemID, recreates the CombineItemData popup
    /// under this window at z -50, and fills it.
    /// </summary>
    private void ClickItem(CombineItemViewObj obj)
    {
        this.m_ItemViewObjTarget = obj;
        this.m_ChoiceItemID = this.m_ItemViewObjTarget.m_CombineItemData.id;
        if (GeneralWnd<CombineItemData>.m_Self != null)
        {
            GeneralWnd<CombineItemData>.DestroyWnd();
        }
        GeneralWnd<CombineItemData>.Create("CombineItemData", "ResGUI/CombineWnd/", false);
        GeneralWnd<CombineItemData>.m_Self.transform.parent = base.transform;
        GeneralWnd<CombineItemData>.m_Self.transform.localPosition = new Vector3(0f, 0f, -50f);
        NGUITools.SetActive(GeneralWnd<CombineItemData>.m_Self.gameObject, true);
        // cType 2, 3 and 4 match the three equipment members of SelectType, and those recipes use
        // SetEquipData instead of SetData.
        if (this.m_ItemViewObjTarget.m_CombineItemData.cType != 2 && this.m_ItemViewObjTarget.m_CombineItemData.cType != 3 && this.m_ItemViewObjTarget.m_CombineItemData.cType != 4)
        {
            GeneralWnd<CombineItemData>.m_Self.SetData(this.m_ItemViewObjTarget.m_CombineItemData);
        }
        else
        {
            GeneralWnd<CombineItemData>.m_Self.SetEquipData(this.m_ItemViewObjTarget.m_CombineItemData);
        }
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEITEM_VIEW, BackKeys.BackBtnType.COMBINEHEROVIEW);
    }
    //====详细模式点击item===
    private void ClickDetailItem(ItemDetailObj obj)
    {
        // Detail-list counterpart of ClickItem; it opens the same popup with the same equipment
        // test, reading the row's m_ComebineData.
        this.m_ItemDetailTarget = obj;
        this.m_ChoiceItemID = this.m_ItemDetailTarget.m_ComebineData.id;
        if (GeneralWnd<CombineItemData>.m_Self != null)
        {
            GeneralWnd<CombineItemData>.DestroyWnd();
        }
        GeneralWnd<CombineItemData>.Create("CombineItemData", "ResGUI/CombineWnd/", false);
        GeneralWnd<CombineItemData>.m_Self.transform.parent = base.transform;
        GeneralWnd<CombineItemData>.m_Self.transform.localPosition = new Vector3(0f, 0f, -50f);
        NGUITools.SetActive(GeneralWnd<CombineItemData>.m_Self.gameObject, true);
        if (m_ItemDetailTarget.m_ComebineData.cType != 2 && this.m_ItemDetailTarget.m_ComebineData.cType != 3 && this.m_ItemDetailTarget.m_ComebineData.cType != 4)
        {
            GeneralWnd<CombineItemData>.m_Self.SetData(this.m_ItemDetailTarget.m_ComebineData);
        }
        else
        {
            GeneralWnd<CombineItemData>.m_Self.SetEquipData(this.m_ItemDetailTarget.m_ComebineData);
        }
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEITEM_VIEW, BackKeys.BackBtnType.COMBINEHEROVIEW);
    }

    /// <summary>
    /// Fills the after-choice screen for m_ChoiceItemID and m_ChoiceHeroID: labels, the appointed
    /// value, the comment text, odds, cost, the material icons, and the tint of the two combine
    /// buttons.
    /// </summary>
    public void UpdateItemData()
    {
        this.m_CombineOdds.text = string.Empty;
        this.m_LimitHeroName.text = string.Empty;
        this.m_AppointHeroName.text = string.Empty;
        this.m_Dialog.text = string.Empty;
        this.m_CombineOdds.thinToFit = false;
        #region Calculations Combine
        int appointValue = 0;
        this.ClearItemObjList();
        // The old material icons are removed here as well as in the loop further down, so an early
        // return below still leaves the grid empty.
        if (this.m_Grid.transform.childCount != 0)
        {
            for (int i = 0; i < this.m_Grid.transform.childCount; i++)
            {
                GameObject child = this.m_Grid.transform.GetChild(i).gameObject;
                UnityEngine.Object.Destroy(child);
            }
            // Destroy only takes effect at the end of the frame, so detaching the children keeps
            // m_Grid from counting or laying out objects that are about to be destroyed.
            this.m_Grid.gameObject.transform.DetachChildren();
        }
        // With no recipe, no table entry, or no result item, the method stops here and the labels
        // stay blank.
        if (this.m_ChoiceItemID == 0u)
        {
            return;
        }
        _COMBINEDATA_ data = _GAMEDATA_<uint, _COMBINEDATA_>.GetData(this.m_ChoiceItemID);
        if (data == null)
        {
            return;
        }
        this.m_CombineItemData = data;
        _ITEMDATA_ item = _GAMEDATA_<uint, _ITEMDATA_>.GetData(this.m_CombineItemData.uCombineItemID);
        if (item == null)
        {
            return;
        }
        this.m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath, null, null);
        this.m_ItemTitle.text = item.pName;
        // The dialog text depends on whether the screen is still waiting for a hero.
        this.m_Dialog.text = _STRINGDATA_.GetString((m_ChoiceType == ChoiceWndType.CHOICEHERO) ? 8619u : 8630u);
        DB_HERO_FEELING feeling = new DB_HERO_FEELING();
        // uAppointNumerical 1-5 picks one of the hero's five numerical values and 6 picks
        // favorability. appointValue stays 0 when no value is appointed or the player has no
        // feeling record for the hero.
        if (GData.PlayerParams.m_HeroFeelings.TryGetValue(this.m_ChoiceHeroID, out feeling) && this.m_CombineItemData.uAppointNumerical != 0u)
        {
            switch (m_CombineItemData.uAppointNumerical)
            {
                case 1:
                    appointValue = feeling.iNumericalA;
                    break;
                case 2:
                    appointValue = feeling.iNumericalB;
                    break;
                case 3:
                    appointValue = feeling.iNumericalC;
                    break;
                case 4:
                    appointValue = feeling.iNumericalD;
                    break;
                case 5:
                    appointValue = feeling.iNumericalE;
                    break;
                case 6:
                    appointValue = feeling.iFavorability;
                    break;
            }
        }
        // The same 1-6 code picks the value's display name; any other code leaves it empty.
        this.m_AppointNumericalName = string.Empty;
        switch (this.m_CombineItemData.uAppointNumerical)
        {
            case 1:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3843u);
                break;
            case 2:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3844u);
                break;
            case 3:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3845u);
                break;
            case 4:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3846u);
                break;
            case 5:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3847u);
                break;
            case 6:
                this.m_AppointNumericalName = _STRINGDATA_.GetString(3848u);
                break;
        }
        // For a limited recipe the comment is the header string, each allowed hero name followed
        // by "、", then the item comment, then the appointed-value line.
        if (this.m_CombineItemData.uLimitCharID.Length > 0)
        {
            this.m_ItemComment.text = _STRINGDATA_.GetString(8636u);
            uint[] uLimitCharID = this.m_CombineItemData.uLimitCharID;
            for (int j = 0; j < uLimitCharID.Length; j++)
            {
                uint id = uLimitCharID[j];
                _HEROGROUPDATA_ limitGroup = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(id);
                if (limitGroup == null)
                {
                    continue;
                }
                _HERODATA_ limitHero = _GAMEDATA_<uint, _HERODATA_>.GetData(limitGroup.uHeroXID);
                if (limitHero == null)
                {
                    continue;
                }
                // Groups or heroes missing from the tables are skipped without a name.
                this.m_ItemComment.text = this.m_ItemComment.text + limitHero.pName + "、";
            }
            this.m_ItemComment.text = string.Concat(new string[]
            {
              this.m_ItemComment.text,
              "\n",
              item.pComment,
              "\n",
              string.Format(_STRINGDATA_.GetString(8635u), this.m_AppointNumericalName)
            });
        }
        else if (this.m_CombineItemData.uAppointCharID != null)
        {
            // Recipes with appointed heroes build the same text, with their own header string; a
            // recipe with neither list leaves the comment text unchanged.
            this.m_ItemComment.text = _STRINGDATA_.GetString(8637u);
            uint[] uAppointCharID = this.m_CombineItemData.uAppointCharID;
            for (int j = 0; j < uAppointCharID.Length; j++)
            {
                uint id2 = uAppointCharID[j];
                _HEROGROUPDATA_ appointGroup = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(id2);
                if (appointGroup == null)
                {
                    continue;
                }
                _HERODATA_ appointHero = _GAMEDATA_<uint, _HERODATA_>.GetData(appointGroup.uHeroXID);
                if (appointHero == null)
                {
                    continue;
                }
                this.m_ItemComment.text = this.m_ItemComment.text + appointHero.pName + "、";
            }
            this.m_ItemComment.text = string.Concat(new string[]
            {
              this.m_ItemComment.text,
              "\n",
              item.pComment,
              "\n",
              string.Format(_STRINGDATA_.GetString(8635u), this.m_AppointNumericalName)
            });
        }

        // The odds come from CalculationsData using the recipe, whether it is limited, the chosen
        // hero, and the appointed value read above.
        int combineOdds = CalculationsData.GetCombineOdds(this.m_CombineItemData, this.m_CombineItemData.uLimitCharID.Length > 0, this.m_ChoiceHeroID, appointValue);
        this.m_CombineOdds.text = combineOdds.ToString() + "%";
        // The ball gets brighter with the odds, with a step at 50%: for example 30% gives alpha
        // 0.7, 49% gives 0.89, and 50% gives 0.6.
        this.m_BallPic.alpha = ((combineOdds / 100f < 0.5f) ? (combineOdds / 100f + 0.4f) : (combineOdds / 100f + 0.1f));
        this.m_CombineOdds.thinToFit = true;
        #endregion

        // Consume type 1 picks one cost string and any other non-zero type picks the other. The
        // ten-times label shows nConsumeTatal * 10, and type 0 leaves both cost labels as they
        // were.
        if (m_CombineItemData.uConsumeType != 0u)
        {
            this.m_CostTotal.text = string.Format(_STRINGDATA_.GetString((uint)((this.m_CombineItemData.uConsumeType == 1u) ? 8621 : 8622)), this.m_CombineItemData.nConsumeTatal);
            this.m_CostTotal10.text = string.Format(_STRINGDATA_.GetString((uint)((this.m_CombineItemData.uConsumeType == 1u) ? 8621 : 8622)), this.m_CombineItemData.nConsumeTatal * 10);
        }
        // DestroyImmediate removes the icons at once, so the icons created next are not mixed with
        // old ones.
        foreach (CombineItemObj current in this.m_CombineItemObjList)
        {
            UnityEngine.Object.DestroyImmediate(current.gameObject);
        }
        this.m_CombineItemObjList.Clear();
        // uItemID and nNums are parallel arrays; slots with ID 0 are skipped. Every icon is
        // created at the same spot and m_Grid.Reposition lays them out.
        for (int k = 0; k < this.m_CombineItemData.uItemID.Length; k++)
        {
            if (this.m_CombineItemData.uItemID[k] != 0u)
            {
                CombineItemObj combineItemObj = CombineItemObj.Create(this.m_Grid.transform, new Vector3(-232f, 108f, -1f), this.m_CombineItemData.uItemID[k], this.m_CombineItemData.nNums[k], new CombineItemObj.ClickItem(this.ClickItem));
                this.m_CombineItemObjList.Add(combineItemObj);
                this.m_ItemObjList.Add(this.m_CombineItemData.uItemID[k]);
            }
        }
        this.m_Grid.sorted = true;
        this.m_Grid.Reposition();
        // A limited recipe lights a button only if an item is chosen, the hero is in uLimitCharID
        // and non-zero, the materials suffice for that count, and IsLogHeroPicID accepts the hero;
        // otherwise only the item and the materials are checked.
        if (this.m_CombineItemData.uLimitCharID.Length > 0)
        {
            this.m_CombineOnePic.color = ((this.m_ChoiceItemID == 0u || !this.CheckLimitHero(this.m_CombineItemData) || this.m_ChoiceHeroID == 0u || !this.CheckCanCombine(1) || !GData.PlayerParams.IsLogHeroPicID(m_ChoiceHeroID)) ? Color.gray : Color.white);
            this.m_CombineTenPic.color = ((this.m_ChoiceItemID == 0u || !this.CheckLimitHero(this.m_CombineItemData) || this.m_ChoiceHeroID == 0u || !this.CheckCanCombine(10) || !GData.PlayerParams.IsLogHeroPicID(m_ChoiceHeroID)) ? Color.gray : Color.white);
        }
        else
        {
            this.m_CombineOnePic.color = ((this.m_ChoiceItemID == 0u || !this.CheckCanCombine(1)) ? Color.gray : Color.white);
            this.m_CombineTenPic.color = ((this.m_ChoiceItemID == 0u || !this.CheckCanCombine(10)) ? Color.gray : Color.white);
        }
    }

    /// <summary>
    /// Checks every material slot against both 1x and 10x amounts in one pass and returns the 10x
    /// result for any count other than 1.
    /// </summary>
    private bool CheckCanCombine(int count)
    {
        bool canCombineOne = true;
        bool canCombineTen = true;
        for (int i = 0; i < this.m_CombineItemData.uItemID.Length; i++)
        {
            // For example, needing 3 and owning 25 passes the 1x check, but fails the 10x check,
            // which needs 30.
            if ((long)GData.PlayerParams.GetItemNum(this.m_CombineItemData.uItemID[i]) < this.m_CombineItemData.nNums[i])
            {
                canCombineOne = false;
            }
            if ((long)GData.PlayerParams.GetItemNum(this.m_CombineItemData.uItemID[i]) < this.m_CombineItemData.nNums[i] * 10)
            {
                canCombineTen = false;
            }
        }
        if (count == 1)
        {
            return canCombineOne;
        }
        return canCombineTen;
    }
    /// <summary>
    /// True only when m_ChoiceHeroID is one of the recipe's uLimitCharID entries; it is always
    /// false for a recipe without limits.
    /// </summary>
    private bool CheckLimitHero(_COMBINEDATA_ CombineItem)
    {
        bool result = false;
        if (CombineItem.uLimitCharID.Length > 0)
        {
            uint[] uLimitCharID = CombineItem.uLimitCharID;
            for (int i = 0; i < uLimitCharID.Length; i++)
            {
                uint heroID = uLimitCharID[i];
                if (this.m_ChoiceHeroID == heroID)
                {
                    result = true;
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Shows the chosen hero: it loads the sprite through SetPicActive2 and fills the six status
    /// labels. It does nothing when no hero is chosen or the hero is missing from the tables.
    /// </summary>
    public void UpdateHero()
    {
        if (this.m_ChoiceHeroID != 0u)
        {
            _HEROGROUPDATA_ data = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(this.m_ChoiceHeroID);
            if (data == null)
            {
                return;
            }
            _HERODATA_ hero = _GAMEDATA_<uint, _HERODATA_>.GetData(data.uHeroXID);
            if (hero == null)
            {
                return;
            }
            // The group ID goes into the object name so SetPicActive2 can find the group when the
            // load completes.
            this.m_PicChoiceHero.gameObject.name = this.m_ChoiceHeroID.ToString();
            string picName = data.uSDPicID + "w-00";
            this.m_PicChoiceHero.LoadAndSetIconExbyCharaSDPic(picName, data.pPicPath, new WWWResLoader.LoadResBack(this.SetPicActive2), this.m_PicChoiceHero, true, true);
            this.m_AniChoiceHero.enabled = true;
            DB_HERO_FEELING feeling = null;
            if (GData.PlayerParams.m_HeroFeelings.TryGetValue(this.m_ChoiceHeroID, out feeling))
            {
                // Favorability is kept in tenths of a percent: 875 is shown as "87.5%". Without a
                // feeling record all six labels show zero.
                double favorability = (double)feeling.iFavorability / 10.0;
                this.m_LabelStatus[0].text = feeling.iNumericalA.ToString();
                this.m_LabelStatus[1].text = feeling.iNumericalB.ToString();
                this.m_LabelStatus[2].text = feeling.iNumericalC.ToString();
                this.m_LabelStatus[3].text = feeling.iNumericalD.ToString();
                this.m_LabelStatus[4].text = feeling.iNumericalE.ToString();
                this.m_LabelStatus[5].text = favorability.ToString("#0.0") + "%";
            }
            else
            {
                this.m_LabelStatus[0].text = "0";
                this.m_LabelStatus[1].text = "0";
                this.m_LabelStatus[2].text = "0";
                this.m_LabelStatus[3].text = "0";
                this.m_LabelStatus[4].text = "0";
                this.m_LabelStatus[5].text = "0.0%";
            }
        }
    }
    /// <summary>
    /// Returns to the hero list. The back-key step registered depends on whether the recipe is
    /// limited to certain heroes.
    /// </summary>
    private void BackToChoiceHero(GameObject obj)
    {
        this.ChangeCombinType(CombineWnd.CombineType.HEROVIEW);
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEAFTERCHOICE, (this.m_CombineItemData.uLimitCharID.Length > 0) ? BackKeys.BackBtnType.COMBINEAFTERCHOICE : BackKeys.BackBtnType.COMBINEHEROVIEW);
    }
    /// <summary>
    /// Combine once. It sends only when materials suffice and, for a limited recipe, the hero is
    /// allowed and IsLogHeroPicID accepts it. Otherwise it shows one of two alerts, 8617 or 8648.
    /// </summary>
    private void CombineOne(GameObject obj)
    {
        if (CheckCanCombine(1))
        {
            if (m_CombineItemData.uLimitCharID.Length > 0)
            {
                if (CheckLimitHero(m_CombineItemData))
                {
                    if (GData.PlayerParams.IsLogHeroPicID(m_ChoiceHeroID))
                    {
                        CombineYes(1);
                    }
                    else
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                    }
                }
                else
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                }
            }
            else
            {
                CombineYes(1);
            }
        }
        else if (this.m_CombineItemData.uLimitCharID.Length > 0)
        {
            // For a limited recipe the hero checks are made first: a hero who fails them gets 8617
            // even when materials are also short, and 8648 appears only when the hero passes.
            if (this.CheckLimitHero(this.m_CombineItemData))
            {
                if (GData.PlayerParams.IsLogHeroPicID(this.m_ChoiceHeroID))
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8648u), null, false);
                }
                else
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                }
            }
            else
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
            }
        }
        else
        {
            // Recipe without a hero limit and not enough materials.
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8648u), null, false);
        }
    }
    /// <summary>
    /// Same decision tree as CombineOne, using the 10x material check and a count of 10.
    /// </summary>
    private void CombineTen(GameObject obj)
    {
        if (CheckCanCombine(10))
        {
            if (m_CombineItemData.uLimitCharID.Length > 0)
            {
                if (CheckLimitHero(m_CombineItemData))
                {
                    if (GData.PlayerParams.IsLogHeroPicID(m_ChoiceHeroID))
                    {
                        CombineYes(10);
                    }
                    else
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                    }
                }
                else
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                }
            }
            else
            {
                CombineYes(10);
            }
        }
        else if (this.m_CombineItemData.uLimitCharID.Length > 0)
        {
            if (this.CheckLimitHero(this.m_CombineItemData))
            {
                if (GData.PlayerParams.IsLogHeroPicID(this.m_ChoiceHeroID))
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8648u), null, false);
                }
                else
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
                }
            }
            else
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8617u), null, false);
            }
        }
        else
        {
            AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0f, 0f, -1300f), _STRINGDATA_.GetString(8648u), null, false);
        }
    }
    /// <summary>
    /// Toggles the character info panel and keeps m_ShowHeroInfo equal to its state.
    /// </summary>
    private void OnInforShow(GameObject obj)
    {
        this.m_CharInfo.SetActive(!this.m_ShowHeroInfo);
        this.m_ShowHeroInfo = !this.m_ShowHeroInfo;
    }
    /// <summary>
    /// Goes back to the item list, which is rebuilt from the current m_SelectType and m_WndType.
    /// </summary>
    private void BackToChoiceItem(GameObject obj)
    {
        this.ChangeCombinType(CombineWnd.CombineType.ITEMVIEW);
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEAFTERCHOICE, BackKeys.BackBtnType.COMBINEHEROVIEW);
    }
    /// <summary>
    /// From the prompt to choose a hero, opens the hero list.
    /// </summary>
    private void ChangeView(GameObject obj)
    {
        this.ChangeCombinType(CombineWnd.CombineType.HEROVIEW);
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEAFTERCHOICE, BackKeys.BackBtnType.COMBINEHEROVIEW);
    }
    /// <summary>
    /// Forgets the tapped material and the collected material IDs before UpdateItemData refills
    /// them.
    /// </summary>
    private void ClearItemObjList()
    {
        this.m_ItemTarget = null;
        this.m_ItemObjList.Clear();
    }
    /// <summary>
    /// Material icon click: opens the item tip for that material.
    /// </summary>
    private void ClickItem(CombineItemObj obj)
    {
        this.m_ItemTarget = obj;
        MainScreen.self.OpenItemTip(this.m_ItemTarget.m_ItemData);
    }
    /// <summary>
    /// Load callback for the chosen hero sprite; it works like SetPicActive but places the
    /// animation at (70, -284).
    /// </summary>
    private void SetPicActive2(object obj)
    {
        UISprite heroPic = obj as UISprite;
        UISpriteAnimation anim = heroPic.gameObject.GetComponent<UISpriteAnimation>();
        if (obj == null)
        {
            return;
        }
        _HEROGROUPDATA_ data = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(System.Convert.ToUInt32(heroPic.gameObject.name));
        if (data == null)
        {
            return;
        }
        anim.namePrefix = data.uSDPicID + "w-";
        anim.framesPerSecond = 8;
        // This position is where the chosen hero's animation sits on the after-choice screen.
        anim.transform.localPosition = new Vector3(70f, -284f, 0f);
        anim.loop = true;
        NGUITools.SetActive(anim.gameObject, true);
    }

    #endregion
    #region [HeroInfo]
    /// <summary>
    /// The filter popup opens only for recipes without a hero limit, because a limited recipe lists
    /// exactly its uLimitCharID heroes.
    /// </summary>
    private void OnShowObj(GameObject obj)
    {
        if (this.m_CombineItemData.uLimitCharID.Length <= 0)
        {
            this.m_SortConditionWnd.SetActive(true);
        }
    }
    /// <summary>
    /// Filter button click: index plus one gives a SortType value from 1 to 5. It closes the popup
    /// and rebuilds the hero list.
    /// </summary>
    private void SelectHeroType(GameObject obj)
    {
        this.m_SelectHeroType = (byte)(System.Array.IndexOf(this.HeroTypeBtns, obj) + 1);
        this.m_SortConditionWnd.SetActive(false);
        this.GetHeroData();
    }
    private void CloseSortConditionWnd(GameObject obj)
    {
        this.m_SortConditionWnd.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the hero list. It sets the filter label, resets the scroll, destroys the old
    /// entries, collects the heroes to show, and writes how many of them IsLogHeroPicID accepts out
    /// of the total.
    /// </summary>
    public void GetHeroData()
    {
        this.SetNowPick();
        // The clip is centred at (26, 80) with a size of 720 by 600; UpdateHeroWidges derives its
        // visible band from these values.
        this.m_HeroReset.panel.clipRange = new Vector4(26f, 80f, 720f, 600f);
        this.m_HeroReset.transform.localPosition = new Vector3(-28f, -100f, -10f);
        if (this.m_HeroViewList.Count != 0)
        {
            foreach (CombineHeroObj heroView in this.m_HeroViewList)
            {
                UnityEngine.Object.DestroyObject(heroView.gameObject);
            }
            this.m_HeroViewList.Clear();
        }
        int loggedCount = 0;
        int heroCount = 0;
        List<_HEROGROUPDATA_> list = new List<_HEROGROUPDATA_>();
        // A limited recipe lists its allowed groups in uLimitCharID order and ignores the filter.
        if (m_CombineItemData.uLimitCharID.Length > 0)
        {
            uint[] uLimitCharID = m_CombineItemData.uLimitCharID;
            for (int i = 0; i < uLimitCharID.Length; i++)
            {
                var item = uLimitCharID[i];
                _HEROGROUPDATA_ data = _GAMEDATA_<uint, _HEROGROUPDATA_>.GetData(item);
                list.Add(data);
                heroCount++;
                if (GData.PlayerParams.IsLogHeroPicID(data.id))
                {
                    loggedCount++;
                }
            }
        }
        else
        {
            // Otherwise every hero group whose cGroup equals the selected filter is listed, in
            // table order.
            foreach (var heroGroup in _GAMEDATA_<uint, _HEROGROUPDATA_>.GetDataList())
            {
                if (heroGroup.cGroup == m_SelectHeroType)
                {
                    list.Add(heroGroup);
                    heroCount++;
                    if (GData.PlayerParams.IsLogHeroPicID(heroGroup.id))
                    {
                        loggedCount++;
                    }
                }
            }
        }

        // With no heroes the method returns after the old entries are gone, so the list is empty
        // and the count label keeps its previous text.
        if (list == null || list.Count == 0)
        {
            return;
        }
        this.OnShowChooseHero(list);
        // The count shows as "accepted/total", for example "3/12", inserted into a format string.
        this.m_HeroCountLabel.text = string.Format(_STRINGDATA_.GetString(5807u), loggedCount.ToString() + "/" + heroCount.ToString());
    }
    /// <summary>
    /// Creates the hero entries disabled in 20 chains, as UpdateItemObjList does, then enables the
    /// visible ones.
    /// </summary>
    private void OnShowChooseHero(List<_HEROGROUPDATA_> tarHeros)
    {
        for (int i = 0; i < 20; i++)
        {
            CombineHeroObj combineHeroObj = null;
            int round = 0;
            while (true)
            {
                int index = round * 20 + i;
                if (index >= tarHeros.Count)
                {
                    break;
                }
                // Four columns 170 apart and rows 300 apart; for example index 6 comes from chain
                // 6 and sits at (170, -300).
                Vector3 center = new Vector3(-170 + 170 * (i % 4), -300 * (index / 4), -5f);
                if (combineHeroObj == null)
                {
                    CombineHeroObj heroObj = CombineHeroObj.Create(this.m_HeroListArea.transform, center, tarHeros[index], new CombineHeroObj.ClickHero(this.ClickHero));
                    this.m_HeroViewList.Add(heroObj);
                    combineHeroObj = heroObj;
                }
                else
                {
                    combineHeroObj = CombineHeroObj.Clone(combineHeroObj, center, tarHeros[index], new CombineHeroObj.ClickHero(this.ClickHero));
                    this.m_HeroViewList.Add(combineHeroObj);
                }
                combineHeroObj.enabled = false;
                round++;
            }
        }
        this.UpdateHeroWidges();
    }
    /// <summary>
    /// Visibility pass for hero entries with a vertical margin of 75. With clip (26, 80, 720, 600)
    /// and the area at y 0, x runs from -334 to 386, so all four columns fit, and y runs from -295
    /// to 455.
    /// </summary>
    private void UpdateHeroWidges()
    {
        float left = this.m_HeroReset.panel.clipRange.x - this.m_HeroReset.panel.clipRange.z / 2f;
        float right = this.m_HeroReset.panel.clipRange.x + this.m_HeroReset.panel.clipRange.z / 2f;
        float bottom = this.m_HeroReset.panel.clipRange.y - this.m_HeroReset.panel.clipRange.w / 2f - this.m_HeroListArea.transform.localPosition.y - 75f;
        float top = this.m_HeroReset.panel.clipRange.y + this.m_HeroReset.panel.clipRange.w / 2f - this.m_HeroListArea.transform.localPosition.y + 75f;
        foreach (CombineHeroObj current in this.m_HeroViewList)
        {
            bool wasEnabled = current.enabled;
            current.enabled = (current.m_Center.x >= left && current.m_Center.x <= right && current.m_Center.y >= bottom && current.m_Center.y <= top);
            if (!wasEnabled && current.enabled)
            {
                current.UpdateData();
            }
            if (current.enabled)
            {
                current.transform.localPosition = current.m_Center;
            }
        }
        this.m_HeroReset.panel.Refresh();
    }

    /// <summary>
    /// Opens the hero detail popup at z -150 only for heroes that IsLogHeroPicID accepts; a tap on
    /// any other hero does nothing.
    /// </summary>
    private void ClickHero(CombineHeroObj obj)
    {
        this.m_HeroTarget = obj;
        if (GData.PlayerParams.IsLogHeroPicID(this.m_HeroTarget.m_HeroGroup.id))
        {
            if (GeneralWnd<CombineHeroData>.m_Self != null)
            {
                GeneralWnd<CombineHeroData>.DestroyWnd();
            }
            CombineHeroData combineHeroData = GeneralWnd<CombineHeroData>.Create("CombineHeroData", "ResGUI/CombineWnd/", false);
            combineHeroData.transform.parent = base.transform;
            combineHeroData.transform.localPosition = new Vector3(0f, 0f, -150f);
            NGUITools.SetActive(combineHeroData.gameObject, true);
            // The popup gets the group, the chosen recipe, and the hero chosen so far, so it can
            // compare the new pick with the current one.
            combineHeroData.SetData(this.m_HeroTarget.m_HeroGroup, this.m_ChoiceItemID, this.m_ChoiceHeroID);
            MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEHEROVIEW, BackKeys.BackBtnType.NULL);
        }
    }

    /// <summary>
    /// Shows the current filter's name and highlighted background; a value outside SortType leaves
    /// both unchanged.
    /// </summary>
    private void SetNowPick()
    {
        switch ((CombineWnd.SortType)this.m_SelectHeroType)
        {
            case CombineWnd.SortType.TC:
                this.m_HeroType.text = _STRINGDATA_.GetString(1173u);
                this.m_NowHeroGroupBG.LoadAndSetIconExbyAtlas("BtnTj_y", "ui17", true);
                break;
            case CombineWnd.SortType.GD:
                this.m_HeroType.text = _STRINGDATA_.GetString(1174u);
                this.m_NowHeroGroupBG.LoadAndSetIconExbyAtlas("Btn_GD_y", "ui17", true);
                break;
            case CombineWnd.SortType.PL:
                this.m_HeroType.text = _STRINGDATA_.GetString(1175u);
                this.m_NowHeroGroupBG.LoadAndSetIconExbyAtlas("Btn_PL_y", "ui17", true);
                break;
            case CombineWnd.SortType.Monster:
                this.m_HeroType.text = _STRINGDATA_.GetString(1176u);
                this.m_NowHeroGroupBG.LoadAndSetIconExbyAtlas("Btn_Mon_y", "ui17", true);
                break;
            case CombineWnd.SortType.Other:
                this.m_HeroType.text = _STRINGDATA_.GetString(1177u);
                this.m_NowHeroGroupBG.LoadAndSetIconExbyAtlas("Btn_Other_y", "ui17", true);
                break;
        }
    }
    #endregion


    /// <summary>
    /// Item categories numbered 1-9 in the order of m_ItemType and the category buttons. cType
    /// values 2-4 (the equipment members) use SetEquipData in the popup, and NULL follows as 10.
    /// </summary>
    public enum SelectType : byte
    {
        SelectCONSUME_ITEM = 1,
        SelectR_EQUIPMENT,
        SelectG_EQUIPMENT,
        SelectB_EQUIPMENT,

        SelectTREASURE_BOX,
        SelectITEM,
        SelectUPGRADE_ITEM,
        SelectSPECIAL_ITEM, 
        SelectANOTHER, 
        NULL
    }

    /// <summary>
    /// Hero group filters numbered 1-5 in the order of HeroTypeBtns, compared with
    /// _HEROGROUPDATA_.cGroup.
    /// </summary>
    public enum SortType : byte
    {
        TC = 1,
        GD,
        PL,
        Monster,
        Other
    }
    /// <summary>
    /// Screens handled by ChangeCombinType; CHOICEHERO and AFTERCHOICE share one root and differ in
    /// which parts of it are shown.
    /// </summary>
    public enum CombineType
    {
        MAINSCREEN,
        ITEMVIEW,
        CHOICEHERO,
        HEROVIEW,
        AFTERCHOICE
    }
    /// <summary>
    /// List layout for the item view: the grid (NORMAL) or the detail rows (DETAIL).
    /// </summary>
    public enum WndType
    {
        NORMAL,
        DETAIL
    }
}
