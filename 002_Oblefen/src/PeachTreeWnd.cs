using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The peach tree: watered once a day, it gives items and now and then an event.
/// </summary>
public class PeachTreeWnd : GeneralWnd<PeachTreeWnd>
{
    public GameObject m_Tree;
    public GameObject m_WaterEffect;
    public GameObject m_GetItemEffect;
    public GameObject m_EventEffect;

    void Start()
    {
        SetData();
    }

    /// <summary>Shows the tree once the server has sent its data.</summary>
    public void SetData()
    {
        m_Tree.SetActive(GData.PlayerParams.m_PeachClientData != null);
    }

    public void ShowTreeWater()
    {
        SetData();
        m_WaterEffect.SetActive(true);
        GData.soundManager.PlayLvUpTake();
    }

    public void ShowGetItem(M2C_PeachTreeGetItem reply)
    {
        m_GetItemEffect.SetActive(true);
        GData.soundManager.PlayLvUpTake();
    }

    public void ShowEvent(M2C_PeachTreeEvent reply)
    {
        m_EventEffect.SetActive(true);
    }
}
