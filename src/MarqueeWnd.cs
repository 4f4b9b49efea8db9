using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The news running across the top of the screen, queued as the server sends it and shown one line
/// after another. The line shown is kept (MarqueePlayNow): the next log-in asks for the lines after it.
/// </summary>
public class MarqueeWnd : MonoBehaviour
{
    /// <summary>Seconds a line stays.</summary>
    const float LINE_TIME = 5f;

    public static List<DB_MARQUEE_DATA> m_Marquees = new List<DB_MARQUEE_DATA>();

    public UILabel m_Label;

    float m_fTime;

    public static void AddMarquee(DB_MARQUEE_DATA[] marqueeDatas)
    {
        m_Marquees.AddRange(marqueeDatas);
    }

    void Update()
    {
        m_fTime -= Time.deltaTime;
        if (m_fTime > 0f)
            return;
        if (m_Marquees.Count == 0)
        {
            m_Label.text = string.Empty;
            return;
        }
        m_Label.text = m_Marquees[0].pMsg;
        PlayerPrefs.SetString("MarqueePlayNow", m_Marquees[0].lUniqID.ToString());
        m_Marquees.RemoveAt(0);
        m_fTime = LINE_TIME;
    }
}
