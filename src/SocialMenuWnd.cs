using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The social menu, with the input for a mail to another player.
/// </summary>
public class SocialMenuWnd : GeneralWnd<SocialMenuWnd>
{
    public UIInput m_MailInput;

    /// <summary>The mail is sent: the input empties.</summary>
    public void SendMailResult(M2C_SendMail reply)
    {
        m_MailInput.text = string.Empty;
    }
}
