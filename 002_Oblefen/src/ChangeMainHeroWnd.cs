using System;
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The player's page of the main screen, where the main hero is changed: the player's name and
/// level, and the button that opens the rename box.
/// </summary>
public class ChangeMainHeroWnd : MonoBehaviour
{
    public UILabel m_PlayerName;
    public UILabel m_Level;
    public GameObject m_RenameBtn;
    [NonSerialized] public InputNameWnd m_InputNameWnd;

    void Start()
    {
        UIEventListener.Get(m_RenameBtn).onClick = OpenInputNameWnd;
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
    }

    /// <summary>Shows the player's data again, as the server sent it with the new message.</summary>
    public void UpdateMessage()
    {
        UpdateDate();
    }
}
