/// <summary>
/// Choosing the hero that an item calls up: m_ChoiceHeroID is the hero chosen.
/// </summary>
public class HeroAppointWnd : GeneralWnd<HeroAppointWnd>
{
    public uint m_ChoiceHeroID;
}
