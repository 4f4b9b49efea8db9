/*
 * Shows an item's icon and name from the item table once UpdateData is called with the item's ID;
 * the close button destroys the window.
 */
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// The gift item that came with a draw.
/// </summary>
public class DrawCardGiftWnd : GeneralWnd<DrawCardGiftWnd>
{
    public UISprite m_Icon;
    public UILabel m_ItemName;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => DestroyWnd();
    }

    public void UpdateData(uint uItemID)
    {
        _ITEMDATA_ item = _ITEMDATA_.GetData(uItemID);
        m_Icon.LoadAndSetIconExbyItemIcon(item.pIcon, item.pPath);
        m_ItemName.text = item.pName;
    }
}
