using System.Collections.Generic;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The news running across the top of the screen, queued as the server sends it.
/// </summary>
public class MarqueeWnd : MonoBehaviour
{
    public static List<DB_MARQUEE_DATA> m_Marquees = new List<DB_MARQUEE_DATA>();

    public static void AddMarquee(DB_MARQUEE_DATA[] marqueeDatas)
    {
        m_Marquees.AddRange(marqueeDatas);
    }
}
