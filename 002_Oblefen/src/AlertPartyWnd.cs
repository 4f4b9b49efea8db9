using UnityEngine;

/// <summary>
/// A party shown over another window (the arena's training party), closed with its button.
/// </summary>
public class AlertPartyWnd : GeneralWnd<AlertPartyWnd>
{
    public enum EDIT_PARTY_TYPE
    {
        ARENA,
    }

    public PartyObj m_PartyObj;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
    }

    public static AlertPartyWnd Create(Transform parent, Vector3 pos, long[] lHeroUniqIDs, EDIT_PARTY_TYPE type, int nIndex)
    {
        AlertPartyWnd wnd = Create("AlertPartyWnd", "ResGUI/AlertPartyWnd/");
        wnd.transform.parent = parent;
        wnd.transform.localPosition = pos;
        wnd.m_PartyObj.SetParty(lHeroUniqIDs);
        return wnd;
    }
}
