using TELRELIN.GameData;

/// <summary>
/// The gift items (_ITEMDATA_.cType), by the hero value each one raises: numerical A to E.
/// </summary>
public enum TypeID : byte
{
    TYPE_PERSONALITY = _ITEMDATA_.GIFT_INT,
    TYPE_BROADMIND = _ITEMDATA_.GIFT_EDU,
    TYPE_CHIVALROUS = _ITEMDATA_.GIFT_STR,
    TYPE_MAGICPOWER = _ITEMDATA_.GIFT_AGI,
    TYPE_CURE = _ITEMDATA_.GIFT_GUA,
}
