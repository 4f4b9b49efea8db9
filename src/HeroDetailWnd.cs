/// <summary>
/// A hero's details. The main task keeps the menu key from covering it while it is open.
/// </summary>
public class HeroDetailWnd : GeneralWnd<HeroDetailWnd>
{
}
