/*
 * Shows a draw's items in turn: Create hands the base the item count, keeps the ids and then calls
 * ShowNext, and Show loads the icon and sets the name of the item at the given index.
 */
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The items a draw gave, one at a time: icon and name.
/// </summary>
public class DrawItemAnim : DrawAnim
{
    public UISprite m_Icon;
    public UILabel m_ItemName;

    uint[] m_ItemIDs;

    public static DrawItemAnim Create(Transform Parent, Vector3 Pos, uint[] uItemIDs, DisableAnimWndFunc disableAnimWnd)
    {
        DrawItemAnim anim = Create<DrawItemAnim>("DrawItemAnim", Parent, Pos, uItemIDs.Length, disableAnimWnd);
        anim.m_ItemIDs = uItemIDs;
        anim.ShowNext(null);
        return anim;
    }

    protected override void Show(int nIndex)
    {
        _ITEMDATA_ item = _ITEMDATA_.GetData(m_ItemIDs[nIndex]);
        m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath);
        m_ItemName.text = item.pName;
    }
}
