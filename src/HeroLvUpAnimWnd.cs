/// <summary>
/// The animation of a hero's level up. The main task keeps the menu key from covering it while it is open.
/// </summary>
public class HeroLvUpAnimWnd : GeneralWnd<HeroLvUpAnimWnd>
{
}
