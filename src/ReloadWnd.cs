using UnityEngine;

/// <summary>
/// Shown while a request waits for its reply, with a button that sends it again. The reply
/// closes it.
/// </summary>
public class ReloadWnd : GeneralWnd<ReloadWnd>
{
    public GameObject m_ResendBtn;

    public static void Create(Transform parent)
    {
        GeneralWnd<ReloadWnd>.Create("ReloadWnd", "ResGUI/ReloadWnd/").transform.parent = parent;
    }

    public void OpenResend(UIEventListener.VoidDelegate resend)
    {
        UIEventListener.Get(m_ResendBtn).onClick = resend;
    }

    public void CloseResend()
    {
        DestroyWnd();
    }
}
