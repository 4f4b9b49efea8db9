using UnityEngine;

/// <summary>
/// The details of a guild of the guild list.
/// </summary>
public class GuildDetailWnd : GeneralWnd<GuildDetailWnd>
{
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = CloseGuildDetail;
    }

    public void CloseGuildDetail(GameObject go)
    {
        DestroyWnd();
    }
}
