/// <summary>
/// The hero menu, opened on one of its tabs, with the number of heroes against the limit.
/// </summary>
public class HeroMenuWnd : GeneralWnd<HeroMenuWnd>
{
    public enum SubsetType
    {
        SELL,
    }

    public UILabel m_HeroNum;
    public SubsetType m_SubsetType;

    /// <summary>Opens the menu again on the tab, after a change to the heroes.</summary>
    public void OpenWndCallBack(SubsetType type)
    {
        m_SubsetType = type;
        m_HeroNum.text = HeroSelectWnd2.HeroNum();
        gameObject.SetActive(true);
    }
}
