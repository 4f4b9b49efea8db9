using System;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;

/// <summary>
/// Giving a hero a present: the gift items of the bag (TypeID); the one clicked is given. The
/// reply (M2C_GivePresentToHero) closes this window, and the interaction window shows the hero's
/// answer to that item (m_TempItemXID).
/// </summary>
public class GivePresentWnd : GeneralWnd<GivePresentWnd>
{
    public UIGrid m_Grid;

    public void Init(DB_HERO_DATA heroDBData)
    {
        uint uHeroPicID = _HERODATA_.GetData(heroDBData.uXID).uPicid;
        foreach (DB_ITEM_DATA item in GData.PlayerParams.m_ItemDatas.Values)
        {
            if (Enum.IsDefined(typeof(TypeID), _ITEMDATA_.GetData(item.uXID).cType))
                ItemObj.Create(m_Grid.transform, Vector3.zero, item, obj => Give(uHeroPicID, obj.m_ItemDBData), null, false, false);
        }
        m_Grid.repositionNow = true;
    }

    static void Give(uint uHeroPicID, DB_ITEM_DATA item)
    {
        GeneralWnd<InteractiveWnd>.m_Self.m_TempItemXID = item.uXID;
        NetworkTask.PostPacket(new C2M_GivePresentToHero { uXID = uHeroPicID, lItemUniqueID = item.lUniqID });
    }
}
