using TELRELIN.GameData;

/// <summary>
/// An equipment's kind (_EQUIPDATA_.cType): which of a hero's two equipment it is.
/// </summary>
public enum CEquipType : byte
{
    Weapon = _EQUIPDATA_.WEAPON,
    Armor = _EQUIPDATA_.CLOTH,
}
