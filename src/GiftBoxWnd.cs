using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The gift box: the gifts waiting for the player, a page of them at a time, a line a gift that a
/// click takes.
/// </summary>
public class GiftBoxWnd : GeneralWnd<GiftBoxWnd>
{
    public UILabel m_GiftNum;
    public UILabel m_PageNum;
    public UILabel m_TotalNum;
    public UIGrid m_GiftList;

    public void Init(DB_GIFTBOX_DATA[] giftBoxDatas, int iTotalCount)
    {
        m_TotalNum.text = iTotalCount.ToString();
        SetData(giftBoxDatas, 0);
    }

    /// <summary>Shows the gifts of page iPage (0 the first).</summary>
    public void SetData(DB_GIFTBOX_DATA[] giftBoxDatas, int iPage)
    {
        m_GiftNum.text = giftBoxDatas.Length.ToString();
        m_PageNum.text = (iPage + 1).ToString();
        ListItemObj.Clear(m_GiftList);
        foreach (DB_GIFTBOX_DATA gift in giftBoxDatas)
        {
            long lGiftID = gift.lGiftID;
            UIEventListener.Get(ListItemObj.Create(m_GiftList, _ITEMDATA_.GetData(gift.uItemXID).pName, gift.nNum.ToString()).gameObject).onClick =
                go => NetworkTask.PostPacket(new C2M_GetGiftBox { lGiftID = lGiftID });
        }
    }

    public void GetGiftSuccess()
    {
        GData.soundManager.PlayLvUpTake();
    }
}
