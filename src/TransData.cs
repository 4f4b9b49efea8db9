using TELRELIN.GameData;

/// <summary>
/// Texts that the screens make from game data.
/// </summary>
public static class TransData
{
    /// <summary>
    /// The text of an added effect: whom it hits (target), what it raises and by how much, its
    /// chance (fProb, 0 to 1) and its turns, then pTail. A rate on a hero's ATK, DEF or HP also
    /// shows the amount it makes of that value (nATK, nDEF, nHP; 0 when no hero is meant).
    /// </summary>
    public static string GetSkill_BuffTip(_BUFFDATA_ data, float fProb, string target, int nATK = 0, int nDEF = 0, int nHP = 0, string pTail = "")
    {
        _DRAWEQUIPBUFF_ buff = _DRAWEQUIPBUFF_.GetData(data.cBuffType);
        string pAmount;
        if (data.fBuffAdd != 0f)
        {
            pAmount = data.fBuffAdd.ToString("0");
        }
        else
        {
            pAmount = (data.fBuffScale * 100f).ToString("0.#") + "%";
            int nValue = buff == null ? 0 : buff.cStat == 1 ? nATK : buff.cStat == 2 ? nDEF : buff.cStat == 3 ? nHP : 0;
            if (nValue > 0) pAmount += " (" + (int)(nValue * data.fBuffScale) + ")";
        }
        return string.Format(_STRINGDATA_.GetString(4577), target, buff == null ? string.Empty : buff.pName, pAmount, fProb * 100f, data.nBuffDur) + pTail;
    }
}
