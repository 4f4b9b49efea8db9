/// <summary>
/// The casino's fighters to bet on (GData.PlayerParams.m_CasinoBackupData); it closes once the
/// bet is placed.
/// </summary>
public class BetTargetWnd : GeneralWnd<BetTargetWnd>
{
    public UnityEngine.GameObject m_BetBtn;

    void Start()
    {
        UIEventListener.Get(m_BetBtn).onClick = CasinoWnd.Bet;
    }
}
