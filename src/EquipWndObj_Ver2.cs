/*
 * Shows the stats of one hero's weapon or armor: base values, reinforcement bonuses, per-point
 * status lights, the equipment buff tip, the description, the name and the color icon. UpdateData
 * drives it all. It loads the equipment record for cEquipType through GetEquipData and destroys
 * the previous lights. It then copies the hero's weapon or armor reinforcement counts into uAtk,
 * uDef, uHp and uCrit via GetEquipStat, builds the lights, and calls EquipAttrCalcAndShow to fill
 * the four value labels. m_HeroDBData and cEquipType must be set before UpdateData is called, and
 * the u fields only match a type after GetEquipStat has run for it.
 */
using System;
using System.Text;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class EquipWndObj_Ver2 : GeneralWnd<EquipWndObj_Ver2>
{
    public UILabel m_EquipName;
    public UISprite m_EquipType;
    public UILabel[] m_EquipValue;
    public UILabel m_EquipComment;
    public UILabel m_EquipDesc;
    public Transform[] m_StatusArea;
    public UIGrid[] m_StatusAreaGrid;

    public DB_HERO_DATA m_HeroDBData = new DB_HERO_DATA();
    public _EQUIPDATA_ m_EquipData;
    /// <summary>
    /// The first index is the stat (0 attack, 1 defence, 2 health, 3 critical, matching the
    /// m_StatusArea order in UpdateData); the second is the point slot, 0 to 9.
    /// </summary>
    public StatusLight[/*Attr*/, /*Point*/] m_StatusLight = new StatusLight[4, 10];
    public byte cEquipType;
    /// <summary>
    /// Reinforcement counts for the selected equipment slot, filled by GetEquipStat from the weapon
    /// or armor fields of m_HeroDBData.
    /// </summary>
    private uint uAtk;
    private uint uDef;
    private uint uHp;
    private uint uCrit;

    public enum SubsetType : byte
    {
        UPGRADE,
        CHANGE
    };
    public enum StatusType : byte
    {
        ATTACK,
        DEFENCE,
        HEALTH,
        CRITICAL
    };

    /// <summary>
    /// Converts an equipment buff record into the _BUFFDATA_ form that TransData.GetSkill_BuffTip
    /// formats, and returns the target text through target. Null input gives null and an empty
    /// target, which UpdateData pairs with the no-buff string.
    /// </summary>
    public static _BUFFDATA_ ToPartBuffData(DB_EQUIP_BUFF_DATA data, out string target)
    {
        target = string.Empty;
        if (data == null)
        {
            return null;
        }

        _BUFFDATA_ rData = new _BUFFDATA_();
        rData.cBuffType = data.cBufftype;

        // Buff types whose scale must have no decimals carry fScale as a flat addition; all others
        // carry it as a multiplier, so only one of fBuffAdd and fBuffScale is set.
        if (_DRAWEQUIPBUFF_.ScaleMustNoDecimal(rData.cBuffType))
        {
            rData.fBuffAdd = data.fScale;
        }
        else
        {
            rData.fBuffScale = data.fScale;
        }

        rData.nBuffDur = data.nDuring;
        // Cloth buffs are marked negative and weapon buffs positive, each with its own target
        // string; any other item type leaves cDebuff at its default and target empty.
        switch (data.cItemType)
        {
            case _EQUIPDATA_.CLOTH:
                {
                    rData.cDebuff = _BUFFDATA_.NEGATIVEBUFF;
                    target = _STRINGDATA_.GetString(4411);
                }
                break;
            case _EQUIPDATA_.WEAPON:
                {
                    rData.cDebuff = _BUFFDATA_.POSITIVEBUFF;
                    target = _STRINGDATA_.GetString(4413);
                }
                break;
            default:
                break;
        }

        return rData;
    }

    /// <summary>
    /// Fills the four value labels from the equipment's base stats plus a green reinforced value.
    /// It returns early without touching the labels when either the hero or the equipment record is
    /// missing, so m_EquipData must already be loaded.
    /// </summary>
    public void EquipAttrCalcAndShow(byte equipType)
    {
        if (m_HeroDBData == null)
        {
            return;
        }

        if (m_EquipData == null)
        {
            return;
        }
        GetEquipStat(equipType);

        // Built from the hero id and level alone, unlike the ProtoHero made from full hero data in
        // UpdateData; its level-based stats feed GetStatusPoint.
        ProtoHero nudeHero = new ProtoHero(m_HeroDBData.uXID, m_HeroDBData.nLevel);

        // Each stat label shows the base value, then the computed point value in [00FF00] color,
        // with a "+" only when both base and reinforcement are nonzero. Example: base 120 with
        // reinforcement 3 gives "120[00FF00]+" followed by GetStatusPoint's result. Base 0 with
        // reinforcement 3 drops both the base and the "+", and when both are zero the label shows
        // "0".
        if (m_EquipData.nATK == 0 && uAtk == 0)
        {
            m_EquipValue[0].text = "0";
        }
        else
        {
            m_EquipValue[0].text = string.Format("{0}{1}", (m_EquipData.nATK == 0 ? string.Empty : m_EquipData.nATK.ToString()), (uAtk == 0 ? string.Empty : "[00FF00]" + (m_EquipData.nATK != 0 && uAtk != 0 ? "+" : (m_EquipData.nATK == 0 && uAtk != 0) ? string.Empty : string.Empty) + GetStatusPoint(nudeHero, m_EquipData, StatusType.ATTACK).ToString()));
        }

        if (m_EquipData.nDEF == 0 && uDef == 0)
        {
            m_EquipValue[1].text = "0";
        }
        else
        {
            m_EquipValue[1].text = string.Format("{0}{1}", (m_EquipData.nDEF == 0 ? string.Empty : m_EquipData.nDEF.ToString()), (uDef == 0 ? string.Empty : "[00FF00]" + (m_EquipData.nDEF != 0 && uDef != 0 ? "+" : (m_EquipData.nDEF == 0 && uDef != 0) ? string.Empty : string.Empty) + GetStatusPoint(nudeHero, m_EquipData, StatusType.DEFENCE).ToString()));
        }

        if (m_EquipData.nHP == 0 && uHp == 0)
        {
            m_EquipValue[2].text = "0";
        }
        else
        {
            m_EquipValue[2].text = string.Format("{0}{1}", (m_EquipData.nHP == 0 ? string.Empty : m_EquipData.nHP.ToString()), (uHp == 0 ? string.Empty : "[00FF00]" + (m_EquipData.nHP != 0 && uHp != 0 ? "+" : (m_EquipData.nHP == 0 && uHp != 0) ? string.Empty : string.Empty) + GetStatusPoint(nudeHero, m_EquipData, StatusType.HEALTH).ToString()));
        }

        // Critical is stored as a fraction and shown as a percent: an fCRIT of 0.05 is written as
        // 5, the reinforced value from GetHeroAttributeWithEquip is also multiplied by 100, and
        // "%" is appended to the whole text.
        if (m_EquipData.fCRIT == 0 && uCrit == 0)
        {
            m_EquipValue[3].text = "0%";
        }
        else
        {
			m_EquipValue[3].text = string.Format("{0}{1}", (m_EquipData.fCRIT == 0 ? string.Empty : (m_EquipData.fCRIT * 100).ToString()), (uCrit == 0 ? string.Empty : "[00FF00]" + (m_EquipData.fCRIT != 0 && uCrit != 0 ? "+" : (m_EquipData.fCRIT == 0 && uCrit != 0) ? string.Empty : string.Empty) + (TELRELIN.GameData.CalculationsData.GetHeroAttributeWithEquip(nudeHero.fCritWithLevel, uCrit, uCrit, m_EquipData.fCRIT, m_EquipData.fCRIT, 0, m_EquipData.cType) * 100).ToString())) + "%";
        }
    }

    /// <summary>
    /// Picks the weapon reinforcement fields when equipType equals EquipWnd_Ver2.EquipType.WEAPON
    /// (1) and the armor fields for any other value.
    /// </summary>
    public void GetEquipStat(byte equipType)
    {
        uAtk = (equipType == (byte)EquipWnd_Ver2.EquipType.WEAPON) ? m_HeroDBData.uWReinATK : m_HeroDBData.uAReinATK;
        uDef = (equipType == (byte)EquipWnd_Ver2.EquipType.WEAPON) ? m_HeroDBData.uWReinDEF : m_HeroDBData.uAReinDEF;
        uHp = (equipType == (byte)EquipWnd_Ver2.EquipType.WEAPON) ? m_HeroDBData.uWReinHP : m_HeroDBData.uAReinHP;
        uCrit = (equipType == (byte)EquipWnd_Ver2.EquipType.WEAPON) ? m_HeroDBData.uWReinCRIT : m_HeroDBData.uAReinCRIT;
    }

    /// <summary>
    /// Rebuilds the whole panel for cEquipType, and the order matters. Equipment data loads first
    /// because the light caps come from it, and old lights are destroyed before new ones are stored
    /// in the same slots. GetEquipStat then runs before the lights are made, so each light gets the
    /// current reinforcement count.
    /// </summary>
    public void UpdateData()
    {
        if (m_HeroDBData == null)
        {
            return;
        }

        if (!GetEquipData(cEquipType))
        {
            return;
        }
        ClearStatusLight();
        GetEquipStat(cEquipType);

        // The area index selects the stat, and each area gets one light per capacity point.
        // StatusLight.Create receives the reinforcement count and the point index: an attack cap
        // of 5 with uAtk 2 creates lights 0 to 4 under area 0, each given count 2.
        for (int cArea = 0; cArea < m_StatusArea.Length; cArea++)
        {
            switch (cArea)
            {
                case 0:
                    {
                        for (uint i = 0; i < m_EquipData.uATKCap; i++)
                        {
                            m_StatusLight[0, i] = StatusLight.Create(m_StatusArea[cArea], uAtk, i);
                        }
                    }
                    break;
                case 1:
                    {
                        for (uint i = 0; i < m_EquipData.uDEFCap; i++)
                        {
                            m_StatusLight[1, i] = StatusLight.Create(m_StatusArea[cArea], uDef, i);
                        }
                    }
                    break;
                case 2:
                    {
                        for (uint i = 0; i < m_EquipData.uHPCap; i++)
                        {
                            m_StatusLight[2, i] = StatusLight.Create(m_StatusArea[cArea], uHp, i);
                        }
                    }
                    break;
                case 3:
                    {
                        for (uint i = 0; i < m_EquipData.uCRITCap; i++)
                        {
                            m_StatusLight[3, i] = StatusLight.Create(m_StatusArea[cArea], uCrit, i);
                        }
                    }
                    break;
            }
        }

        // 養素有更動 表上方的價值也要隨著更動
        EquipAttrCalcAndShow(cEquipType);

        ProtoHero heroData = new ProtoHero(m_HeroDBData);

        // 詞條解釋
        DB_EQUIP_BUFF_DATA buffData = new DB_EQUIP_BUFF_DATA();

        // A buff counts as present only when its cBufftype is nonzero. Otherwise buffData becomes
        // null, ToPartBuffData returns null and string 4576 is shown; EquipWnd_Ver2 compares
        // against that string to hide its extract button.
        if (cEquipType == (byte)EquipWnd_Ver2.EquipType.WEAPON && m_HeroDBData.pWBuff.cBufftype != 0)
        {
            buffData = m_HeroDBData.pWBuff;
        }
        else if (cEquipType == (byte)EquipWnd_Ver2.EquipType.ARMOR && m_HeroDBData.pABuff.cBufftype != 0)
        {
            buffData = m_HeroDBData.pABuff;
        }
        else
        {
            buffData = null;
        }

        string target = string.Empty;
        _BUFFDATA_ data = ToPartBuffData(buffData, out target);
        // The tip receives the hero's full stats from heroData, not the level-only nudeHero.
        m_EquipComment.text = buffData == null ? _STRINGDATA_.GetString(4576) : TransData.GetSkill_BuffTip(data, buffData.fProb, target, heroData.nATK, heroData.nDEF, heroData.nHPMax, string.Empty);

        // 裝備說明
        m_EquipDesc.text = _STRINGDATA_.GetString((uint)(m_EquipData.cType == _EQUIPDATA_.WEAPON ? 9914 : 9915));

        m_EquipName.text = m_EquipData.pName;

        // Only red, green and black attributes set an icon; any other value leaves the previous
        // sprite in place.
        switch (m_EquipData.cAttrib)
        {
            case _EQUIPDATA_.RED:
                {
                    m_Self.m_EquipType.LoadAndSetIconExbyAtlas("jobicon_R", "ui_common01", true);
                }
                break;
            case _EQUIPDATA_.GREEN:
                {
                    m_Self.m_EquipType.LoadAndSetIconExbyAtlas("jobicon_G", "ui_common01", true);
                }
                break;
            case _EQUIPDATA_.BLACK:
                {
                    m_Self.m_EquipType.LoadAndSetIconExbyAtlas("jobicon_B", "ui_common01", true);
                }
                break;
        }

        // Grids are repositioned last, after all lights for this equipment have been created.
        for (int i = 0; i < m_StatusAreaGrid.Length; i++)
        {
            m_StatusAreaGrid[i].Reposition();
        }
    }

    /// <summary>
    /// Looks up the weapon or armor record by the hero's equipped id and stores it in m_EquipData.
    /// Returns false only when there is no hero record; whatever the lookup returns is stored as
    /// is.
    /// </summary>
    public bool GetEquipData(byte equipType)
    {
        if (m_HeroDBData == null)
        {
            return false;
        }

        m_EquipData = _GAMEDATA_<uint, _EQUIPDATA_>.GetData((equipType == (byte)EquipWnd_Ver2.EquipType.WEAPON) ? m_HeroDBData.uWeapon : m_HeroDBData.uArmor);

        return true;
    }

    /// <summary>
    /// Destroys every stored light in all 4 by 10 slots. The array entries are not reset, but
    /// Unity's overloaded null check treats a destroyed object as null, so later calls skip them.
    /// </summary>
    public void ClearStatusLight()
    {
        for (int i = 0; i < m_StatusLight.GetLength(0); i++)
        {
            for (int j = 0; j < m_StatusLight.GetLength(1); j++)
            {
                if (m_StatusLight[i, j] != null)
                {
                    DestroyImmediate(m_StatusLight[i, j].gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Returns the reinforced value of attack, defence or health. It passes a stat index of 1 to 3,
    /// the nude hero's level-scaled base, the reinforcement count and the equipment rate to
    /// CalculationsData.GetHeroAttributeWithEquip. Critical is computed inline in
    /// EquipAttrCalcAndShow, so it and any other type give 0 here.
    /// </summary>
    private int GetStatusPoint(ProtoHero PHeroNude, _EQUIPDATA_ Equipdata, StatusType Type)
    {
        switch (Type)
        {
            case StatusType.ATTACK:
                return TELRELIN.GameData.CalculationsData.GetHeroAttributeWithEquip(1, PHeroNude.nAtkWithLevel, uAtk, uAtk, Equipdata.fATKRate, Equipdata.fATKRate, 0, 0, 0, Equipdata.cType);
            case StatusType.DEFENCE:
                return TELRELIN.GameData.CalculationsData.GetHeroAttributeWithEquip(2, PHeroNude.nDefWithLevel, uDef, uDef, Equipdata.fDEFRate, Equipdata.fDEFRate, 0, 0, 0, Equipdata.cType);
            case StatusType.HEALTH:
                return TELRELIN.GameData.CalculationsData.GetHeroAttributeWithEquip(3, PHeroNude.nHPMaxWithLevel, uHp, uHp, Equipdata.fHPRate, Equipdata.fHPRate, 0, 0, 0, Equipdata.cType);
            default: return 0;
        }
    }
}
