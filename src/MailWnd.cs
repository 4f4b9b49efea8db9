using System.Collections.Generic;
using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The main screen's mailbox: the mail list, a line a mail that a click reads, with its select-all
/// mark and the button that deletes the mails selected, or the mail being read (m_MailRead); and a
/// mail to write to another player, by the invite ID.
/// </summary>
public class MailWnd : MonoBehaviour
{
    public UIGrid m_MailList;
    public GameObject m_AllCheckBtn;
    public GameObject m_AllCheckBtnSprite;
    public GameObject m_DeleteBtn;
    public UISprite m_DeleteBtnPic;
    public MailReadObj m_MailRead;
    public UIInput m_SendToInput;
    public UIInput m_SendTitleInput;
    public UIInput m_SendTextInput;
    public GameObject m_SendBtn;

    readonly List<long> m_MailIDs = new List<long>();

    void Start()
    {
        UIEventListener.Get(m_AllCheckBtn).onClick = go => CheckAll(!m_AllCheckBtnSprite.activeSelf);
        UIEventListener.Get(m_DeleteBtn).onClick = DeleteMail;
        UIEventListener.Get(m_SendBtn).onClick = SendMail;
    }

    /// <summary>Selects every mail (or none); the delete button lights up while they are.</summary>
    void CheckAll(bool bCheck)
    {
        m_AllCheckBtnSprite.SetActive(bCheck);
        m_DeleteBtnPic.LoadAndSetIconExbyAtlas(bCheck ? "BtnRed" : "BtnBlack", "ui_common01", true);
    }

    void DeleteMail(GameObject go)
    {
        if (m_AllCheckBtnSprite.activeSelf)
            NetworkTask.PostPacket(new C2M_DeleteMail { lMailIDs = m_MailIDs.ToArray() });
    }

    void SendMail(GameObject go)
    {
        long lInviteID;
        long.TryParse(m_SendToInput.text, out lInviteID);
        NetworkTask.PostPacket(new C2M_SendMail { lInviteID = lInviteID, pTitle = m_SendTitleInput.text, pText = m_SendTextInput.text });
    }

    /// <summary>Shows the mail list (true) or the mail being read (false).</summary>
    public void LoadMailList(bool bShowList)
    {
        m_MailList.gameObject.SetActive(bShowList);
        m_MailRead.gameObject.SetActive(!bShowList);
    }

    /// <summary>A line a mail, none selected.</summary>
    public void UpdateMailList(M2C_LoadMailList reply)
    {
        m_MailIDs.Clear();
        ListItemObj.Clear(m_MailList);
        foreach (DB_MAIL_DATA mail in reply.aMailDatas)
        {
            long lMailID = mail.lMailID;
            m_MailIDs.Add(lMailID);
            MailObj item = ListItemObj.Create<MailObj>(m_MailList, mail.pTitle, mail.pSender);
            item.m_ReadMark.SetActive(mail.bRead);
            UIEventListener.Get(item.gameObject).onClick = go => NetworkTask.PostPacket(new C2M_LoadMailData { lMailID = lMailID });
        }
        CheckAll(false);
        LoadMailList(true);
    }

    public void OpenMail(M2C_LoadMailData reply)
    {
        m_MailRead.SetData(reply.aDBMail);
        LoadMailList(false);
    }

    /// <summary>The mail is sent: its text empties, back to the list.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        m_SendTextInput.text = string.Empty;
        LoadMailList(true);
    }
}
