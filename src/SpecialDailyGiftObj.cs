/*
 * Holds the widget references for one day's cell in the special gift list and the id of the item
 * it shows.
 */
using UnityEngine;

public class SpecialDailyGiftObj : MonoBehaviour
{
    public UISprite m_ItemPic;
    public UISprite m_ItemFrame;
    public UISprite m_GiftObjBG;
    public UILabel m_GetGiftDays;
    public GameObject m_LastDay;
    public TweenPosition m_Tween;
    [HideInInspector]
    public uint m_ItemXID;
}
