using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// A hero as the screens show it: its data, its pictures and its values at its level. Built from
/// a hero XID and level it is the bare hero; built from the player's hero it also wears its
/// weapon and armor, as reinforced.
/// </summary>
public class ProtoHero
{
    public uint uXID;
    public int nLevel;
    public CTeamPos cTeamPos;
    /// <summary>The hero's data and its group's; null for an XID that has none.</summary>
    public _HERODATA_ XmlData;
    public _HEROGROUPDATA_ GroupData;

    /// <summary>The awakened picture (and SD picture) shows: the hero is awakened and its group has one.</summary>
    public bool bAwakeSet;
    public bool bAwakeSDSet;

    /// <summary>The bare values at the level: the level-1 value raised by grow for each level above 1.</summary>
    public int nAtkWithLevel;
    public int nDefWithLevel;
    public int nHPMaxWithLevel;
    public float fCritWithLevel;

    /// <summary>The values with the equipment worn.</summary>
    public int nATK;
    public int nDEF;
    public int nHPMax;

    public ProtoHero(uint uXID, int nLevel, CTeamPos cTeamPos = CTeamPos.None)
    {
        this.uXID = uXID;
        this.nLevel = nLevel;
        this.cTeamPos = cTeamPos;
        XmlData = _HERODATA_.GetData(uXID);
        if (XmlData == null) return;
        GroupData = _HEROGROUPDATA_.GetData(XmlData.uPicid);
        bAwakeSet = XmlData.bAwake && GroupData != null && !string.IsNullOrEmpty(GroupData.pAwakePicID);
        bAwakeSDSet = bAwakeSet && !string.IsNullOrEmpty(GroupData.pAwakePicPath);

        float fLevel = 1f + XmlData.fGrow * (nLevel - 1);
        nATK = nAtkWithLevel = (int)(XmlData.nATK * fLevel);
        nDEF = nDefWithLevel = (int)(XmlData.nDEF * fLevel);
        nHPMax = nHPMaxWithLevel = (int)(XmlData.nHP * fLevel);
        fCritWithLevel = XmlData.fCRIT * fLevel;
    }

    public ProtoHero(DB_HERO_DATA data)
        : this(data.uXID, data.nLevel)
    {
        Wear(data, data.uWeapon);
        Wear(data, data.uArmor);
    }

    void Wear(DB_HERO_DATA data, uint uEquipID)
    {
        _EQUIPDATA_ equip = _EQUIPDATA_.GetData(uEquipID);
        if (equip == null) return;
        nATK += CalculationsData.GetHeroAttributeWithEquip(1, nAtkWithLevel, data.uWReinATK, data.uAReinATK, equip.fATKRate, equip.fATKRate, equip.nATK, equip.nDEF, equip.nHP, equip.cType);
        nDEF += CalculationsData.GetHeroAttributeWithEquip(2, nDefWithLevel, data.uWReinDEF, data.uAReinDEF, equip.fDEFRate, equip.fDEFRate, equip.nATK, equip.nDEF, equip.nHP, equip.cType);
        nHPMax += CalculationsData.GetHeroAttributeWithEquip(3, nHPMaxWithLevel, data.uWReinHP, data.uAReinHP, equip.fHPRate, equip.fHPRate, equip.nATK, equip.nDEF, equip.nHP, equip.cType);
    }
}
