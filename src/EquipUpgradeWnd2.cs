/*
 * Runs a window for upgrading a hero's weapon or armor by spending smithing items. Init checks the
 * inventory and fills the equipment panel, then calls UpdateData, which redraws the per-stat slot
 * lights, the stat labels and the list of usable items. Clicks, the slider and the plus/minus
 * buttons change how many of the focused item are selected, and SetPriceAndOdds recomputes the
 * cost and the odds after each change. Confirming sends the smith request, and a chain of tween
 * callbacks plays the door and gear animation. That chain calls CheckPoint, which redraws with the
 * hero's fresh data, and ShowResult waits on m_CheckPoint before the result alert reopens the
 * doors.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using System.Linq;
using TELRELIN.NetworkTasks;
using System;

/// <summary>
/// Most click handlers return early while m_UpgradeAnimEnable is set, so the selection cannot
/// change while the upgrade animation is running.
/// </summary>
public class EquipUpgradeWnd2 : GeneralWnd<EquipUpgradeWnd2> {

	#region Public variable
	public UILabel m_UpgradeEquipSpend;
	public UISprite m_SuccessOddsPic;
	public UISprite m_HeroEquipPic;
	public UISprite m_HeroEquipType;
	public UILabel m_HeroEquipName;
	public UILabel m_HeroEquipRank;
	public Transform[] m_HeroEquipStatusArea;
	public UILabel[] m_HeroEquipValue;
	public UILabel[] m_HeroEquipBasic;
	public UIGrid[] m_HeroEquipStatusAreaGrid;
	public UILabel m_SuccessOdds;
	public UISprite m_MaxChooseTick;

	public GameObject m_LightEffect;
	public GameObject m_ItemCommentArea;
	public GameObject m_PlusBtn;
	public GameObject m_MinusBtn;

	// Animation
	public GameObject m_TheEightL;
	public GameObject m_TheEightR;

	public GameObject m_ChangeBtn; //  切換至選擇模式

	public GameObject m_MaxChooseBtn; // 最大化選擇物品按鈕

	public UIImageButton m_MoneyBtn;
	/// <summary>
	/// Holds the last price from SetPriceAndOdds, which the confirmation message in OnClickMoneyBtn
	/// shows.
	/// </summary>
	int m_nMoneyPrice;
	#endregion

	#region TweenPosition animation

	private const float SPEED = 8f;
	private const int MAX_SELECT_NUM = 10;

	// 門
	private Vector3 m_LeftDoorOpenPos = new Vector3(-360, -185, -50);
	private Vector3 m_LeftDoorClosePos = new Vector3(0, -185, -50);
	private Vector3 m_RightDoorOpenPos = new Vector3(360, -185, -50);
	private Vector3 m_RightDoorClosePos = new Vector3(0, -185, -50);
	private TweenPosition m_LeftDoor_TP = new TweenPosition();
	private TweenPosition m_RightDoor_TP = new TweenPosition();
	private const float DOOR_CHANGE_STATUS_DURATION = 0.4f;

	// GearParent
	public GameObject m_GearParent;
	private Vector3 m_Gear_Parent_From = new Vector3(0, -900, -300);
	private Vector3 m_Gear_Parent_To = new Vector3(0, -126, -300);
	private TweenPosition m_GearParent_TP = new TweenPosition();
	private const float GEAR_PARENT_DURATION = 0.5f;

	// Gear_Small
	public GameObject m_GearSmall;
	private Vector3 m_Gear_Small_From = new Vector3(0, 0, 360);
	private Vector3 m_Gear_Small_To = new Vector3(0, 0, -360);
	private TweenRotation m_GearSmall_TR = new TweenRotation();
	/// <summary>
	/// 15/8 seconds per loop; EquipUpdateAnim_GearLighting later sets this tween to 15, eight times
	/// slower.
	/// </summary>
	private const float GEAR_SMALL_DURATION = 1.875f; // 15/8

	// Gear_Big
	public GameObject m_GearBig;
	private Vector3 m_Gear_Big_From = new Vector3(0, 0, 360);
	private Vector3 m_Gear_Big_To = new Vector3(0, 0, -360);
	private TweenRotation m_GearBig_TR = new TweenRotation();
	/// <summary>
	/// 36/8 seconds per loop; EquipUpdateAnim_GearLighting later sets this tween to 36, again eight
	/// times slower.
	/// </summary>
	private const float GEAR_BIG_DURATION = 4.5f; // 36/8

	// Gear_Rotate
	public GameObject m_GearRotate;
	private Vector3 m_Gear_Rotate_From = new Vector3(0, 0, 0);
	private Vector3 m_Gear_Rotate_To = new Vector3(0, 0, 135);
	private TweenRotation m_GearRotate_TR = new TweenRotation();
	private const float GEAR_ROTATE_DURATION = 2f;

	// Light
	public GameObject m_LightForGear;
	private float m_Gear_Light_From;
	private float m_Gear_Light_To = 1;
	private TweenAlpha m_GearLight_TA = new TweenAlpha();
    private const float GEAR_LIGHT_DURATION = 0.4f;

	// Animation Switch
	public bool m_UpgradeAnimEnable = false;

    public List<StatusLight> m_StatusLightHaveEffect = new List<StatusLight>();
	#endregion

    public UIGrid m_Grid;

    public GameObject m_TopArrowSignObj;
	public GameObject m_BottomArrowSignObj;

	#region Local variable
	
	/// <summary>
	/// 99 in all four fields marks that no stats have been read yet, so the first UpdateData draws
	/// plain lights. After that, GetEquipStat overwrites them with the reinforcement counts last
	/// shown, and the next UpdateData compares those with the new counts.
	/// </summary>
	private uint uAtk = 99, uDef = 99, uHp = 99, uCrit = 99;
    /// <summary>
    /// The reinforcement counts that UpdateData reads for the equipment currently shown.
    /// </summary>
    private uint uReinAtk, uReinDef, uReinHp, uReinCrit;
	private bool m_ChooseMax = false;
    private AlertYesNo m_AlertYesNoWnd = null;
	#endregion

    private DB_HERO_DATA m_HeroDBData = null;
    private _EQUIPDATA_ m_EquipData = null;
    private byte m_cEquipType;
	/// <summary>
	/// Maps each list entry's name key (see ResetSmithItems) to its ItemObj, and is rebuilt on
	/// every ResetSmithItems.
	/// </summary>
	Dictionary<string,ItemObj> m_ItemObjs = new Dictionary<string, ItemObj>();
    /// <summary>
    /// The item currently focused in the list; the slider, the buttons and the detail labels all
    /// act on it.
    /// </summary>
    private ItemObj m_OldTarget = null;
    private ItemObj m_Target = null;

	/// <summary>
	/// Set once the stat lights have been redrawn after an upgrade. WaitForCheckPoint polls it, and
	/// UpgradeAnimationEnd clears it.
	/// </summary>
	public bool m_CheckPoint = false; // for animation ending.

    public UISprite m_Icon;
    public UILabel m_ItemRank;
    public UILabel m_ItemName;
    public UILabel m_ItemComment;
    public UISlider m_Slider;
    public UILabel m_UseNum;
	
	/// <summary>
	/// Binds the buttons. The money button adds its handler with += while the others replace any
	/// existing onClick.
	/// </summary>
	void Start(){
		UIEventListener.Get(m_PlusBtn).onClick = PlusNum;
		UIEventListener.Get(m_MinusBtn).onClick = MinusNum;
		UIEventListener.Get(m_MoneyBtn.gameObject).onClick += OnClickMoneyBtn;
        
		UIEventListener.Get(m_ChangeBtn).onClick = OnClickChangeBtn;
		UIEventListener.Get(m_MaxChooseBtn).onClick = ClickMaxChooseBtn;
	}

    /// <summary>
    /// Returns early if the hero is null, or if the player owns no smithing item of type A, G or B
    /// with a positive nSPVal. The same filter decides which items ResetSmithItems lists.
    /// </summary>
    public void Init(DB_HERO_DATA heroDBData, byte equipType) {

        if (heroDBData == null) {
            GData.ShowMsgAndOpenMainWnd(_STRINGDATA_.GetString(5323) + ":EquipUpgradeWnd2");
            return;
        }
        if (GData.PlayerParams.m_ItemDatas.Values.ToList().FindAll(r =>
        {
            _ITEMDATA_ data = _GAMEDATA_<uint, _ITEMDATA_>.GetData(r.uXID);
            if (data == null)
                return false;
            if (data.nSPVal <= 0)
                return false;
            switch (data.cType)
            {
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_A:
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_G:
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_B:
                    return true;
                default:
                    return false;
            }
        }).Count <= 0)
        {
            AlertWnd.Create(MainScreen.self.transform, new Vector3(0, 0, -1000), _STRINGDATA_.GetString(1266), MainScreen.self.m_BackKeys.PlayBackFunc);
			return;
        }
		
		if( GData.CheckCountry_JP() ) 
			m_SuccessOddsPic.LoadAndSetIconExbyAtlas("Equip_SuccessOdds_JP", "uiWordForJP");
		else 
			m_SuccessOddsPic.LoadAndSetIconExbyAtlas("Equip_SuccessOdds", "uiWordForTW");
			
        // The window is activated only after both checks pass, so a failed check leaves it as it
        // was.
        if (!this.gameObject.activeSelf)
            this.gameObject.SetActive(true);

		m_HeroDBData = heroDBData;
		m_cEquipType = equipType;

		// Get the player wanted to upgrade
		if (equipType == (byte)CEquipType.Weapon) {
			m_EquipData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData(heroDBData.uWeapon);
		}
		else if (equipType == (byte)CEquipType.Armor) {
			m_EquipData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData(heroDBData.uArmor);
		}

		// Setting the EquipWndObj_Ver2 BasicAttibute
		m_HeroEquipName.text = m_EquipData.pName;
		m_HeroEquipRank.text = m_EquipData.cRank.ToString();
        //修改成依照SpriteName載入圖
        m_HeroEquipPic.LoadAndSetIconExbyItemIcon(m_EquipData.pIcon, m_EquipData.pPath, null);
		// The job icon follows the equipment's attribute; other attribute values leave the icon
		// sprite as it was.
		switch (m_EquipData.cAttrib) {
			case (byte)CAttribute.ALL:
				m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_R", "ui_common01");
				break;
			case (byte)CAttribute.STR:
				m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_G", "ui_common01");
				break;
			case (byte)CAttribute.INT:
				m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_B", "ui_common01");
				break;
		}

		UpdateData(heroDBData, equipType);

		// Shows the smith tutorial while the player's Smith new-hand flag is still unset.
		if (!GData.PlayerParams.CheckNewHandFlag(PlayerDBData.NEW_HAND_FLAG.Smith))
			NewHandWnd.ShowNewHand((int)NewHandID.Com_22, null);
	}

	/// <summary>
	/// Redraws everything from the given hero record. Init calls it, and CheckPoint calls it after
	/// an upgrade with data fetched again by the hero's unique ID.
	/// </summary>
	public void UpdateData(DB_HERO_DATA heroDBData, byte equipType) {
		if (heroDBData == null) {
			GData.ShowMsgAndOpenMainWnd(_STRINGDATA_.GetString(5323) + ":EquipUpgradeWnd2:UpdateData");
			return;
		}
		
		m_HeroDBData = heroDBData;

		// Picks the weapon or the armor reinforcement counts according to equipType.
		uReinAtk = (equipType == (byte)CEquipType.Weapon) ? heroDBData.uWReinATK : heroDBData.uAReinATK;
		uReinDef = (equipType == (byte)CEquipType.Weapon) ? heroDBData.uWReinDEF : heroDBData.uAReinDEF;
		uReinHp = (equipType == (byte)CEquipType.Weapon) ? heroDBData.uWReinHP : heroDBData.uAReinHP;
		uReinCrit = (equipType == (byte)CEquipType.Weapon) ? heroDBData.uWReinCRIT : heroDBData.uAReinCRIT;

		// Clear all status
		for (int i = 0; i < m_HeroEquipStatusArea.Length; i++) {
			// The four areas are attack, defence, HP and crit in index order, and each is emptied
			// the same way.
			switch (i) {
				case 0:
					for (int j = 0; j < m_HeroEquipStatusArea[i].gameObject.transform.childCount; j++) {
						// Destroy only takes effect at the end of the frame, so DetachChildren
						// below also unparents the old lights and the grid Reposition no longer
						// sees them.
						Destroy(m_HeroEquipStatusArea[i].gameObject.transform.GetChild(j).gameObject);
					}
					m_HeroEquipStatusArea[i].gameObject.transform.DetachChildren();
					break;
				case 1:
					for (int j = 0; j < m_HeroEquipStatusArea[i].gameObject.transform.childCount; j++) {
						Destroy(m_HeroEquipStatusArea[i].gameObject.transform.GetChild(j).gameObject);
					}
					m_HeroEquipStatusArea[i].gameObject.transform.DetachChildren();
					break;
				case 2:
					for (int j = 0; j < m_HeroEquipStatusArea[i].gameObject.transform.childCount; j++) {
						Destroy(m_HeroEquipStatusArea[i].gameObject.transform.GetChild(j).gameObject);
					}
					m_HeroEquipStatusArea[i].gameObject.transform.DetachChildren();
					break;
				case 3:
					for (int j = 0; j < m_HeroEquipStatusArea[i].gameObject.transform.childCount; j++) {
						Destroy(m_HeroEquipStatusArea[i].gameObject.transform.GetChild(j).gameObject);
					}
					m_HeroEquipStatusArea[i].gameObject.transform.DetachChildren();
					break;
			}				
		}

		// The sentinel is present only before GetEquipStat has run, so the first draw makes plain
		// lights and later draws animate the change.
		if (uAtk == 99 && uDef == 99 && uHp == 99 && uCrit == 99) {
			// Set all the status
			for (int i = 0; i < m_HeroEquipStatusArea.Length; i++) {
				switch (i) {
					case 0:
						// Add Status
						for (uint j = 0; j < m_EquipData.uATKCap; j++) {
							// Creates one light per slot up to the equipment's attack cap, passing
							// the slot index and j >= uAtk as the last argument.
							StatusLight.Create(m_HeroEquipStatusArea[i], uReinAtk, j, j >= uAtk);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					case 1:
						// Add Status
						for (uint j = 0; j < m_EquipData.uDEFCap; j++) {
							StatusLight.Create(m_HeroEquipStatusArea[i], uReinDef, j, j >= uDef);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					case 2:
						// Add Status
						for (uint j = 0; j < m_EquipData.uHPCap; j++) {
							StatusLight.Create(m_HeroEquipStatusArea[i], uReinHp, j, j >= uHp);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					case 3:
						// Add Status
						for (uint j = 0; j < m_EquipData.uCRITCap; j++) {
							StatusLight.Create(m_HeroEquipStatusArea[i], uReinCrit, j, j >= uCrit);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
				}				
			}
		}
		else
			StartCoroutine(AddLight());

		// Run after the lights are built, because GetEquipStat inside it replaces uAtk..uCrit with
		// the new counts, which become the old counts for the next redraw.
		EquipAttrCalcAndShow(m_cEquipType);
		ResetSmithItems();		
	}

	/// <summary>
	/// Highlights the slots gained by the last upgrade. With a previous uAtk of 2, a new uReinAtk
	/// of 4 and a cap of 5, slots 2 and 3 are created with 0 and false and collected, and slots 0,
	/// 1 and 4 are created normally.
	/// </summary>
	IEnumerator AddLight() {
		// Copies are taken because EquipAttrCalcAndShow overwrites uAtk..uCrit after the first
		// yield, while the loops here still need the old counts.
		uint uTempAtk = uAtk, uTempDef = uDef, uTempHp = uHp, uTempCrit = uCrit;
		List<StatusLight> LightObjs = new List<StatusLight>();
		for (int i = 0; i < m_HeroEquipStatusArea.Length; i++) {
			switch (i) {
				case 0:
					{
						// Add Neon light
						for (uint j = 0; j < m_EquipData.uATKCap; j++) {
                            StatusLight sLight = null;
                            if (j >= uTempAtk && j < uReinAtk)
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], 0, j, false);
                            }
                            else
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], uReinAtk, j, j >= uTempAtk);
                            }

							if (j >= uTempAtk && j < uReinAtk) {
								LightObjs.Add(sLight);
							}
                            m_HeroEquipStatusAreaGrid[i].Reposition();
						}
					}
					break;
				case 1:
					{
						// Add Neon light
						for (uint j = 0; j < m_EquipData.uDEFCap; j++) {
                            StatusLight sLight = null;
                            if (j >= uTempDef && j < uReinDef)
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], 0, j, false);
                            }
                            else
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], uReinDef, j, j >= uTempDef);
                            }

                            if (j >= uTempDef && j < uReinDef)
							{
                                LightObjs.Add(sLight);
							}
							m_HeroEquipStatusAreaGrid[i].Reposition();
						}
					}
					break;
				case 2:
					{
						// Add Neon light
						for (uint j = 0; j < m_EquipData.uHPCap; j++) {
                            StatusLight sLight = null;
                            if (j >= uTempHp && j < uReinHp)
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], 0, j, false);
                            }
                            else
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], uReinHp, j, j >= uTempHp);
                            }      

							if (j >= uTempHp && j < uReinHp) {
								LightObjs.Add(sLight);
							}
							m_HeroEquipStatusAreaGrid[i].Reposition();
						}
					}
					break;
				case 3:
					{
						// Add Neon light
						for (uint j = 0; j < m_EquipData.uCRITCap; j++) {				
                            StatusLight sLight = null;
                            if (j >= uTempCrit && j < uReinCrit)
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], 0, j, false);
                            }
                            else
                            {
                                sLight = StatusLight.Create(m_HeroEquipStatusArea[i], uReinCrit, j, j >= uTempCrit);
                            }        

							if (j >= uTempCrit && j < uReinCrit) {
								LightObjs.Add(sLight);
							}
							m_HeroEquipStatusAreaGrid[i].Reposition();
						}
					}
					break;
			}				
		}
	
		// Plays a particle effect and a sound on each gained slot in turn and switches its sprite
		// to the grown look, 0.5 s apart, so three gained slots take about 1.5 s.
		foreach (var statusLight in LightObjs)
		{
			statusLight.m_EffectObj = GData.dataLoadManager.LoadParticleObject("3021");
			statusLight.m_EffectObj.transform.parent = statusLight.transform;
			statusLight.m_EffectObj.transform.localPosition = new Vector3(0, 0, -30);
			statusLight.m_EffectObj.transform.localScale = new Vector3(1, 1, 1);
			statusLight.m_EffectObj.SetActive(true);
            GData.soundManager.PlaySound("battle_flash02", "ResDATA/SOUND", true);

			statusLight.m_Equip_Status.spriteName = "Equip_GrGrowed";
			statusLight.m_Equip_Status.MakePixelPerfect();
			// The effect object is destroyed one second after it is created.
			Destroy(statusLight.m_EffectObj.gameObject, 1f);
			yield return new WaitForSeconds(GEAR_PARENT_DURATION);
		}
		// The flag is set after the last gained slot has been shown.
		m_CheckPoint = true;
	}

	/// <summary>
	/// Fills the four stat rows. Each green bonus label is left empty when its reinforcement count
	/// is 0, and each base label shows the equipment's own value.
	/// </summary>
	public void EquipAttrCalcAndShow(byte equipType)
	{
		if (m_HeroDBData == null) return;
		if (m_EquipData == null) return;

		GetEquipStat(equipType);

		// A hero built only from ID and level, with no team position, is passed as the base for
		// the bonus formulas.
		ProtoHero PHeroNude = new ProtoHero(m_HeroDBData.uXID, m_HeroDBData.nLevel, CTeamPos.None);
        m_HeroEquipValue[0].text = (uAtk == 0) ? string.Empty : "[006600]+" + GetStatusPoint(PHeroNude, m_EquipData, EquipWndObj_Ver2.StatusType.ATTACK).ToString();
        m_HeroEquipBasic[0].text = (m_EquipData.nATK == 0) ? "0" : m_EquipData.nATK.ToString();

        m_HeroEquipValue[1].text = (uDef == 0) ? string.Empty : "[006600]+" + GetStatusPoint(PHeroNude, m_EquipData, EquipWndObj_Ver2.StatusType.DEFENCE).ToString();
        m_HeroEquipBasic[1].text = (m_EquipData.nDEF == 0) ? "0" : m_EquipData.nDEF.ToString();

        m_HeroEquipValue[2].text = (uHp == 0) ? string.Empty : "[006600]+" + GetStatusPoint(PHeroNude, m_EquipData, EquipWndObj_Ver2.StatusType.HEALTH).ToString();
        m_HeroEquipBasic[2].text = (m_EquipData.nHP == 0) ? "0" : m_EquipData.nHP.ToString();

        // Crit is shown as a percentage, so a formula result of 0.05 becomes "+5%".
        m_HeroEquipValue[3].text = (uCrit == 0) ? string.Empty : "[006600]+" +
            (CalculationsData.GetHeroAttributeWithEquip(PHeroNude.fCritWithLevel, uCrit, uCrit, m_EquipData.fCRIT, m_EquipData.fCRIT, 0, m_EquipData.cType) * 100) + "%";
        // The base crit is also a fraction, so an fCRIT of 0.12 shows as "12%".
        m_HeroEquipBasic[3].text = (m_EquipData.fCRIT == 0) ? "0" : (m_EquipData.fCRIT * 100).ToString() + "%";
	}
	/// <summary>
	/// Copies the weapon or armor reinforcement counts of m_HeroDBData into uAtk..uCrit.
	/// </summary>
	public void GetEquipStat(byte equipType)
	{
		uAtk = (equipType == (byte)CEquipType.Weapon) ? m_HeroDBData.uWReinATK : m_HeroDBData.uAReinATK;
		uDef = (equipType == (byte)CEquipType.Weapon) ? m_HeroDBData.uWReinDEF : m_HeroDBData.uAReinDEF;
		uHp = (equipType == (byte)CEquipType.Weapon) ? m_HeroDBData.uWReinHP : m_HeroDBData.uAReinHP;
		uCrit = (equipType == (byte)CEquipType.Weapon) ? m_HeroDBData.uWReinCRIT : m_HeroDBData.uAReinCRIT;
	}
	
	/// <summary>
	/// Rebuilds the item list from the inventory, focuses one entry, shows the scroll arrows and
	/// refreshes the price.
	/// </summary>
	private void ResetSmithItems()
	{
        m_ItemObjs.Clear();

		// Clear
		for (int i = m_Grid.transform.childCount - 1; i >= 0; i-- )
		{
			DestroyImmediate(m_Grid.transform.GetChild(i).gameObject);
		}

        SortedList<long, DB_ITEM_DATA> sortedItems = new SortedList<long, DB_ITEM_DATA>();

        foreach (var item in GData.PlayerParams.m_ItemDatas.Values)
        {
            _ITEMDATA_ itemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(item.uXID);
            if (itemData == null)
                continue;
            if (itemData.nSPVal <= 0)
                continue;
            long sortValue = 0;
            switch (itemData.cType)
            {
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_A:
                    // Items whose type matches the equipment's attribute (A with ALL, G with STR,
                    // B with INT) keep their unique ID as the sort key. The others are offset by
                    // 10^17, so every matching item sorts before every non-matching one.
                    sortValue = m_EquipData.cAttrib == (byte)CAttribute.ALL ? item.lUniqID : item.lUniqID + 100000000000000000;
                    break;
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_G:
                    sortValue = m_EquipData.cAttrib == (byte)CAttribute.STR ? item.lUniqID : item.lUniqID + 100000000000000000;
                    break;
                case (byte)_ITEMDATA_._TYPE_.ITEM_SMITH_ITEM_B:
                    sortValue = m_EquipData.cAttrib == (byte)CAttribute.INT ? item.lUniqID : item.lUniqID + 100000000000000000;
                    break;
                default:
                    continue;
            }
            // SortedList.Add throws if two items produce the same key.
            sortedItems.Add(sortValue, item);
        }
        if (sortedItems.Count > 0)
        {
            foreach (var item in sortedItems)
            {
                // Keys of matching items start with "_" and the others do not. For example, item 7
                // with UID 42 is keyed "_7_42" when it matches and "7_42" when it does not.
                string hashKey = item.Key >= 100000000000000000 ? item.Value.uXID.ToString() + "_" + item.Value.lUniqID.ToString() : "_" + item.Value.uXID.ToString() + "_" + item.Value.lUniqID.ToString();
                ItemObj itemObj = ItemObj.Create(m_Grid.transform, new Vector3(0, 0, -5), item.Value, ClickItem, null, false, false);
                itemObj.SelectNum(0);
                itemObj.name = hashKey;
                m_ItemObjs.Add(hashKey, itemObj);
                // Adds a drag component if the created item lacks one, so the entry can be dragged
                // within the panel.
                if (itemObj.gameObject.GetComponent<UIDragPanelContents>() == null)
                    itemObj.gameObject.AddComponent<UIDragPanelContents>();
            }
        }
		if (m_ItemObjs.Count > 0){
			// Focuses whichever entry the dictionary enumerates first, which also fills the detail
			// labels and the slider.
			ClickItem(m_ItemObjs.First().Value);
            m_Grid.repositionNow = true;
        }
                
		// The scroll arrows appear only when there are more than 8 entries.
		m_TopArrowSignObj.SetActive(m_ItemObjs.Count > 8);
		m_BottomArrowSignObj.SetActive(m_ItemObjs.Count > 8);
		SetPriceAndOdds();
	}

    #region Smith-related
    /// <summary>
    /// Sends every listed item with its selected count, zero included, to SmithEquip. If SmithEquip
    /// returns false, the labels and m_nMoneyPrice keep their previous values.
    /// </summary>
    private void SetPriceAndOdds()
	{
        Dictionary<DB_ITEM_DATA, int> itemObjs = new Dictionary<DB_ITEM_DATA, int>();
		foreach( var Item in m_ItemObjs.Values){
            itemObjs.Add(Item.m_ItemDBData, Item.GetSelectNum());
		}

        int price;
        float successOdds;
        int enforceLevel;
        List<_EQUIPDATA_.EffectType> extraAttribute;
        if (!CalculationsData.SmithEquip(m_cEquipType, m_HeroDBData, itemObjs, out price, out successOdds, out enforceLevel, out extraAttribute))
            return; 
        
        m_nMoneyPrice = price;

        m_UpgradeEquipSpend.text = _STRINGDATA_.GetString(101) + m_nMoneyPrice.ToString();
        // The odds are truncated, not rounded, so 0.756 is shown as "75%".
        m_SuccessOdds.text = ((int)(successOdds * 100)).ToString() + "%";
	}

    /// <summary>
    /// Starts the animation chain. Each step's tween onFinished starts the next: close doors, gear
    /// rises, gears spin, light fades in, light fades out, then CheckPoint.
    /// </summary>
    public void StartUpgradeAnimation()
    {
        m_UpgradeAnimEnable = true;
        EquipUpdateAnim_CloseDoors();
    }


    /// <summary>
    /// ComponentCatching reuses the TweenPosition already on each door object, so replaying the
    /// tween does not stack new components.
    /// </summary>
    public void EquipUpdateAnim_CloseDoors()
    {
        if (!m_UpgradeAnimEnable) return;

        ComponentCatching(ref m_TheEightL, ref m_LeftDoor_TP);
        ComponentCatching(ref m_TheEightR, ref m_RightDoor_TP);
        m_LeftDoor_TP.duration = DOOR_CHANGE_STATUS_DURATION;
        m_LeftDoor_TP.from = m_LeftDoorOpenPos;
        m_LeftDoor_TP.to = m_LeftDoorClosePos;
        m_LeftDoor_TP.style = UITweener.Style.Once;
        m_RightDoor_TP.duration = DOOR_CHANGE_STATUS_DURATION;
        m_RightDoor_TP.from = m_RightDoorOpenPos;
        m_RightDoor_TP.to = m_RightDoorClosePos;
        m_RightDoor_TP.style = UITweener.Style.Once;
        // Only the left door's finish triggers the next step, because both doors share the same
        // duration.
        m_LeftDoor_TP.onFinished = EquipUpdateAnim_GearAppear;
        m_LeftDoor_TP.Play(true);
        m_RightDoor_TP.Play(true);

        GData.soundManager.PlayClickDoor();
    }

    public void EquipUpdateAnim_GearAppear(UITweener tweener)
    {
        
        if (!m_UpgradeAnimEnable) return;
    
        ComponentCatching(ref m_GearParent, ref m_GearParent_TP);
        m_GearParent_TP.duration = GEAR_PARENT_DURATION;
        m_GearParent_TP.from = m_Gear_Parent_From;
        m_GearParent_TP.to = m_Gear_Parent_To;
        m_GearParent_TP.style = UITweener.Style.Once;
        m_GearParent_TP.onFinished = EquipUpdateAnim_GearRotate;
        m_GearParent_TP.Play(true);
    }

    public void EquipUpdateAnim_GearRotate(UITweener tweener)
    {
        if (!m_UpgradeAnimEnable) return;

        ComponentCatching(ref m_GearBig, ref m_GearBig_TR);
        ComponentCatching(ref m_GearSmall, ref m_GearSmall_TR);
        ComponentCatching(ref m_GearRotate, ref m_GearRotate_TR);
        m_GearBig_TR.duration = GEAR_BIG_DURATION;
        m_GearBig_TR.from = m_Gear_Big_From;
        m_GearBig_TR.to = m_Gear_Big_To;
        m_GearBig_TR.style = UITweener.Style.Loop;
        // The big gear starts 2.5/32 = 0.078125 s after the small one.
        m_GearBig_TR.delay = 2.5f / 32;
        m_GearSmall_TR.duration = GEAR_SMALL_DURATION;
        m_GearSmall_TR.from = m_Gear_Small_From;
        m_GearSmall_TR.to = m_Gear_Small_To;
        m_GearSmall_TR.style = UITweener.Style.Loop;
        m_GearRotate_TR.duration = GEAR_ROTATE_DURATION;
        m_GearRotate_TR.from = m_Gear_Rotate_From;
        m_GearRotate_TR.to = m_Gear_Rotate_To;
        m_GearRotate_TR.style = UITweener.Style.Once;
        // The one-shot 135° rotation drives the chain, while the two looping gears keep turning.
        m_GearRotate_TR.onFinished = EquipUpdateAnim_GearLighting;
        m_GearBig_TR.Play(true);
        m_GearSmall_TR.Play(true);
        m_GearRotate_TR.Play(true);
    }

    /// <summary>
    /// Slows the looping gears to eight times their first period. This runs before the enable
    /// check, so the gears keep turning slowly even if the flag was cleared.
    /// </summary>
    public void EquipUpdateAnim_GearLighting(UITweener tweener)
    {
        m_GearSmall_TR.duration = 15;
        m_GearBig_TR.duration = 36;
        m_GearBig_TR.Play(true);
        m_GearSmall_TR.Play(true);
        if (!m_UpgradeAnimEnable) return;
        ComponentCatching(ref m_LightForGear, ref m_GearLight_TA);
        m_GearLight_TA.duration = GEAR_LIGHT_DURATION;
        m_GearLight_TA.from = m_Gear_Light_From;
        m_GearLight_TA.to = m_Gear_Light_To;
        m_GearLight_TA.style = UITweener.Style.Once;
        m_GearLight_TA.onFinished = EquipUpdateAnim_GearDarking;
        m_GearLight_TA.Play(true);
        GData.soundManager.PlaySound("facility_upgrade");
    }

    /// <summary>
    /// Plays the same alpha tween backwards to fade the light out, and redirects its finish to
    /// CheckPoint.
    /// </summary>
    public void EquipUpdateAnim_GearDarking(UITweener tweener)
    {
        if (!m_UpgradeAnimEnable) return;
        m_GearLight_TA.onFinished = CheckPoint;
        m_GearLight_TA.Play(false);
    }
    /// <summary>
    /// Redraws with the hero record fetched again by unique ID, which starts AddLight for the
    /// gained slots, then sets m_CheckPoint.
    /// </summary>
    public void CheckPoint(UITweener tweener) {

        UpdateData(GData.PlayerParams.GetHeroDataBylUniqID(m_HeroDBData.lUniqID), m_cEquipType);
        if (!m_CheckPoint)
            m_CheckPoint = true;
    }
    /// <summary>
    /// Ignored unless the animation is running; otherwise it waits for the redraw before showing
    /// the result.
    /// </summary>
    public void ShowResult(uint total, uint bonus, string result = "")
    {
        if (!m_UpgradeAnimEnable) return;
        StartCoroutine(WaitForCheckPoint(total, bonus, result));
    }

    /// <summary>
    /// Checks once per frame. A nonzero total picks string 1271 when total exceeds bonus and 1256
    /// otherwise, and a zero total picks 1272. Closing the alert continues the animation.
    /// </summary>
    IEnumerator WaitForCheckPoint(uint total, uint bonus, string result ="") {
        while (true)
        {
            if (m_CheckPoint)
            {
                if (total != 0)
                {
                    string ResultShow = (total > bonus) ? _STRINGDATA_.GetString(1271) : _STRINGDATA_.GetString(1256);
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), ResultShow + result, EquipUpdateAnim_GearDisappear);

                }
                else
                {
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1300), _STRINGDATA_.GetString(1272), EquipUpdateAnim_GearDisappear);
                }
				yield break;
            }
			yield return null;
		}
	}

    public void EquipUpdateAnim_GearDisappear() {
        if (!m_UpgradeAnimEnable) return;
        StartCoroutine(GearDisAppearCoroutine());
        GData.soundManager.PlayFacilitieClose();
    }

    /// <summary>
    /// Holds for one second, then plays the gear rise backwards and, when that ends, reopens the
    /// doors.
    /// </summary>
    IEnumerator GearDisAppearCoroutine() {
        yield return new WaitForSeconds(1.0f);
        m_GearParent_TP.onFinished = EquipUpdateAnim_OpenDoors;
        m_GearParent_TP.Play(false);
    }

    public void EquipUpdateAnim_OpenDoors(UITweener tweener)
    {
        if (!m_UpgradeAnimEnable) return;
        m_LeftDoor_TP.Play(false);
        m_RightDoor_TP.Play(false);
        // onFinished is assigned after Play, which still works because the callback is read only
        // when the tween ends.
        m_LeftDoor_TP.onFinished = UpgradeAnimationEnd;
    }

    /// <summary>
    /// Clears the callbacks and flags so that a new upgrade starts the chain from the beginning.
    /// </summary>
    public void UpgradeAnimationEnd(UITweener tweener)
    {

        TweenReset();
		m_CheckPoint = false;
		m_UpgradeAnimEnable = false;
    }
    
    
    /// <summary>
    /// The alpha and rotation tweens are also Reset, so the next run starts from their from values.
    /// </summary>
    public void TweenReset()
    {
        if (m_LeftDoor_TP != null) { m_LeftDoor_TP.onFinished = null; m_LeftDoor_TP.enabled = false; }
        if (m_RightDoor_TP != null) { m_RightDoor_TP.onFinished = null; m_RightDoor_TP.enabled = false; }
        if (m_GearParent_TP != null) { m_GearParent_TP.onFinished = null; m_GearParent_TP.enabled = false; }
        if (m_GearLight_TA != null) { m_GearLight_TA.onFinished = null; m_GearLight_TA.enabled = false; m_GearLight_TA.Reset(); }
        if (m_GearSmall_TR != null) { m_GearSmall_TR.onFinished = null; m_GearSmall_TR.enabled = false; m_GearSmall_TR.Reset(); }
        if (m_GearBig_TR != null) { m_GearBig_TR.onFinished = null; m_GearBig_TR.enabled = false; m_GearBig_TR.Reset(); }
        if (m_GearRotate_TR != null) { m_GearRotate_TR.onFinished = null; m_GearRotate_TR.enabled = false; m_GearRotate_TR.Reset(); }
    }

    
    /// <summary>
    /// Uses the existing TweenPosition unless multiple is true, in which case another component is
    /// added. The two overloads below do the same for rotation and alpha tweens.
    /// </summary>
    public void ComponentCatching(ref GameObject obj, ref TweenPosition tweenPos, bool multiple = false)
    {
        if (obj.GetComponent<TweenPosition>() == null)
            tweenPos = obj.AddComponent<TweenPosition>();
        else
            tweenPos = multiple ? obj.AddComponent<TweenPosition>() : obj.GetComponent<TweenPosition>();
    }

    public void ComponentCatching(ref GameObject obj, ref TweenRotation tweenRotate, bool multiple = false)
    {
        if (obj.GetComponent<TweenRotation>() == null)
            tweenRotate = obj.AddComponent<TweenRotation>();
        else
            tweenRotate = multiple ? obj.AddComponent<TweenRotation>() : obj.GetComponent<TweenRotation>();
    }

    public void ComponentCatching(ref GameObject obj, ref TweenAlpha tweenAlpha, bool multiple = false)
    {
        if (obj.GetComponent<TweenAlpha>() == null)
            tweenAlpha = obj.AddComponent<TweenAlpha>();
        else
            tweenAlpha = multiple ? obj.AddComponent<TweenAlpha>() : obj.GetComponent<TweenAlpha>();
    }

	#endregion
	#region Click behaviour
	/// <summary>
	/// Flips the slider and the item comment area, each from its own current state.
	/// </summary>
	private void OnClickChangeBtn(object obj)
	{
		if( m_UpgradeAnimEnable ) return;
        m_Slider.gameObject.SetActive(!m_Slider.gameObject.activeSelf);
		m_ItemCommentArea.SetActive(!m_ItemCommentArea.activeSelf);
	}
	
	private void OnClickMoneyBtn(object obj)
	{
		if( m_UpgradeAnimEnable ) return;

		bool Check = true;
		
		// The confirmation opens only if at least one listed item has a selected count above zero.
		foreach( var Item in m_ItemObjs.Values){
			int Num = Item.GetSelectNum();
			if (Num > 0){
				Check = false;
				break;
			}
		}
		
		if( Check	) return;
		
		// Any confirmation already open is destroyed, so at most one is kept in m_AlertYesNoWnd.
		if( m_AlertYesNoWnd != null) GameObject.Destroy(m_AlertYesNoWnd.gameObject);
		
		// The Japanese build passes the currency text and the price to format string 1270 in the
		// opposite order.
		string Msg = !GData.CheckCountry_JP() ? string.Format(_STRINGDATA_.GetString(1270), m_nMoneyPrice, _STRINGDATA_.GetString(101)) : string.Format(_STRINGDATA_.GetString(1270), _STRINGDATA_.GetString(101), m_nMoneyPrice);
        m_AlertYesNoWnd = AlertYesNo.Create(transform, new Vector3(0, 0, -1300), Msg, ClickYes, null);
	}

	/// <summary>
	/// Sends the hero UID, the equipment type and the chosen items as two parallel arrays.
	/// Dictionary Keys and Values enumerate in matching order, so each UID lines up with its count.
	/// </summary>
	private void ClickYes()
	{
        C2M_SmithEquip2 protocol = new C2M_SmithEquip2();
        protocol.lHeroUID = m_HeroDBData.lUniqID;
        protocol.cEquipType = m_cEquipType;
		Dictionary<long, int> itemUIDsAndNums = new Dictionary<long,int>();
		foreach( var Item in m_ItemObjs.Values){
			int Num = Item.GetSelectNum();
			if (Num > 0){
				itemUIDsAndNums.Add(Item.m_ItemDBData.lUniqID, Num);
			}
		}
		protocol.lUpgradeItemUIDs = itemUIDsAndNums.Keys.ToArray();
        protocol.nUpgradeItemCounts = itemUIDsAndNums.Values.ToArray();
        NetworkTask.PostPacket(protocol);
        GData.soundManager.PlayFacilitieClose();
	}

    /// <summary>
    /// Moves the focus to Obj. The previous target is deselected first, and a null Obj just clears
    /// the focus.
    /// </summary>
    private void ClickItem(ItemObj Obj)
    {
        if (m_UpgradeAnimEnable) return;

        if (m_OldTarget != null)
        {
            m_OldTarget.CancelSelect();
        }
        m_OldTarget = Obj;
        if (m_OldTarget == null)
            return;

        m_OldTarget.Select();

        m_Icon.LoadAndSetIconExbyItemIcon(m_OldTarget.m_ItemData.pIcon, m_OldTarget.m_ItemData.pPath, null);
        m_ItemRank.text = m_OldTarget.m_ItemData.cRank.ToString();
        m_ItemName.text = m_OldTarget.m_ItemData.pName;
        m_ItemComment.text = m_OldTarget.m_ItemData.pComment;
        // With "max" toggled on, focusing an item selects its whole stack.
        if (m_ChooseMax)
        {
            ChooseMaxToTarget();
        }

        int selectNum = m_OldTarget.GetSelectNum();
        m_UseNum.text = selectNum.ToString();
        // A stack of n gives n+1 slider steps. For n = 4 the positions are 0, 0.25, 0.5, 0.75 and
        // 1, so each step is one item.
        m_Slider.numberOfSteps = (m_OldTarget.m_ItemDBData.uNum > 0) ? (int)m_OldTarget.m_ItemDBData.uNum + 1 : 0;
        m_Slider.sliderValue = selectNum * 1f / m_OldTarget.m_ItemDBData.uNum;
    }

    /// <summary>
    /// Turns the slider fraction into a count. With a stack of 4 and a fraction of 0.6, 2.4 rounds
    /// to 2 and the slider snaps back to 0.5.
    /// </summary>
    public void OnSliderChange(object Step)
    {
        if (m_OldTarget == null)
            return;

        float f = (float)Step;
        int selectNum = Mathf.RoundToInt((int)m_OldTarget.m_ItemDBData.uNum * f);
            
        m_UseNum.text = selectNum.ToString();
        m_Slider.sliderValue = selectNum * 1f / m_OldTarget.m_ItemDBData.uNum;
        m_OldTarget.SelectNum(selectNum);
        SetPriceAndOdds();
    }

    /// <summary>
    /// Adds one to the focused item's count, up to its stack size, then moves the slider and
    /// refreshes the price.
    /// </summary>
    public void PlusNum(GameObject Obj)
	{
		if( m_UpgradeAnimEnable ) return;
		if(m_OldTarget == null)		return;
		
		int Num = m_OldTarget.GetSelectNum();
		int Max = (int)m_OldTarget.m_ItemDBData.uNum;
			
		if(Num>=Max)	return;
			
		Num++;
		m_UseNum.text = Num.ToString();
		m_Slider.sliderValue = Num * 1f / Max;
		m_OldTarget.SelectNum(Num);
		SetPriceAndOdds();
	}
	
	/// <summary>
	/// Removes one from the count without going below zero, then keeps the slider and the price in
	/// step.
	/// </summary>
	public void MinusNum(GameObject Obj)
	{
		if( m_UpgradeAnimEnable ) return;
		if(m_OldTarget == null)		return;
		
		int Num = m_OldTarget.GetSelectNum();
		int Max = (int)m_OldTarget.m_ItemDBData.uNum;
		
		if(Num<=0)	return;
		
		Num--;
		m_UseNum.text = Num.ToString();
		m_Slider.sliderValue = Num * 1f / Max;
		m_OldTarget.SelectNum(Num);
		SetPriceAndOdds();
	}
	
	/// <summary>
	/// Toggling on also fills the current target at once, and ClickItem applies it to later
	/// targets; toggling off leaves existing counts unchanged.
	/// </summary>
	private void ClickMaxChooseBtn(GameObject go)
	{
		if( m_UpgradeAnimEnable ) return;
		m_ChooseMax = !m_ChooseMax;
		m_MaxChooseTick.gameObject.SetActive(m_ChooseMax);
		if( m_ChooseMax ){
			ChooseMaxToTarget();
		}
    }

    /// <summary>
    /// Selects the full stack and sets the slider to 1 (Max / uNum).
    /// </summary>
    private void ChooseMaxToTarget()
    {
        if( m_OldTarget == null) return;
        int Max = (int)m_OldTarget.m_ItemDBData.uNum;
        m_OldTarget.SelectNum(Max);
        m_Slider.sliderValue = Max * 1f / m_OldTarget.m_ItemDBData.uNum;
        m_UseNum.text = Max.ToString();
        SetPriceAndOdds();
    }
	/// <summary>
	/// Passes 1, 2 or 3 as the first argument for attack, defence or HP, with the level-adjusted
	/// base and the current reinforcement count. Any other type returns 0, so crit is computed
	/// separately in EquipAttrCalcAndShow.
	/// </summary>
	private int GetStatusPoint(ProtoHero PHeroNude, _EQUIPDATA_ Equipdata, EquipWndObj_Ver2.StatusType Type)
	{
		switch (Type)
		{
			case EquipWndObj_Ver2.StatusType.ATTACK:
                return CalculationsData.GetHeroAttributeWithEquip(1, PHeroNude.nAtkWithLevel, uAtk, uAtk, Equipdata.fATKRate, Equipdata.fATKRate, 0, 0, 0, Equipdata.cType); 
			case EquipWndObj_Ver2.StatusType.DEFENCE:
                return CalculationsData.GetHeroAttributeWithEquip(2, PHeroNude.nDefWithLevel, uDef, uDef, Equipdata.fDEFRate, Equipdata.fDEFRate, 0, 0, 0, Equipdata.cType);
			case EquipWndObj_Ver2.StatusType.HEALTH:
                return CalculationsData.GetHeroAttributeWithEquip(3, PHeroNude.nHPMaxWithLevel, uHp, uHp, Equipdata.fHPRate, Equipdata.fHPRate, 0, 0, 0, Equipdata.cType) ;
			default :
				return 0;
		}
    }
    #endregion
}
