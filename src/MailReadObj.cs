using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The mail being read: its sender, title and text, its gift with the button that takes it.
/// </summary>
public class MailReadObj : MonoBehaviour
{
    public UILabel m_Sender;
    public UILabel m_Title;
    public UILabel m_Text;
    public UILabel m_Gift;
    public GameObject m_GetGiftBtn;

    long m_lMailID;

    void Start()
    {
        UIEventListener.Get(m_GetGiftBtn).onClick = go => NetworkTask.PostPacket(new C2M_GetMailGift { lMailID = m_lMailID });
    }

    /// <summary>Shows the mail; the gift button only for a mail with a gift.</summary>
    public void SetData(DB_MAIL_DATA mailData)
    {
        m_lMailID = mailData.lMailID;
        m_Sender.text = mailData.pSender;
        m_Title.text = mailData.pTitle;
        m_Text.text = mailData.pText;
        m_Gift.text = mailData.uGiftXID == 0 ? string.Empty : _ITEMDATA_.GetData(mailData.uGiftXID).pName + " x" + mailData.nGiftNum;
        m_GetGiftBtn.SetActive(mailData.uGiftXID != 0);
    }

    /// <summary>The mail's gift was taken: the gift button goes.</summary>
    public void UpdateMail(DB_MAIL_DATA mailData)
    {
        m_GetGiftBtn.SetActive(false);
    }
}
