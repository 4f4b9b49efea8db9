using UnityEngine;

/// <summary>
/// One day of the daily gift calendar: the day's item and the mark of a day already signed.
/// </summary>
public class DailyGiftItem : MonoBehaviour
{
    public uint m_ItemXID;
    public UISprite m_ItemPic;
    public GameObject m_LastDay;
}
