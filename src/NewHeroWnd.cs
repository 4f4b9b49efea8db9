/// <summary>
/// A hero just gained. The main task keeps the menu key from covering it while it is open.
/// </summary>
public class NewHeroWnd : GeneralWnd<NewHeroWnd>
{
}
