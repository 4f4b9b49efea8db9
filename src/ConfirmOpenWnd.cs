using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Asks before a box that needs a key is opened: names the key and how many the player has, and
/// opens the box with one of them on OK.
/// </summary>
public class ConfirmOpenWnd : GeneralWnd<ConfirmOpenWnd>
{
    public UILabel m_Content;
    public GameObject m_OkBtn;
    public GameObject m_CancelBtn;

    private long m_lItemUniqID;

    void Start()
    {
        UIEventListener.Get(m_OkBtn).onClick = OpenBox;
        UIEventListener.Get(m_CancelBtn).onClick = go => DestroyWnd();
    }

    public static ConfirmOpenWnd Create(Transform parent, Vector3 pos, _ITEMDATA_ keyData, uint uKeyNum, _ITEMDATA_ itemData, long lKeyUniqID, long lItemUniqID)
    {
        Create("ConfirmOpenWnd", "ResGUI/ConfirmOpenWnd/");
        m_Self.transform.parent = parent;
        m_Self.transform.localPosition = pos;
        m_Self.m_lItemUniqID = lItemUniqID;
        m_Self.m_Content.text = string.Format(_STRINGDATA_.GetString(1225), keyData.pName) + "\n" + string.Format(_STRINGDATA_.GetString(7016), uKeyNum);
        m_Self.m_OkBtn.SetActive(uKeyNum > 0);
        return m_Self;
    }

    void OpenBox(GameObject go)
    {
        NetworkTask.PostPacket(new C2M_UseItem { lUniqID = m_lItemUniqID, uUseNum = 1 });
        DestroyWnd();
    }
}
