using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The mail being read, with the button that takes its gift.
/// </summary>
public class MailReadObj : MonoBehaviour
{
    public GameObject m_GetGiftBtn;

    /// <summary>The mail's gift was taken: the gift button goes.</summary>
    public void UpdateMail(DB_MAIL_DATA mailData)
    {
        m_GetGiftBtn.SetActive(false);
    }
}
