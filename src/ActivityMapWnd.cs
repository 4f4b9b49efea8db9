/// <summary>
/// The daily activity map, with its ranking (eType 3).
/// </summary>
public class ActivityMapWnd : EventRankWnd<ActivityMapWnd>
{
    protected override byte RankType { get { return 3; } }
}
