/// <summary>
/// Settings shared with the servers.
/// </summary>
public static class SVR_DEFINE
{
    /// <summary>The PlayerPrefs key of the chosen server (its _CONNECTION_ id).</summary>
    public const string PPKEYS_SERVER_INDEX = "ServerIndex";

    /// <summary>Invite IDs, the numbers players give each other, start here.</summary>
    const long INVITE_ID_BASE = 1000000000L;

    /// <summary>The kinds of draw (DB_DRAWCARD_SCHEDULE_DATA.drawType); a draw object is named after its kind.</summary>
    public enum DRAWCARD_TYPE : byte
    {
        POINT = 0,              //點數抽卡（新手）
        RESCRUIT_NEW = 1,       //英雄
        RESIENT_NEW = 2,        //道具
        SPECIAL_RECRUIT = 3,    //特殊抽卡
    }

    /// <summary>The invite ID of the player with this login ID.</summary>
    public static long LoginID2InviteID(long lLoginID)
    {
        return INVITE_ID_BASE + lLoginID;
    }
}
