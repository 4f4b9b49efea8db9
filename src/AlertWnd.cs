using UnityEngine;

/// <summary>
/// A message with an OK button. OK closes the window and then runs the callback.
/// </summary>
public class AlertWnd : GeneralWnd<AlertWnd>
{
    public delegate void OnCallBack();

    public UILabel m_Message;
    public GameObject m_OKBtn;

    OnCallBack m_CallBack;

    void Start()
    {
        UIEventListener.Get(m_OKBtn).onClick = ClickOK;
    }

    /// <summary>
    /// With bOnly, a message asked for while another alert is open is not shown: the open alert
    /// is kept and returned. Without it the message always gets its own window.
    /// </summary>
    public static AlertWnd Create(Transform parent, Vector3 pos, string pMsg, OnCallBack callBack = null, bool bOnly = true)
    {
        if (bOnly && m_Self != null)
            return m_Self;
        AlertWnd wnd = GData.dataLoadManager.LoadObject("AlertWnd", "ResGUI/AlertWnd/").GetComponent<AlertWnd>();
        wnd.transform.parent = parent;
        wnd.transform.localPosition = pos;
        wnd.m_Message.text = pMsg;
        wnd.m_CallBack = callBack;
        NGUITools.SetActive(wnd.gameObject, true);
        m_Self = wnd;
        return wnd;
    }

    void ClickOK(GameObject go)
    {
        Destroy(gameObject);
        if (m_CallBack != null)
            m_CallBack();
    }
}
