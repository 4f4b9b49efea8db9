using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The rewards for the gems spent in the shops over time. The server sends the rewards at login.
/// </summary>
public class ShoppingChargeWnd : MonoBehaviour
{
    public static DB_SHOPPINGCHARGE_GIFT[] m_ShoppingChargeGifts = new DB_SHOPPINGCHARGE_GIFT[0];

    public static void LoadAccShoppingCharge(DB_SHOPPINGCHARGE_GIFT[] gifts)
    {
        m_ShoppingChargeGifts = gifts;
    }
}
