using UnityEngine;

/// <summary>
/// The review of the casino's top eight, with the button to bet on them.
/// </summary>
public class TopEightReviewWnd : GeneralWnd<TopEightReviewWnd>
{
    public GameObject m_BetBtn;

    void Start()
    {
        UIEventListener.Get(m_BetBtn).onClick = CasinoWnd.Bet;
    }

    /// <summary>The bet is placed: the bet button goes.</summary>
    public void UpdateBetBtn()
    {
        m_BetBtn.SetActive(false);
    }
}
