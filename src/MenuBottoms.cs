using UnityEngine;

/// <summary>
/// The menu at the bottom of the main screen: the button home to the main window and the counts
/// of what waits for the player.
/// </summary>
public class MenuBottoms : MonoBehaviour
{
    public GameObject m_MainBtn;
    /// <summary>Covers the buttons while the menu is blocked.</summary>
    public GameObject m_Block;
    public UILabel m_FriendCount;
    public UILabel m_GuildCount;

    void Start()
    {
        UIEventListener.Get(m_MainBtn).onClick = MainScreen.self.OpenMainWnd;
    }

    /// <summary>Every caller passes false as the second flag; what true asks for is not known.</summary>
    public void SetBlock(bool bBlock, bool bFlag)
    {
        m_Block.SetActive(bBlock);
    }

    /// <summary>Friend requests waiting, and guild applications and unread guild messages.</summary>
    public void UpdateCount()
    {
        m_FriendCount.text = GData.PlayerParams.GetUnacceptFriendCount().ToString();
        m_GuildCount.text = (MainScreen.self.m_GuildApplyNum + MainScreen.self.m_NoReadGuildMsgCount).ToString();
    }
}
