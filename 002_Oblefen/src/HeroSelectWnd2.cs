using UnityEngine;

/// <summary>
/// The hero list of the hero screen, with the number of heroes against the limit.
/// </summary>
public class HeroSelectWnd2 : MonoBehaviour
{
    public UILabel m_HeroNum;

    void Start()
    {
        UpdateHeroNum();
    }

    public void UpdateHeroNum()
    {
        m_HeroNum.text = HeroNum();
    }

    /// <summary>"heroes/limit".</summary>
    public static string HeroNum()
    {
        return GData.PlayerParams.m_HeroDatas.Count + "/" + GData.PlayerParams.GetHeroLimit();
    }
}
