/// <summary>
/// The events menu, from which the event features are reached; it shows how many events run.
/// </summary>
public class EventWnd : GeneralWnd<EventWnd>
{
    public UILabel m_EventNum;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        m_EventNum.text = GData.PlayerParams.m_BKEventDatas.Length.ToString();
    }
}
