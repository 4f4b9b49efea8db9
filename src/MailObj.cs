using UnityEngine;

/// <summary>
/// One mail of the mail list: its title, its sender, and the mark of a mail already read.
/// </summary>
public class MailObj : ListItemObj
{
    public GameObject m_ReadMark;
}
