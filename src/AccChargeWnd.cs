using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The rewards for the gems bought over time. The server sends the rewards at login.
/// </summary>
public class AccChargeWnd : MonoBehaviour
{
    public static DB_ACCCHARGE_GIFT[] m_AccChargeGifts = new DB_ACCCHARGE_GIFT[0];

    public UILabel m_AccPoints;

    void Start()
    {
        m_AccPoints.text = GData.PlayerParams.m_SelfData.nAccPoints.ToString();
    }

    public static void LoadAccChargeGift(DB_ACCCHARGE_GIFT[] gifts)
    {
        m_AccChargeGifts = gifts;
    }
}
