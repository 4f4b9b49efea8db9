using UnityEngine;

/// <summary>
/// The main screen's announcements from the game team.
/// </summary>
public class AnnounceWnd : MonoBehaviour
{
    public UILabel m_AnnounceNum;

    public void Init()
    {
        m_AnnounceNum.text = GData.PlayerParams.m_Announces.Length.ToString();
    }
}
