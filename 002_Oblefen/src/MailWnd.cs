using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen's mailbox: the mail list, with its select-all mark and delete button, or the
/// mail being read (m_MailRead).
/// </summary>
public class MailWnd : MonoBehaviour
{
    public GameObject m_MailList;
    public GameObject m_AllCheckBtnSprite;
    public UISprite m_DeleteBtnPic;
    public MailReadObj m_MailRead;

    /// <summary>Shows the mail list (true) or the mail being read (false).</summary>
    public void LoadMailList(bool bShowList)
    {
        m_MailList.SetActive(bShowList);
        m_MailRead.gameObject.SetActive(!bShowList);
    }

    public void UpdateMailList(M2C_LoadMailList reply)
    {
        LoadMailList(true);
    }

    public void OpenMail(M2C_LoadMailData reply)
    {
        LoadMailList(false);
    }

    /// <summary>The mail is sent: back to the list.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        LoadMailList(true);
    }
}
