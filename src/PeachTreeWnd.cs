using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// The peach tree: watered once a day, it gives items and now and then an event. Opening it asks
/// for the tree's data; its buttons water it, take its item and its event.
/// </summary>
public class PeachTreeWnd : GeneralWnd<PeachTreeWnd>
{
    public GameObject m_Tree;
    public UILabel m_WaterCount;
    public GameObject m_WaterBtn;
    public GameObject m_GetItemBtn;
    public GameObject m_EventBtn;
    public GameObject m_WaterEffect;
    public GameObject m_GetItemEffect;
    public GameObject m_EventEffect;

    void Start()
    {
        UIEventListener.Get(m_WaterBtn).onClick = go => NetworkTask.PostPacket(new C2M_PeachTreeGetWater());
        UIEventListener.Get(m_GetItemBtn).onClick = go => NetworkTask.PostPacket(new C2M_PeachTreeGetItem());
        UIEventListener.Get(m_EventBtn).onClick = go => NetworkTask.PostPacket(new C2M_PeachTreeEvent());
        m_WaterEffect.SetActive(false);
        m_GetItemEffect.SetActive(false);
        m_EventEffect.SetActive(false);
        SetData();
        NetworkTask.PostPacket(new C2M_UpdatePeachClientData());
    }

    /// <summary>Shows the tree, and how often it was watered, once the server has sent its data.</summary>
    public void SetData()
    {
        DB_PEACH_CLIENT_DATA data = GData.PlayerParams.m_PeachClientData;
        m_Tree.SetActive(data != null);
        m_WaterCount.text = data == null ? string.Empty : data.nWaterCount.ToString();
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
