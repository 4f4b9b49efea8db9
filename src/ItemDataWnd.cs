/*
 * Shows a detail popup for one owned item stack and lets the player sell, use, bulk-use or inject
 * a chosen quantity of it. Create builds and places the window, and SetData then fills it from the
 * player's stack record and the static item table, keeps either the item layout or the equipment
 * layout, and sets up the buttons. The selected quantity m_nSellNum is shared by the slider, the
 * plus and minus buttons, selling, injection and the bulk-use dialog. Actions pass through type
 * checks and yes/no dialogs before a packet is posted. SellOrUseItemUpdateData re-reads the stack
 * by unique ID and refreshes the counts, or pops the window when the stack is gone.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
/// <summary>
/// The static m_Self used by Create and SetData is the instance held by
/// GeneralWnd&lt;ItemDataWnd&gt;.
/// </summary>
public class ItemDataWnd : GeneralWnd<ItemDataWnd>
{
	public UISlider m_Slider;
	public UILabel m_SellNumLabel;
	public UILabel m_ItemName;
	public UILabel m_Comment;
	public UILabel m_PriceSingle;
	public UILabel m_PriceTotle;
	public UILabel m_EquipType;
	public UILabel m_EquipRank;

	public UILabel m_AlluseNum;
	public UISprite m_Icon;
	public UISprite m_HeroEquipType;

	/// <summary>
	/// m_ItemDBData is the player's owned stack (count uNum, unique ID lUniqID); m_ItemData is the
	/// static table row for its uXID; m_EquipData is filled only for equipment, looked up by the
	/// item's nSPVal.
	/// </summary>
	public DB_ITEM_DATA m_ItemDBData;
	public _ITEMDATA_ m_ItemData;
	public _EQUIPDATA_ m_EquipData;

	/// <summary>
	/// Parallel arrays indexed 0 to 3 as ATK, DEF, HP, CRIT; the grid array must be at least as
	/// long as the area array, because SetData indexes both with the same i.
	/// </summary>
	public Transform[] m_HeroEquipStatusArea;
	public UIGrid[] m_HeroEquipStatusAreaGrid;

	public GameObject m_SellBtn;
	public UILabel m_SellBtnLabel;
	public UISprite m_SellBtnSprite;

	public GameObject m_UseBtn;
	public UILabel m_UseBtnLabel;
	public UISprite m_UseBtnSprite;

	public GameObject m_PlusBtn;
	public GameObject m_MinusBtn;
	public GameObject m_BackgroundClick;

	public GameObject m_InjectionBtn;

	public GameObject m_EquipArea;
	public GameObject m_ItemArea;

	public GameObject m_AlluseBtn;

	//效果
	public GameObject m_LP;
	public UILabel m_LPLabel;
	public GameObject m_Status;
	public UISprite m_StatusSprite;
	public UILabel m_StatusLabel;

	/// <summary>
	/// Copy of the stack's uXID, set in SetData.
	/// </summary>
	[HideInInspector]
	public uint m_ItemID;
	/// <summary>
	/// Static, so it is shared by every instance; Create sets it and SetDropBtn reads it.
	/// </summary>
	private static bool	bItemDropTip = false;	//道具引导开关
	public BoxCollider	m_ItemDropBtn;			//跳转掉落按钮

	/// <summary>
	/// Selected quantity, kept between 0 and the stack's uNum by the slider, plus and minus
	/// handlers.
	/// </summary>
	private int m_nSellNum;

	/// <summary>
	/// Item types allowed to show and send bulk use; SetData and SendAllItem test membership with
	/// Array.IndexOf.
	/// </summary>
	private _ITEMDATA_.Type[] types = { (_ITEMDATA_.Type)_ITEMDATA_.BOX, (_ITEMDATA_.Type)_ITEMDATA_.OPENMELTINGPOT };

	/// <summary>
	/// The use button is wired later in SetUseBtnType, because its handler depends on the item
	/// shown.
	/// </summary>
	void Start()
	{
		UIEventListener.Get(m_SellBtn).onClick = IsSellItem;
		UIEventListener.Get(m_InjectionBtn).onClick = InjectionExp;
		UIEventListener.Get(m_PlusBtn).onClick = PlusNum;
		UIEventListener.Get(m_MinusBtn).onClick = MinusNum;
		UIEventListener.Get(m_BackgroundClick).onClick = CloseWnd;
		UIEventListener.Get(m_AlluseBtn).onClick = UseAllItem;
	}

	/// <summary>
	/// Loads the window prefab through the base Create, reparents it and makes it active; the
	/// caller must call SetData afterwards. bShowDrop is stored statically, so the drop button
	/// appears only when it is true and the item has drop maps.
	/// </summary>
	public static ItemDataWnd Create( Transform Parent, Vector3 Pos, bool bShowDrop = true )
	{
		ItemDataWnd.Create("ItemDataWnd", "ResGUI/DataTipWnd/", false);
		m_Self.transform.parent = Parent;
		m_Self.transform.localPosition = Pos;
		NGUITools.SetActive(m_Self.gameObject, true);

		bItemDropTip = bShowDrop;

		return m_Self;
	}

	/// <summary>
	/// Converts an equipment buff record into a _BUFFDATA_ for the tooltip text. A null record
	/// returns null with an empty target. Buff types for which ScaleMustNoDecimal is true keep
	/// fScale as a flat add; the others keep it as a ratio.
	/// </summary>
	public _BUFFDATA_ ToPartBuffData(DB_EQUIP_BUFF_DATA data, out string target)
	{
		target = string.Empty;
		if (data == null)
		{
			return null;
		}

		_BUFFDATA_ tempData = new _BUFFDATA_();
		tempData.cBuffType = data.cBufftype;
		//当强化体力或者攻击时，是绝对值，不能带有小数点
		if(_DRAWEQUIPBUFF_.ScaleMustNoDecimal(tempData.cBuffType))
		{
			tempData.fBuffAdd = data.fScale;
		}
		else
		{
			tempData.fBuffScale = data.fScale;
		}
		tempData.nBuffDur = data.nDuring;
		// Cloth marks the buff negative and weapon marks it positive; any other item type leaves
		// cDebuff at its default and target empty.
		switch (data.cItemType)
		{
			case _EQUIPDATA_.CLOTH:
				tempData.cDebuff = _BUFFDATA_.NEGATIVEBUFF;
				target = _STRINGDATA_.GetString(4411);
				break;
			case _EQUIPDATA_.WEAPON:
				tempData.cDebuff = _BUFFDATA_.POSITIVEBUFF;
				target = _STRINGDATA_.GetString(4413);
				break;
		}
		return tempData;
	}
	/// <summary>
	/// Fills the whole window for one stack and must run once before any button is used, since the
	/// handlers read m_ItemData and m_ItemDBData.
	/// </summary>
	public void SetData(DB_ITEM_DATA ItemDBData)
    {
		m_ItemID = ItemDBData.uXID;
		m_Slider.sliderValue = 1;
		// One slider step per unit including zero; for example, uNum 5 gives 6 steps for 0 to 5,
		// and the slider starts at the full stack.
		m_Slider.numberOfSteps = (int)ItemDBData.uNum+1;
		m_ItemDBData = ItemDBData;
		m_ItemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData(m_ItemDBData.uXID);
		m_Icon.LoadAndSetIconExbyItemIcon(m_ItemData.pIcon, m_ItemData.pPath, null, null);
		m_ItemName.text = m_ItemData.pName;
		m_PriceSingle.text = (m_ItemData.nMoneyPrice).ToString();
		m_nSellNum = (int)m_ItemDBData.uNum;
		m_SellNumLabel.text = m_nSellNum.ToString();
		m_PriceTotle.text = (m_ItemData.nMoneyPrice * m_nSellNum).ToString();

		// The layout that is not needed is destroyed rather than hidden, so the window keeps a
		// single layout for the rest of its life.
		if (m_ItemData.cType != _ITEMDATA_.EQUIP)
		{
			m_ItemArea.SetActive(true);
			DestroyImmediate(m_Self.m_EquipArea);
			if(m_ItemData.cType == _ITEMDATA_.ATTACKSPEEDBUFF)
			{
				//道具已附加 
				string target = string.Empty;
				_BUFFDATA_ buffData = ToPartBuffData(m_ItemDBData.aBuffdata, out target);
				// Reads fProb straight from aBuffdata, so a buff item needs a non-null buff
				// record.
				m_Comment.text = TransData.GetSkill_BuffTip(buffData, m_ItemDBData.aBuffdata.fProb, target);
				m_LP.SetActive(false);
				m_Status.SetActive(false);
			}
			else if(CheckGiftType(m_ItemData.cType))   //gift
			{
				m_Comment.text = _STRINGDATA_.GetString(1321);
				if (m_ItemData.iGoodPoint != 0)
				{
					// The stored point value is in tenths; 25 shows as 2.5.
					m_LPLabel.text = string.Format(_STRINGDATA_.GetString(1322), m_ItemData.iGoodPoint / 10f);
				}
				else
				{
					m_LP.SetActive(false);
				}

				if (m_ItemData.iNumerical != 0)
				{
					switch (m_ItemData.cType)
					{
						case _ITEMDATA_.GIFT_INT:
							m_StatusSprite.LoadAndSetIconExbyAtlas("INT", "ui13");
							break;
						case _ITEMDATA_.GIFT_EDU:
							m_StatusSprite.LoadAndSetIconExbyAtlas("EDU", "ui13");
							break;
						case _ITEMDATA_.GIFT_STR:
							m_StatusSprite.LoadAndSetIconExbyAtlas("STR", "ui13");
							break;
						case _ITEMDATA_.GIFT_AGI:
							m_StatusSprite.LoadAndSetIconExbyAtlas("DEX", "ui13");
							break;
						case _ITEMDATA_.GIFT_GUA:
							m_StatusSprite.LoadAndSetIconExbyAtlas("APP", "ui13");
							break;
					}

					int delta = 1;
					// Shows a range around the stored value; iNumerical 5 shows 4 to 6.
					m_StatusLabel.text = string.Format(_STRINGDATA_.GetString(1323), m_ItemData.iNumerical -delta, m_ItemData.iNumerical + delta);
				}
				else
				{
					m_Status.SetActive(false);
				}

			}
			else
			{
				m_Comment.text = m_ItemData.pComment;
				m_LP.SetActive(false);
				m_Status.SetActive(false);
			}
		}
		else
		{
			m_EquipArea.SetActive(true);
			DestroyImmediate(m_Self.m_ItemArea);
			// The equipment row is keyed by the item's nSPVal, not by its own ID.
			m_EquipData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData((uint)m_ItemData.nSPVal);
			switch (m_EquipData.cType)
			{
				case _EQUIPDATA_.WEAPON:
					{
						m_EquipType.text = _STRINGDATA_.GetString(1241);
						break;
					}
				case _EQUIPDATA_.CLOTH:
					{
						m_EquipType.text = _STRINGDATA_.GetString(1274);
						break;
					}
			}

			switch (m_EquipData.cAttrib)
			{
				case _EQUIPDATA_.RED:
					{
						m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_R", "ui_common01");
						break;
					}
				case _EQUIPDATA_.GREEN:
					{
						m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_G", "ui_common01");
						break;
					}
				case _EQUIPDATA_.BLACK:
					{
						m_HeroEquipType.LoadAndSetIconExbyAtlas("jobicon_B", "ui_common01");
						break;
					}
			}

			m_EquipRank.text = m_EquipData.cRank.ToString();

			// Spawns one StatusLight per capacity point in the matching area; for example, uATKCap
			// 3 gives three lights under area 0. Indices above 3 are only repositioned.
			for (int i = 0; i < m_HeroEquipStatusArea.Length; i++)
			{
				switch (i)
				{
					//ATK
					case 0:
						for (uint n = 0; n < m_EquipData.uATKCap; n++)
						{
							StatusLight.Create(m_HeroEquipStatusArea[i], 0, n);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					//DEF
					case 1:
						for (uint n = 0; n < m_EquipData.uDEFCap; n++)
						{
							StatusLight.Create(m_HeroEquipStatusArea[i], 0, n);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					//HP
					case 2:
						for (uint n = 0; n < m_EquipData.uHPCap; n++)
						{
							StatusLight.Create(m_HeroEquipStatusArea[i], 0, n);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
					//CRIT
					case 3:
						for (uint n = 0; n < m_EquipData.uCRITCap; n++)
						{
							StatusLight.Create(m_HeroEquipStatusArea[i], 0, n);
						}
						m_HeroEquipStatusAreaGrid[i].Reposition();
						break;
				}
				m_HeroEquipStatusAreaGrid[i].Reposition();
			}
		}
		// These read m_ItemData and m_ItemDBData, so they must run after both are assigned above.
		SetDropBtn();
		SetUseBtnType();
		SetSellBtnType();

		//全部使用
		m_AlluseBtn.SetActive(false);
		// Bulk use shows only when the system switch is on, VIP level is at least 3, the type is
		// in types, the item does not stack beyond one per slot, it has a special value, and more
		// than one is owned.
		if (GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SYSTEM_OPENITEMALL) && GData.PlayerParams.GetVIPLevel() >= 3 && System.Array.IndexOf(types, (_ITEMDATA_.Type)m_ItemData.cType) != -1 && m_ItemData.uStackNum == 1
			&& m_ItemData.nSPVal != 0 && m_ItemDBData.uNum > 1)
		{
			if (m_ItemData.cType == _ITEMDATA_.BOX)
			{
				if (CheckBoxCanAllUse())
				{
					m_AlluseNum.text = _STRINGDATA_.GetString(4941);
				}
				else
				{
					// The count shown is capped at 10: uNum 25 shows 10 and uNum 4 shows 4.
					m_AlluseNum.text = string.Format(_STRINGDATA_.GetString(4937), m_ItemDBData.uNum < 10 ? m_ItemDBData.uNum : 10);
				}
			}
			else
			{
				m_AlluseNum.text = _STRINGDATA_.GetString(4941);
			}
			m_AlluseBtn.SetActive(true);
		}
		// Injection uses the same switch and VIP gate as bulk use, plus a positive injection
		// experience value.
		int nVIPLimit = 3;
		if (GData.PlayerParams.CheckSystemSwitchFlag(A2M_SNSwitch.SYSTEM_SWITCH_FLAG.SYSTEM_OPENITEMALL) && GData.PlayerParams.GetVIPLevel() >= nVIPLimit)
		{
			if (m_ItemData.iInjectExp > 0)
			{
				m_InjectionBtn.SetActive(true);
			}
			else
			{
				m_InjectionBtn.SetActive(false);
			}
		}
		else
		{
			m_InjectionBtn.SetActive(false);
		}

		// When a third button is visible, sell and use move to fixed positions to make room.
		if (m_InjectionBtn.activeSelf || m_AlluseBtn.activeSelf)
		{
			m_SellBtn.transform.localPosition = new Vector3(260, 0);
			m_UseBtn.transform.localPosition = new Vector3(-60, 0);
        }

		// Fades the backdrop in and enables every child collider.
		m_Self.PlayAnim(true);
	}

	//检查背包里面是不是有需要的道具
	private bool CheckBoxCanAllUse()
	{
		_SPECIALITEMDATA_ pData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)m_ItemData.nSPVal);
		List<int> materialIds = new List<int>();
		foreach (int materialId in pData.nItem)
		{
			if (materialId == 0)
			{
				break;
			}

			if (materialIds.Contains(materialId))
			{
				continue;
			}
			materialIds.Add(materialId);
		}

		//只有当开启道具所需要的尸骸ID都相同的时候，
		//该道具允许批量开启
		if (materialIds.Count > 1)
		{
			return false;
		}

		DB_ITEM_DATA pDaya =  GData.PlayerParams.FindItem((uint)materialIds[0]);
		if(pDaya == null)
		{
			return false;
		}
		return true;
	}


	/// <summary>
	/// Also wires the click handler, since Start does not.
	/// </summary>
	private void SetDropBtn()
	{
		if (m_ItemData.cDropMap.Count > 0 && bItemDropTip)
		{
			m_ItemDropBtn.gameObject.SetActive(true);
			UIEventListener.Get(m_Self.m_ItemDropBtn.gameObject).onClick = m_Self.ClickItemDropObj;
		}
		else
		{
			m_ItemDropBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Refresh after a sale or use: resets the slider and selected count to the new stack size and
	/// recomputes the bulk label, without touching the layout or buttons.
	/// </summary>
	private void SetData()
    {
		m_Slider.sliderValue = 1;
		m_Slider.numberOfSteps = (int)m_ItemDBData.uNum + 1;

		m_nSellNum = (int)m_ItemDBData.uNum;
		m_SellNumLabel.text = m_nSellNum.ToString();
		m_PriceTotle.text = (m_ItemData.nMoneyPrice * m_nSellNum).ToString();

		if (m_ItemData.cType == _ITEMDATA_.BOX)
		{
			if (CheckBoxCanAllUse())
			{
				m_AlluseNum.text = _STRINGDATA_.GetString(4941);
			}
			else
			{
				m_AlluseNum.text = string.Format(_STRINGDATA_.GetString(4937), m_ItemDBData.uNum < 10 ? m_ItemDBData.uNum : 10);
			}
		}
		else
		{
			m_AlluseNum.text = _STRINGDATA_.GetString(4941);
		}
    }

	/// <summary>
	/// Three states: a usable item gets UseItem, a stackable item with a merge target opens the
	/// merge item's tip with a different label, and anything else is disabled with the cancel
	/// sprite.
	/// </summary>
	private void SetUseBtnType()
    {
		m_UseBtnLabel.text = _STRINGDATA_.GetString(4909);
		if (m_ItemDBData != null && m_ItemData.bCanUse)
        {
			m_UseBtn.GetComponent<BoxCollider>().enabled = true;
			UIEventListener.Get(m_UseBtn).onClick = UseItem;
			m_UseBtnSprite.spriteName = "confirm_btn";
		}
		else if (m_ItemData.uStackNum > 1 && m_ItemData.uMergeID != 0)
		{
			m_UseBtn.GetComponent<BoxCollider>().enabled = true;
			UIEventListener.Get(m_UseBtn).onClick = ClickItemTipObj;
			m_UseBtnLabel.text = _STRINGDATA_.GetString(4940);
		}
		else
        {
			m_UseBtn.GetComponent<BoxCollider>().enabled = false;
			m_UseBtnSprite.spriteName = "cancel_btn";
        }
	}

	/// <summary>
	/// Selling is enabled whenever at least one unit is owned.
	/// </summary>
	private void SetSellBtnType()
	{
		if (m_ItemDBData != null && m_ItemDBData.uNum > 0)
		{
			m_SellBtn.GetComponent<BoxCollider>().enabled = true;
			m_SellBtnSprite.spriteName = "confirm_btn";
		}
		else
		{
			m_SellBtn.GetComponent<BoxCollider>().enabled = false;
			m_SellBtnSprite.spriteName = "cancel_btn";
		}
	}

	void ClickItemTipObj(GameObject Obj)
	{
		MainScreen.self.OpenItemTip(m_ItemData.uMergeID);
	}



	/// <summary>
	/// Opens the drop window 250 units nearer on z than this one and records the back-key chain so
	/// back returns here.
	/// </summary>
	void ClickItemDropObj(GameObject Obj)
	{
		Vector3 vPos = Vector3.zero;
		vPos.z = gameObject.transform.localPosition.z - 250f;
		ItemDropWnd Wnd = ItemDropWnd.Create(m_Self.transform.parent, vPos);
		Wnd.Init();
		Wnd.SetData(m_ItemData);

		MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.ITEM_DATA_WND, BackKeys.BackBtnType.ITEM_DROP_WND);
	}

	/// <summary>
	/// Step is the slider fraction from 0 to 1; the count is uNum times it, rounded, so uNum 6 at
	/// 0.5 gives 3.
	/// </summary>
	public void OnSliderChange(object Step)
	{
		if (m_ItemData == null)
		{
			return;
		}

		if (m_ItemDBData == null)
		{
			return;
		}

		float fValue = (float)Step;
		m_nSellNum = Mathf.RoundToInt(m_ItemDBData.uNum * fValue);
		m_SellNumLabel.text = m_nSellNum.ToString();
		m_PriceTotle.text = (m_ItemData.nMoneyPrice * m_nSellNum).ToString();
	}

	public void CloseWnd(GameObject obj)
	{
		MainScreen.self.m_BackKeys.PlayBack();
	}

	/// <summary>
	/// Runs type-specific checks in order; any failed check shows an alert or dialog and stops the
	/// use. Boxes, except one listed ID, check for a full bag. Melting pot items check the hero
	/// limit, energy items check current AP against the cap, boxes check materials, and special
	/// shop items check purchase limits. Some types open other windows instead of using. What
	/// remains either goes through a key confirmation or sends a single use.
	/// </summary>
	public void UseItem(GameObject Obj)
	{
		if (m_ItemDBData == null)
		{
			return;
		}

		if (m_ItemDBData.uNum < 1)
		{
			return;
		}

		if( !m_ItemData.bCanUse )
		{
			return;
		}

		if ( m_ItemData.cType == _ITEMDATA_.BOX )                                   //判断背包是否已满
		{
			// Even with a full bag, a box may still open when CheckItemFullCanUse accepts its
			// contents.
			if(300016 != m_ItemData.id && GData.PlayerParams.IsItemFull())
			{
				_SPECIALITEMDATA_ pSpecializeData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)m_ItemData.nSPVal);
				if ( !CheckItemFullCanUse(pSpecializeData) )                        //如果背包满了且开启物品满足条件则能继续开启， 否则不开启该物品
				{
					AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4917));
					return;
				}
			}
			GData.soundManager.PlaySound("click_treasurebox01", "ResDATA/SOUND");
		}

		if (m_ItemData.cType == _ITEMDATA_.OPENMELTINGPOT )                         //判断是否需要打开熔炉
		{
			if (GData.PlayerParams.IsHeroFull() )
			{
				// With a full hero list, the use stops; the dialog's second callback opens the
				// melting pot window.
				AlertYesNo.Create(GData.m_MainPanel.transform,
				new Vector3(0, 0, GData.DEPTH_POPUP3),
				_STRINGDATA_.GetString(4918),
				null,
				OpenMeltingPotWnd,
				string.Empty,
				_STRINGDATA_.GetString(1268),
				false, false, false, false );
				return;
			}
			GData.soundManager.PlaySound("unit_sommon", "ResDATA/SOUND");
		}

		if (m_ItemData.cType == _ITEMDATA_.ENERGYIETM )								//判断是否可以使用恢复体力道具
		{
			int nAPLimit = GData.PlayerParams.GetApLimit();
			// Current AP is computed at server time against the cap; at or above the cap, the
			// restore item is refused.
			int nAP = GData.PlayerParams.GetAP(GData.PlayerParams.GetServerTimeTicks(), nAPLimit);

			if (nAP >= nAPLimit)
			{
				AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(1222));
				return;
			}
		}

		if (m_ItemData.cType == _ITEMDATA_.BOX)                                   //背包开启道具需判断是否有足够的开启材料
		{
			_SPECIALITEMDATA_ pData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)m_ItemData.nSPVal);
			if (pData == null)
			{
				return;
			}

			if (pData.nSPVal <= 0)
			{
				return;
			}

			_ITEMDATA_ pItemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData((uint)pData.nSPVal);
			if (pItemData == null)
			{
				return;
			}

			// Counts each non-zero material ID; nItem {5,5,8,0} gives {5:2, 8:1}, and each must be
			// owned in at least that number.
			Dictionary<uint, uint> itemNeedForCount = new Dictionary<uint, uint>();
			foreach (int materialId in pData.nItem)
			{
				if (materialId == 0)
				{
					continue;
				}

				if (!itemNeedForCount.ContainsKey((uint)materialId))
				{
					itemNeedForCount.Add((uint)materialId,0);
				}
				itemNeedForCount[(uint)materialId]++;
			}

			if (itemNeedForCount.Count == 0)
			{
				return;
			}

			foreach (KeyValuePair<uint, uint> need in itemNeedForCount)
			{
				if (GData.PlayerParams.GetItemNum(need.Key) < need.Value)
				{
					AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4921));
					return;
				}
			}
		}

		if (m_ItemData.cType == _ITEMDATA_.SPECIALSHOP_ITEM)                          //购买见高福利道具需判断限购数量，不满足限购数量需不进行使用
		{
			DB_SHOP_ITEM_DATA shopData = GData.PlayerParams.GetSpecialProduct((uint)m_ItemData.nSPVal);

			if (shopData == null || shopData.uShopItemID <= 0)
			{
				return;
			}

			// Each of the two special values is compared against its own player counter, checked
			// against the shop product limit.
			if ((m_ItemData.nSPVal == 202 && GData.PlayerParams.GetItemAddHeroLimit() >= shopData.uShopProductLimit)
				|| (m_ItemData.nSPVal == 212 && GData.PlayerParams.GetItemAddItemLimit() >= shopData.uShopProductLimit))
			{
				AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(3006));
				return;
			}
		}

		// Buff items send a load request with the stack's unique ID and stop here without a use
		// packet.
		if (m_ItemData.cType == _ITEMDATA_.ADDBUFF)
		{
			C2M_LoadEquipBuffData data = new C2M_LoadEquipBuffData();
			data.lItemUniqueID = m_ItemDBData.lUniqID;
			NetworkTask.PostPacket(data);
			return;
		}

		if (m_ItemData.cType == _ITEMDATA_.CALLNAME)
		{
			MainScreen.self.OpenItemAppointWnd();
			GeneralWnd<ItemAppointWnd>.m_Self.UpdateItemData();
			return;
		}

		if (m_ItemData.cType == _ITEMDATA_.HERONAME)
		{
			MainScreen.self.OpenHeroAppointWnd();
			GeneralWnd<HeroAppointWnd>.m_Self.GetHeroData();
			return;
		}

		//需要使用钥匙
		if (m_ItemData.uOpenKey != 0)
		{
			// 拥有钥匙道具
			DB_ITEM_DATA pKeyItemData   = GData.PlayerParams.FindItem(m_ItemData.uOpenKey);
			_ITEMDATA_ pKeyDataData 	= _GAMEDATA_<uint, _ITEMDATA_>.GetData(m_ItemData.uOpenKey);
			if (pKeyItemData != null)
			{		
				ConfirmOpenWnd.Create(this.transform, new Vector3(0,0,-300), pKeyDataData, pKeyItemData.uNum, m_ItemData ,pKeyItemData.lUniqID, m_ItemDBData.lUniqID);
			}
			else
			{
				ConfirmOpenWnd.Create(this.transform, new Vector3(0,0,-300), pKeyDataData, 0, m_ItemData, 0 , m_ItemDBData.lUniqID);	
			}
			return;
		}
		else
		{
			SendUseItem();
		}
	}

	/// <summary>
	/// A non-box item, or a box whose single material is owned, is sent at once. Otherwise a
	/// confirmation shows the capped count, with a bag-full warning appended when m_nSellNum more
	/// items would not fit.
	/// </summary>
	public void UseAllItem(GameObject Obj)
	{
		string sString = string.Empty;
		if (m_ItemData.cType == _ITEMDATA_.BOX)
		{
			if (CheckBoxCanAllUse())
			{
				SendAllItem();
				return;
			}
			sString = string.Format(_STRINGDATA_.GetString(4938), m_ItemDBData.uNum < 10 ? m_ItemDBData.uNum : 10);
		}
		else
		{
			SendAllItem();
			return;
		}
		//add bag is full tip 
		if (GData.PlayerParams.IsItemFull((uint)m_nSellNum) )
		{
			sString = sString + "\n" + _STRINGDATA_.GetString(493);
		}
		AlertYesNo.Create(GData.m_MainPanel.transform,
						  new Vector3(0, 0, GData.DEPTH_POPUP3),
						  sString,
						  SendAllItem,
						  null,
						  string.Empty,
						  string.Empty,
						  false, false, false, true);
	}

	/// <summary>
	/// Also runs as a dialog callback, so it repeats the type, count, usable, VIP and bag checks
	/// itself. The count sent is the whole stack unless a box fails CheckBoxCanAllUse, in which
	/// case it is capped at 10.
	/// </summary>
	public void SendAllItem()
	{
		if (System.Array.IndexOf(types, (_ITEMDATA_.Type)m_ItemData.cType) == -1)
		{
			return;
		}

		if (m_ItemDBData == null)
		{
			return;
		}

		if (m_ItemDBData.uNum < 1)
		{
			return;
		}

		if( !m_ItemData.bCanUse )
		{
			return;
		}

		if (m_nSellNum < 1)
		{
			return;
		}

		if (GData.PlayerParams.GetVIPLevel() < 3)
		{
			return;
		}

		if (m_ItemData.cType == _ITEMDATA_.BOX)                                   //判断背包是否已满
		{
			_SPECIALITEMDATA_ pSpecializeData = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)m_ItemData.nSPVal);
			if ( GData.PlayerParams.IsItemFull() )                        //如果背包满了且开启物品满足条件则能继续开启， 否则不开启该物品
			{
				if (!CheckItemFullCanUse(pSpecializeData))
				{
					AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(4917));
					return;
				}
			}
		}

		if (ItemMenu.m_Self != null)
		{
			// Saves the item menu's scroll position before the request, as the other senders below
			// do.
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}
		uint nNum = 0;
		if (m_ItemData.cType == _ITEMDATA_.BOX)
		{
			if (CheckBoxCanAllUse())
			{
				nNum = m_ItemDBData.uNum;
			}
			else
			{
				nNum = m_ItemDBData.uNum < 10 ? m_ItemDBData.uNum : 10;
			}
		}
		else
		{
			nNum = m_ItemDBData.uNum;
		}


		C2M_UseItem packet = new C2M_UseItem();
		packet.lUniqID = m_ItemDBData.lUniqID;
		packet.uUseNum = nNum;
		NetworkTask.PostPacket(packet);
	}

	/// <summary>
	/// Sends a use of exactly one unit; callers have already validated the item.
	/// </summary>
	public void SendUseItem()
	{
		if (ItemMenu.m_Self != null)
		{
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}

		C2M_UseItem packet = new C2M_UseItem();
		packet.lUniqID = m_ItemDBData.lUniqID;
		packet.uUseNum = 1;
		NetworkTask.PostPacket(packet);
	}

	/// <summary>
	/// Preview: exp is the item value times the count times one plus the tech bonus, so 20 × 3 ×
	/// 1.1 gives 66. The resulting pot experience is capped at the maximum before it is shown in
	/// the confirmation.
	/// </summary>
	void InjectionExp(GameObject obj)
	{
		int exp = Convert.ToInt32(m_ItemData.iInjectExp * m_nSellNum * (1 + GData.PlayerParams.GetTechAdd(_TACTICSDATA_.TECH_FIELD_ITEM_INJECTION_EFFECT)));
		int NewExp = (GData.PlayerParams.m_SelfData.nMeltingPotExp + exp) > Convert.ToInt32(GData.PlayerParams.GetMaxMelitingPotExp()) ? Convert.ToInt32(GData.PlayerParams.GetMaxMelitingPotExp()) : (GData.PlayerParams.m_SelfData.nMeltingPotExp + exp);

		string sContent = string.Format(_STRINGDATA_.GetString(4933)
			, m_nSellNum
			, m_ItemData.pName
			, exp
			, GData.PlayerParams.m_SelfData.nMeltingPotExp
			, GData.PlayerParams.GetMaxMelitingPotExp()
			, NewExp);

		AlertYesNo.Create(GData.m_MainPanel.transform,
				new Vector3(0, 0, GData.DEPTH_POPUP3),
				sContent,
				InjectionItem,
				null,
				string.Empty,
				string.Empty,
				false, false, false, true);
	}

	/// <summary>
	/// Sends the currently selected count, which may differ from the one previewed if it changed
	/// while the dialog was open.
	/// </summary>
	void InjectionItem()
	{
		if (ItemMenu.m_Self != null)
		{
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}

		C2M_InjectionItem packet = new C2M_InjectionItem();
		packet.lItemUniqueID = m_ItemDBData.lUniqID;
		packet.iInjectionNum = m_nSellNum;
		NetworkTask.PostPacket(packet);
	}

	/// <summary>
	/// Requires 1 ≤ count ≤ uNum, then confirms with the total price before SellItem sends it.
	/// </summary>
	public void IsSellItem(GameObject Obj)
    {
		if (m_nSellNum < 1)
        {
			return;
        }

		if (m_ItemDBData == null)
		{
			return;
		}

		if (m_ItemDBData.uNum < m_nSellNum)
		{
			return;
		}

        AlertYesNo.Create(GData.m_MainPanel.transform,
				new Vector3(0, 0, GData.DEPTH_POPUP3),
				string.Format(_STRINGDATA_.GetString(4912),m_nSellNum,m_ItemData.pName, m_nSellNum * m_ItemData.nMoneyPrice),
				SellItem,
				null,
				string.Empty,
				string.Empty,
				false, false, false, false);
	}

	void SellItem()
	{
		if (ItemMenu.m_Self != null)
		{
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}

		C2M_SellItem packet = new C2M_SellItem();
		packet.lItemUniqueID = m_ItemDBData.lUniqID;
		packet.uSellNum = (uint)m_nSellNum;
		NetworkTask.PostPacket(packet);
	}

	/// <summary>
	/// When the unique ID is still in the player's item table, the stack is re-read and the counts
	/// refreshed; otherwise the window is popped from the back-key stack.
	/// </summary>
	public void SellOrUseItemUpdateData()
	{
		if (GData.PlayerParams.m_ItemDatas.ContainsKey(m_ItemDBData.lUniqID))
		{
			m_ItemDBData = GData.PlayerParams.m_ItemDatas[m_ItemDBData.lUniqID];
			SetData();
		}
		else
		{
			MainScreen.self.m_BackKeys.PlayBack();
		}
	}

	/// <summary>
	/// Raises the count by one, up to uNum, and moves the slider to count/uNum; 2 of 4 gives 0.5.
	/// The labels are not written here.
	/// </summary>
	public void PlusNum(GameObject Obj)
    {
		if (m_ItemData == null)
		{
			return;
		}

		if (m_ItemDBData == null)
		{
			return;
		}

		if (m_nSellNum >= m_ItemDBData.uNum)
        {
			return;
        }

		m_nSellNum ++;

		m_Slider.sliderValue = m_nSellNum / (float)m_ItemDBData.uNum;
    }

	/// <summary>
	/// Lowers the count by one, down to 0, mirroring PlusNum.
	/// </summary>
	public void MinusNum(GameObject Obj)
	{
		if (m_ItemData == null)
		{
			return;
		}

		if (m_ItemDBData == null)
		{
			return;
		}

		if (m_nSellNum <= 0)
        {
			return;
        }
		
		m_nSellNum --;

		m_Slider.sliderValue = m_nSellNum / (float)m_ItemDBData.uNum;
	}

	/// <summary>
	/// Hides this window, records the back chain from the item menu to the melting pot, destroys
	/// the item menu and opens the pot.
	/// </summary>
	void OpenMeltingPotWnd()
    {
		gameObject.SetActive(false);
		MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.ITEM_MENU, BackKeys.BackBtnType.HERO_MELTING_POT_WND);
		ItemMenu.DestroyWnd();
		MainScreen.self.OpenMeltingPotWnd(false,false);
	}

	//检查打开道具时会不会出现道具满的情况
	public bool CheckItemFullCanUse(_SPECIALITEMDATA_ aSpecialItem)
	{

		int nType = aSpecialItem.nItem[0];

		for (int i = 0; i < aSpecialItem.nItem.Length && aSpecialItem.nItem[i] != 0; i++ )
		{
			if (nType != aSpecialItem.nItem[i])
			{
				return false;
			}
		}

		_ITEMDATA_ pItemData = _GAMEDATA_<uint, _ITEMDATA_>.GetData((uint)nType);
		if (pItemData.uStackNum == 1)
		{
			uint nCount =  GData.PlayerParams.GetItemNum((uint)nType);
			if(nCount >= 1)
			{
				return true;
			}
		}

		return false;
	}

    #region 动画处理
    private TweenAlpha m_BackBlackAlpha;
	public UISprite m_BackBlack;
    /// <summary>
    /// Replaces any previous tween so only one runs. It sets every child collider, inactive ones
    /// included, to bForward, so a closing window takes no clicks. Forward fades 0.5 to 1 over 0.2
    /// seconds, and reverse fades back.
    /// </summary>
    public void PlayAnim(bool bForward)                                 //播放那些覆盖在界面上灰色全屏幕的SPRITE的动画
    {
        if (m_BackBlackAlpha != null)
        {
            Destroy(m_BackBlackAlpha);
        }

        m_BackBlackAlpha = m_BackBlack.gameObject.AddComponent<TweenAlpha>();


		BoxCollider[] boxes = this.transform.GetComponentsInChildren<BoxCollider>(true);
		if (boxes != null)
		{
			foreach (BoxCollider box in boxes)
			{
				if (box != null)
				{
					box.enabled = bForward;
				}
			}
		}

        if (bForward)
        {
            m_BackBlackAlpha.from = 0.5f;
            m_BackBlackAlpha.to = 1f;
            m_BackBlackAlpha.duration = 0.2f;
        }
        else
        {
   
            m_BackBlackAlpha.from = 1f;
            m_BackBlackAlpha.to = 0.5f;
            m_BackBlackAlpha.duration = 0.2f;
        }

        m_BackBlackAlpha.Play(true);
    }
	#endregion

	/// <summary>
	/// True for the five stat gift types that SetData maps to status icons.
	/// </summary>
	public bool CheckGiftType(byte type)
	{
		return type == _ITEMDATA_.GIFT_INT || type == _ITEMDATA_.GIFT_EDU
			|| type == _ITEMDATA_.GIFT_STR || type == _ITEMDATA_.GIFT_AGI
			|| type == _ITEMDATA_.GIFT_GUA;
	}
}
