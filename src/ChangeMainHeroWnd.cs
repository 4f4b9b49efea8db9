using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The player's page of the main screen, where the main hero is changed: the player's name and
/// level, the button that opens the rename box, the player's message with the button that sends
/// it, and the player's heroes, a click making one the main hero.
/// </summary>
public class ChangeMainHeroWnd : MonoBehaviour
{
    public UILabel m_PlayerName;
    public UILabel m_Level;
    public GameObject m_RenameBtn;
    public UIInput m_MessageInput;
    public GameObject m_MessageBtn;
    public UIGrid m_HeroList;
    [NonSerialized] public InputNameWnd m_InputNameWnd;
    /// <summary>The hero last chosen in the list: the main hero once the server accepts it.</summary>
    [NonSerialized] public long m_lChosenID;

    void Start()
    {
        UIEventListener.Get(m_RenameBtn).onClick = OpenInputNameWnd;
        UIEventListener.Get(m_MessageBtn).onClick = go => NetworkTask.PostPacket(new C2M_ChangeMessage { pMessage = m_MessageInput.text });
        UpdateDate();
    }

    void OpenInputNameWnd(GameObject go)
    {
        GameObject wnd = GData.dataLoadManager.LoadObject("InputNameWnd", "ResGUI/InputNameWnd/");
        wnd.transform.parent = transform;
        m_InputNameWnd = wnd.GetComponent<InputNameWnd>();
        NGUITools.SetActive(wnd, true);
    }

    /// <summary>Shows the player's data again, after the main hero changed.</summary>
    public void UpdateDate()
    {
        m_PlayerName.text = GData.PlayerParams.m_SelfData.pName;
        m_Level.text = _STRINGDATA_.GetString(177) + GData.PlayerParams.m_SelfData.nLevel;
        ListItemObj.Clear(m_HeroList);
        foreach (DB_HERO_DATA hero in GData.PlayerParams.m_HeroDatas.Values)
        {
            long lUniqID = hero.lUniqID;
            ListItemObj line = ListItemObj.Create(m_HeroList, _HERODATA_.GetData(hero.uXID).pName, _STRINGDATA_.GetString(177) + hero.nLevel);
            line.name = lUniqID.ToString();
            UIEventListener.Get(line.gameObject).onClick = go => NetworkTask.PostPacket(new C2M_ChangeMainHero { lUniqID = m_lChosenID = lUniqID });
        }
    }

    /// <summary>Shows the player's data again, as the server sent it with the new message.</summary>
    public void UpdateMessage()
    {
        UpdateDate();
    }
}
