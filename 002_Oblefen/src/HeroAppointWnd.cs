using TELRELIN.GameData;

/// <summary>
/// Choosing the hero that an item calls up: m_ChoiceHeroID is the hero chosen.
/// </summary>
public class HeroAppointWnd : GeneralWnd<HeroAppointWnd>
{
    public uint m_ChoiceHeroID;
    public UIGrid m_HeroList;

    /// <summary>Lists the heroes that the item of the item window calls up (its special data's list); a click chooses one.</summary>
    public void GetHeroData()
    {
        ListItemObj.Clear(m_HeroList);
        _SPECIALITEMDATA_ data = _GAMEDATA_<uint, _SPECIALITEMDATA_>.GetData((uint)GeneralWnd<ItemDataWnd>.m_Self.m_ItemData.nSPVal);
        foreach (int nHeroID in data.nItem)
        {
            if (nHeroID == 0)
                continue;
            uint uHeroID = (uint)nHeroID;
            ListItemObj item = ListItemObj.Create(m_HeroList, _HERODATA_.GetData(uHeroID).pName, string.Empty);
            UIEventListener.Get(item.gameObject).onClick = go => m_ChoiceHeroID = uHeroID;
        }
    }
}
