using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The battle being fought in the battle window: for a challenge battle, the challenge map it is
/// fought on.
/// </summary>
public class BattleAction : MonoBehaviour
{
    public DB_CHALLENGE_MAP_DATA m_ChallengeMapData;
}
