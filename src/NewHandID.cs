/// <summary>
/// The tutorial steps that NewHandWnd.ShowNewHand shows, by number.
/// </summary>
public enum NewHandID
{
    /// <summary>Upgrading an equipment at the smith.</summary>
    Com_22 = 22,
}
