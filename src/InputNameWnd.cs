using UnityEngine;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The name box over the main screen: the name typed (or a random one asked for) is sent, as the
/// role's creation for a player who has none yet, else as the rename. The server's answer to a
/// rename closes it.
/// </summary>
public class InputNameWnd : GeneralWnd<InputNameWnd>
{
    public UIInput m_NameInput;
    public GameObject m_OkBtn;
    public GameObject m_RandomBtn;
    public GameObject m_CancelBtn;

    void Start()
    {
        UIEventListener.Get(m_OkBtn).onClick = SendName;
        UIEventListener.Get(m_RandomBtn).onClick = go => NetworkTask.PostPacket(new C2M_RandomName());
        UIEventListener.Get(m_CancelBtn).onClick = go => Destroy(gameObject);
    }

    void SendName(GameObject go)
    {
        if (string.IsNullOrEmpty(GData.PlayerParams.m_SelfData.pName))
            NetworkTask.PostPacket(new C2M_CreateRole { pName = m_NameInput.text });
        else
            NetworkTask.PostPacket(new C2M_Rename { new_name = m_NameInput.text });
    }
}
