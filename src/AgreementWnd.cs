/*
 * Shows the terms text given to SetData. Agreeing stores a hash of that text and asks the title
 * task to connect with the stored server and account. Disagreeing returns to the account page.
 */
using UnityEngine;
using Oblefen.Tasks;

/// <summary>
/// The terms of use, shown before the first log-in: agreeing stores the terms' hash and connects.
/// </summary>
public class AgreementWnd : MonoBehaviour
{
    public TitleTask m_TitleTask;
    public uint cServerID;
    public string pAccount;

    public UILabel m_Text;
    public GameObject m_AgreeBtn;
    public GameObject m_DisagreeBtn;

    void Start()
    {
        UIEventListener.Get(m_AgreeBtn).onClick = Agree;
        UIEventListener.Get(m_DisagreeBtn).onClick = Disagree;
    }

    public void SetData(string text)
    {
        m_Text.text = text;
    }

    void Agree(GameObject go)
    {
        // The hash is taken from the label's text when Agree runs, so SetData must have filled it
        // before.
        PlayerPrefs.SetString("ESTSAgreement", FY.Utility.GetMD5Hash(m_Text.text));
        // Destroy takes effect only at the end of the frame, so the connect request on the next
        // line still runs in this call.
        Destroy(gameObject);
        m_TitleTask.C2A_RequestConnect(cServerID, pAccount, string.Empty, string.Empty);
    }

    void Disagree(GameObject go)
    {
        Destroy(gameObject);
        m_TitleTask.ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
    }
}
