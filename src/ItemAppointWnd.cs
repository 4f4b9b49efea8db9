/*
 * Shows a list of selectable rewards for the item currently held by ItemDataWnd.m_Self and sends
 * the player's pick to the server. Start checks that item, fills the grid and wires the three
 * buttons. UpdateItemData builds entries from the item's special-item record, and
 * UpdateItemDataBySkill builds them from buff spec records. ClickItem stores the clicked entry in
 * m_Target and m_ChoiceItemID and fills the labels. Receive posts a single claim, or a skill-ball
 * request when the entry has a spec comment. Receive-all asks for confirmation, and then
 * SendAllItem posts a request for m_GetNum items.
 */
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System.Collections.Generic;

public class ItemAppointWnd : GeneralWnd<ItemAppointWnd> {
	
	public UILabel m_ItemName;
	public UILabel m_ItemDetail;
	public UIGrid m_Grid;
	public GameObject m_ReceiveButton;
	public GameObject m_CancelButton;
	public GameObject m_ReceiveAllButton;
	public UILabel m_AlluseNum;
	public GameObject m_OverRangeObj;

	/// <summary>
	/// Entry currently highlighted; ClickItem cancels its selection before replacing it.
	/// </summary>
	private ItemAppointObj m_Target;
	/// <summary>
	/// Count sent by SendAllItem; UseAllItem sets it to the held stack count capped at 10 before
	/// the confirmation popup opens.
	/// </summary>
	[HideInInspector] public uint m_GetNum;

	/// <summary>
	/// Item ID of the chosen entry; 0 means nothing is chosen, and both receive handlers return
	/// early on it.
	/// </summary>
	[HideInInspector] public uint m_ChoiceItemID = 0;

	public List<ItemAppointObj> m_ItemObjList = new List<ItemAppointObj>();

	public GameObject m_LP;
	public UILabel m_LPLabel;

	public GameObject m_Status;
	public UISprite m_StatusSprite;
	public UILabel m_StatusLabel;

	// Use this for initialization
	void Start() {
		// An ID of 0 means the item window holds no item, so an alert is shown and none of the
		// buttons get wired.
		if (ItemDataWnd.m_Self.m_ItemID == 0) {
			AlertWnd.Create(GData.m_MainPanel.transform,new Vector3(0,0,-1300),TELRELIN.GameData._STRINGDATA_.GetString(8707),null,false);
			return;
		}
		
		TELRELIN.GameData._ITEMDATA_ itemData = TELRELIN.GameData._GAMEDATA_<uint,TELRELIN.GameData._ITEMDATA_>.GetData(ItemDataWnd.m_Self.m_ItemID);
		// 指定アイテム書き換え 
		if (itemData.cType == (int)TELRELIN.GameData.ITEMTYPE.APPOINT) {
			UpdateItemData();
		}
		UIEventListener.Get(m_CancelButton.gameObject).onClick = CloseAppointWnd;
		UIEventListener.Get(m_ReceiveButton.gameObject).onClick = UseAppoitItemBox;
		UIEventListener.Get(m_ReceiveAllButton.gameObject).onClick = UseAllItem;
		m_ItemDetail.text = TELRELIN.GameData._STRINGDATA_.GetString(8708);

		// LP and status panels stay hidden until ClickItem picks a gift-type entry that carries
		// those values.
		m_LP.SetActive(false);
		m_Status.SetActive(false);
	}

	private void CloseAppointWnd(GameObject obj) {
		// Closing goes through the back-key stack rather than destroying this window directly.
		MainScreen.self.m_BackKeys.PlayBack(null);
	}

	public void UpdateItemData() {
		// Old entries are removed so the grid starts empty before rebuilding, and m_ItemObjList is
		// cleared to match.
		if (m_Grid.transform.childCount != 0) {
			for (int i = 0; i < m_Grid.transform.childCount; ++i) {
				GameObject tmpChild = m_Grid.transform.GetChild(i).gameObject;
				GameObject.Destroy(tmpChild);
			} 
			m_Grid.gameObject.transform.DetachChildren();
		}
		m_ItemObjList.Clear();
		TELRELIN.GameData._ITEMDATA_ itemData = TELRELIN.GameData._GAMEDATA_<uint,TELRELIN.GameData._ITEMDATA_>.GetData(ItemDataWnd.m_Self.m_ItemID);
		TELRELIN.GameData._SPECIALITEMDATA_ spItemData = TELRELIN.GameData._GAMEDATA_<uint,TELRELIN.GameData._SPECIALITEMDATA_>.GetData((uint)itemData.nSPVal);
		int idx = 1;
		// Zero IDs in nItem are empty slots and get no entry.
		foreach (int addItemId in spItemData.nItem) {
			if (addItemId != 0) {
				ItemAppointObj itemObj = ItemAppointObj.Create(m_Grid.transform, new Vector3(-232,108,-1), (uint)addItemId, ClickItem);
				m_ItemObjList.Add(itemObj);
				idx++;
			}
			
		}
		// 重複の配置
		m_Grid.repositionNow = true;
		m_Grid.sorted = true;
		
		// The over-range marker shows only with more than eight entries, so nine rewards turn it
		// on.
		m_OverRangeObj.SetActive(m_ItemObjList.Count > 8);
		if (ItemDataWnd.m_Self.m_ItemData.cType == (int)TELRELIN.GameData.ITEMTYPE.APPOINT) {
			//　スタック可能で、選択アイテムが付いている
			if (itemData.uStackNum == 1 && itemData.nSPVal != 0 && ItemDataWnd.m_Self.m_ItemDBData.uNum > 1) {
				m_CancelButton.transform.localPosition = new Vector3(150,0,0);
				m_ReceiveButton.transform.localPosition = new Vector3(-150,0,0);
				// The label count is capped at 10: holding 4 shows 4, holding 25 shows 10, the
				// same cap UseAllItem applies to m_GetNum.
				if (ItemDataWnd.m_Self.m_ItemDBData.uNum < 10) {
					m_AlluseNum.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(8709),ItemDataWnd.m_Self.m_ItemDBData.uNum);
				}else{
					m_AlluseNum.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(8709),10);
				}
				m_ReceiveAllButton.SetActive(true);
			}else{
				m_CancelButton.transform.localPosition = new Vector3(95,0,0);
				m_ReceiveButton.transform.localPosition = new Vector3(-95,0,0);
				m_ReceiveAllButton.SetActive(false);
			}
		}else{
			m_CancelButton.transform.localPosition = new Vector3(95,0,0);
			m_ReceiveButton.transform.localPosition = new Vector3(-95,0,0);
			m_ReceiveAllButton.SetActive(false);
		}
	}

	public void UpdateItemDataBySkill(EQUIP_BUFF_SPEC_DATA[] specDatas) {
		if (m_Grid.transform.childCount != 0) {
			for (int i = 0; i < m_Grid.transform.childCount; ++i) {
				GameObject tmpChild = m_Grid.transform.GetChild(i).gameObject;
				GameObject.Destroy(tmpChild);
			} 
			m_Grid.gameObject.transform.DetachChildren();
		}
		m_ItemObjList.Clear();
		foreach (EQUIP_BUFF_SPEC_DATA specData in specDatas) {
			// Null records are skipped, so the grid may have fewer entries than the array.
			if (specData != null) {
				ItemAppointObj itemObj = ItemAppointObj.Create(m_Grid.transform, new Vector3(-232,108,-1), specData, ClickItem);
				m_ItemObjList.Add(itemObj);
			}
		}
		// 重複の配置
		m_Grid.repositionNow = true;
		m_Grid.sorted = true;
	}

	private void ClickItem(ItemAppointObj Obj){
		if (m_Target != null) {
			m_Target.CancelSelect();
		}
		m_Target = Obj;
		m_ChoiceItemID = m_Target.m_ItemID;
		m_Target.Select();
		TELRELIN.GameData._ITEMDATA_ itemData = TELRELIN.GameData._GAMEDATA_<uint,TELRELIN.GameData._ITEMDATA_>.GetData(m_Target.m_ItemID);
		m_ItemName.text = itemData.pName;
		// A spec comment overrides the item text; gift types show fixed text plus LP and status;
		// all others show the item's own comment.
		if (!string.IsNullOrEmpty(m_Target.m_SpecComment)) {
			m_ItemDetail.text = m_Target.m_SpecComment;
		}else if (CheckGiftType(itemData.cType)) {
			m_ItemDetail.text = TELRELIN.GameData._STRINGDATA_.GetString(1321);
			if (itemData.iGoodPoint != 0) {
				m_LP.SetActive(true);
				// iGoodPoint is shown divided by 10, so 25 appears as 2.5.
				m_LPLabel.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(1322),itemData.iGoodPoint/10f);
			}else{
				m_LP.SetActive(false);
			}
			if (itemData.iNumerical != 0) {
				m_Status.SetActive(true);
				switch (itemData.cType) {
				case (int)TELRELIN.GameData.ITEMTYPE.INTELL:
					m_StatusSprite.LoadAndSetIconExbyAtlas("INT","ui13");
					break;
				case (int)TELRELIN.GameData.ITEMTYPE.INTEREST:
					m_StatusSprite.LoadAndSetIconExbyAtlas("EDU","ui13");
					break;
				case (int)TELRELIN.GameData.ITEMTYPE.STRENGTH:
					m_StatusSprite.LoadAndSetIconExbyAtlas("STR","ui13");
					break;
				case (int)TELRELIN.GameData.ITEMTYPE.DEXTERITY:
					m_StatusSprite.LoadAndSetIconExbyAtlas("DEX","ui13");
					break;
				case (int)TELRELIN.GameData.ITEMTYPE.APPEARANCE:
					m_StatusSprite.LoadAndSetIconExbyAtlas("APP","ui13");
					break;
				}
				// The status range spans one either side of iNumerical: a value of 5 shows 4 to 6.
				int judgeVal  = 1;
				
				m_StatusLabel.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(1323),(itemData.iNumerical-judgeVal),(itemData.iNumerical+judgeVal));
			}else{
				m_Status.SetActive(false);
			}
		}else{
			m_ItemDetail.text = itemData.pComment;
		}
	}

	public bool CheckGiftType (byte type) {
		// Gift types are the enum range from INTELL to APPEARANCE, the same types the status icon
		// switch handles.
		return (type >= (int)TELRELIN.GameData.ITEMTYPE.INTELL && type <= (int)TELRELIN.GameData.ITEMTYPE.APPEARANCE);
	}

	private void UseAppoitItemBox (GameObject obj) {
		if (ItemDataWnd.m_Self.m_ItemID == 0) {
			AlertWnd.Create(GData.m_MainPanel.transform,new Vector3(0,0,-1300),TELRELIN.GameData._STRINGDATA_.GetString(8707),null,false);
			return;
		}
		// 未選択の場合は選択すべき
		if (m_ChoiceItemID == 0) {
			return;
		}

		if (ItemMenu.m_Self != null) {
			// The item list's scroll position is stored before the request so the list can return
			// to it.
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}
		// Entries without a spec comment are normal rewards claimed one at a time; entries with
		// one came from spec data and send the skill-ball packet with the spec record ID.
		if (m_Target.m_SpecComment == string.Empty) {
			TELRELIN.NetworkTasks.NetworkTask.PostPacket(new C2M_UseAppointItemBox() {
				AppointItemBoxID = ItemDataWnd.m_Self.m_ItemID,
				ChoiceItemID = m_ChoiceItemID,
				ChoiceItemNum = 1
			});
		} else {
			TELRELIN.NetworkTasks.NetworkTask.PostPacket(new C2M_GetSkillBall() {
				uItemID = ItemDataWnd.m_Self.m_ItemID,
				uGetSkillBallID = m_ChoiceItemID,
				uGetSkillDataID = m_Target.m_SpecDataID,
			});
		}
	}

	/// <summary>
	/// Runs as the confirmation popup's yes callback, using m_GetNum and m_ChoiceItemID as they
	/// were when the popup opened.
	/// </summary>
	public void SendAllItem() {
		if (ItemMenu.m_Self != null) {
			ItemMenu.m_Self.m_FocusY = ItemMenu.m_Self.m_ItemObj_v2Reset.panel.clipRange.y;
		}
		TELRELIN.NetworkTasks.NetworkTask.PostPacket(new C2M_UseAppointItemBox() {
			AppointItemBoxID = ItemDataWnd.m_Self.m_ItemID,
			ChoiceItemID = m_ChoiceItemID,
			ChoiceItemNum = m_GetNum
		});
	}

	
	public void UseAllItem (GameObject Obj) {
		if (ItemDataWnd.m_Self.m_ItemID == 0) {
			AlertWnd.Create(GData.m_MainPanel.transform,new Vector3(0,0,-1300),TELRELIN.GameData._STRINGDATA_.GetString(8707),null,false);
			return;
		}
		// 未選択の場合は選択すべき
		if (m_ChoiceItemID == 0) {
			return;
		}
		string mess = string.Empty;
		// Only APPOINT items support taking several at once; other types return without a popup.
		if (ItemDataWnd.m_Self.m_ItemData.cType == (int)TELRELIN.GameData.ITEMTYPE.APPOINT) {
			m_GetNum = ItemDataWnd.m_Self.m_ItemDBData.uNum < 10 ? ItemDataWnd.m_Self.m_ItemDBData.uNum : 10;
			mess = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(8710),m_GetNum);
		}else{ // 未対応
			return;
		}

		// バックパックは十分かどうか？
		if (GData.PlayerParams.IsItemFull(m_GetNum)) {
			mess += "\n" + TELRELIN.GameData._STRINGDATA_.GetString(493);
		}
		AlertYesNo.Create(GData.m_MainPanel.transform,new Vector3(0,0,GData.DEPTH_POPUP3),mess,SendAllItem,null,string.Empty,string.Empty,false,false,false,true);
	}
}
