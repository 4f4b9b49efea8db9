using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen's adventure window: its expedition slots (AdvantureList, by slot index) and
/// how many expeditions run.
/// </summary>
public class AdvantureWnd : MonoBehaviour
{
    public AdvantureObj[] m_AdvantureObjs;
    public UILabel m_AdvantureNum;

    public Dictionary<byte, AdvantureObj> AdvantureList = new Dictionary<byte, AdvantureObj>();

    void Awake()
    {
        for (int i = 0; i < m_AdvantureObjs.Length; i++)
        {
            AdvantureList[(byte)i] = m_AdvantureObjs[i];
        }
    }

    void Start()
    {
        foreach (DB_ADVANTURE_DATA data in GData.PlayerParams.m_AdvantureDatas.Values)
        {
            AdvantureList[data.cAdvantureIndex].m_AdvantureDBData = data;
        }
        foreach (AdvantureObj obj in m_AdvantureObjs)
        {
            obj.SetData();
        }
        UpdateAdvantureNum();
    }

    public void UpdateAdvantureNum()
    {
        m_AdvantureNum.text = GData.PlayerParams.m_AdvantureDatas.Count + "/" + AdvantureList.Count;
    }
}
