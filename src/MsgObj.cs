using UnityEngine;

/// <summary>
/// One message of the message board: the writer, the text, its likes and the button that likes it.
/// </summary>
public class MsgObj : ListItemObj
{
    public UILabel m_LikeNum;
    public GameObject m_LikeBtn;
}
