using TELRELIN.GameData;

/// <summary>
/// An equipment's attribute (_EQUIPDATA_.cAttrib), by the smith items that match it: all
/// (ITEM_SMITH_ITEM_A), STR (G), INT (B).
/// </summary>
public enum CAttribute : byte
{
    ALL = _EQUIPDATA_.RED,
    STR = _EQUIPDATA_.GREEN,
    INT = _EQUIPDATA_.BLACK,
}
