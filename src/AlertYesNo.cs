using UnityEngine;

/// <summary>
/// A question with Yes and No buttons. Either button closes the window and then runs its
/// callback.
/// </summary>
public class AlertYesNo : MonoBehaviour
{
    public delegate void OnCallBack();

    public UILabel m_Message;
    public GameObject m_YesBtn;
    public GameObject m_NoBtn;
    public UILabel m_YesLabel;
    public UILabel m_NoLabel;

    OnCallBack m_Yes;
    OnCallBack m_No;

    void Start()
    {
        UIEventListener.Get(m_YesBtn).onClick = ClickYes;
        UIEventListener.Get(m_NoBtn).onClick = ClickNo;
    }

    /// <summary>
    /// An empty button text keeps the prefab's. The flags that some callers add after the texts
    /// are not used by the window.
    /// </summary>
    public static AlertYesNo Create(Transform parent, Vector3 pos, string pMsg, OnCallBack yes, OnCallBack no = null,
                                    string pYes = "", string pNo = "", params bool[] aFlags)
    {
        AlertYesNo wnd = GData.dataLoadManager.LoadObject("AlertYesNo", "ResGUI/AlertYesNo/").GetComponent<AlertYesNo>();
        wnd.transform.parent = parent;
        wnd.transform.localPosition = pos;
        wnd.m_Message.text = pMsg;
        if (!string.IsNullOrEmpty(pYes))
            wnd.m_YesLabel.text = pYes;
        if (!string.IsNullOrEmpty(pNo))
            wnd.m_NoLabel.text = pNo;
        wnd.m_Yes = yes;
        wnd.m_No = no;
        NGUITools.SetActive(wnd.gameObject, true);
        return wnd;
    }

    void ClickYes(GameObject go)
    {
        Close(m_Yes);
    }

    void ClickNo(GameObject go)
    {
        Close(m_No);
    }

    void Close(OnCallBack callBack)
    {
        Destroy(gameObject);
        if (callBack != null)
            callBack();
    }
}
