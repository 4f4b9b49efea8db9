using UnityEngine;

/// <summary>
/// A window of rules: a title, a subtitle and the rules' text, closed by its button.
/// </summary>
public class GuildMoneyTreeRuleObj : GeneralWnd<GuildMoneyTreeRuleObj>
{
    public UILabel m_Title;
    public UILabel m_SubTitle;
    public UILabel m_Content;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
    }

    public static GuildMoneyTreeRuleObj Create(Transform parent, Vector3 pos, string pTitle, string pSubTitle, string pContent)
    {
        Create("GuildMoneyTreeRuleObj", "ResGUI/GuildMoneyTreeRuleObj/");
        m_Self.transform.parent = parent;
        m_Self.transform.localPosition = pos;
        m_Self.m_Title.text = pTitle;
        m_Self.m_SubTitle.text = pSubTitle;
        m_Self.m_Content.text = pContent;
        return m_Self;
    }
}
