using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The result of a raid: the items and heroes it brought, closed with its button.
/// </summary>
public class RaidsResultWnd : GeneralWnd<RaidsResultWnd>
{
    public UIGrid m_ItemList;
    public UIGrid m_HeroList;
    public TweenScale m_Tween;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
    }

    public void SetData(M2C_Raids raids)
    {
        BattleReportWnd.ShowItems(m_ItemList, raids.addRewardItems);
        BattleWnd.ShowHeros(m_HeroList, raids.addHeros);
    }

    public void PlayAnim(bool bForward)
    {
        m_Tween.Play(bForward);
    }
}
