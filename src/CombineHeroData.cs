using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The combine window's view of one hero: its name, the chosen recipe's success rate with it,
/// and whether it is the hero chosen for the combine. Its button makes it the chosen hero.
/// </summary>
public class CombineHeroData : GeneralWnd<CombineHeroData>
{
    public UILabel m_HeroName;
    public UILabel m_CombineOdds;
    public GameObject m_ChoiceMark;
    public GameObject m_ChoiceBtn;
    uint m_uHeroID;

    void Start()
    {
        UIEventListener.Get(m_ChoiceBtn).onClick = Choose;
    }

    /// <summary>The combine goes on with this hero: the window shows the recipe with it.</summary>
    void Choose(GameObject go)
    {
        GeneralWnd<CombineWnd>.m_Self.m_ChoiceHeroID = m_uHeroID;
        GeneralWnd<CombineWnd>.m_Self.ChangeCombinType(CombineWnd.CombineType.AFTERCHOICE);
        MainScreen.self.m_BackKeys.AddWnd(BackKeys.BackBtnType.COMBINEHEROVIEW, BackKeys.BackBtnType.COMBINEAFTERCHOICE);
    }

    public void SetData(_HEROGROUPDATA_ group, uint uItemID, uint uChoiceHeroID)
    {
        m_uHeroID = group.id;
        _HERODATA_ hero = _HERODATA_.GetData(group.uHeroXID);
        m_HeroName.text = hero == null ? string.Empty : hero.pName;
        m_ChoiceMark.SetActive(group.id == uChoiceHeroID);

        _COMBINEDATA_ recipe = _COMBINEDATA_.GetData(uItemID);
        m_CombineOdds.text = recipe == null ? string.Empty
            : CalculationsData.GetCombineOdds(recipe, recipe.uLimitCharID.Length > 0, group.id, Numerical(group.id, recipe.uAppointNumerical)) + "%";
    }

    /// <summary>The hero's value that the recipe's odds rest on (1-5 numerical A-E, 6 favorability).</summary>
    static int Numerical(uint uGroupID, uint uAppointNumerical)
    {
        DB_HERO_FEELING feeling;
        if (!GData.PlayerParams.m_HeroFeelings.TryGetValue(uGroupID, out feeling)) return 0;
        switch (uAppointNumerical)
        {
            case 1: return feeling.iNumericalA;
            case 2: return feeling.iNumericalB;
            case 3: return feeling.iNumericalC;
            case 4: return feeling.iNumericalD;
            case 5: return feeling.iNumericalE;
            case 6: return feeling.iFavorability;
        }
        return 0;
    }
}
