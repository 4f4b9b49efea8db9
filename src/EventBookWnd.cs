using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen's event book: the player's books, each with the item it rewards, until its
/// reward is taken by a click.
/// </summary>
public class EventBookWnd : MonoBehaviour
{
    public UIGrid m_EventBookList;

    private Dictionary<uint, ListItemObj> m_EventBookObjs = new Dictionary<uint, ListItemObj>();

    void Start()
    {
        foreach (uint uXID in GData.PlayerParams.m_EventBookDatas.Keys)
        {
            _EVENTBOOKDATA_ book = _EVENTBOOKDATA_.GetData(uXID);
            _ITEMDATA_ item = book == null ? null : _ITEMDATA_.GetData(book.uItem);
            m_EventBookObjs[uXID] = ListItemObj.Create(m_EventBookList, uXID.ToString(), item == null ? string.Empty : item.pName);
            UIEventListener.Get(m_EventBookObjs[uXID].gameObject).onClick = go => NetworkTask.PostPacket(new C2M_FinishEventBook { uXID = uXID });
        }
    }

    public void M2CFinishEventBook(uint uXID)
    {
        ListItemObj.Remove(m_EventBookObjs, uXID);
    }
}
