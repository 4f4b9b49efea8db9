/*
 * Fills a window, made from its prefab at a given parent and position, with an item's name and the
 * maps that drop it, one per line.
 */
using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Where an item drops: the maps whose battles give it.
/// </summary>
public class ItemDropWnd : GeneralWnd<ItemDropWnd>
{
    public UILabel m_ItemName;
    public UILabel m_DropMaps;
    public GameObject m_CloseBtn;

    public static ItemDropWnd Create(Transform Parent, Vector3 Pos)
    {
        Create("ItemDropWnd", "ResGUI/ItemDropWnd/");
        // Create sets m_Self, so it must run before m_Self is moved.
        m_Self.transform.parent = Parent;
        m_Self.transform.localPosition = Pos;
        return m_Self;
    }

    public void Init()
    {
        UIEventListener.Get(m_CloseBtn).onClick = MainScreen.self.m_BackKeys.PlayBack;
    }

    public void SetData(_ITEMDATA_ item)
    {
        m_ItemName.text = item.pName;
        m_DropMaps.text = string.Join("\n", item.cDropMap);
    }
}
