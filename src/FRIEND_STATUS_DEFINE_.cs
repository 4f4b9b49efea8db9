/// <summary>
/// Where another player stands with the player (DB_FRIEND_DATA.uStatus).
/// </summary>
public enum FRIEND_STATUS_DEFINE_ : uint
{
    /// <summary>Not a friend: a random player met in battle.</summary>
    _IDLE_FRIEND_ = 0,
    /// <summary>Asks to be a friend and waits for the player's answer.</summary>
    _UNACCEPT_FRIEND_ = 1,
    _FRIEND_ = 2,
    /// <summary>Asked by the player to be a friend; the answer is awaited.</summary>
    _INVITE_FRIEND_ = 3,
}
