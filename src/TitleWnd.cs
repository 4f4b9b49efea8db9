using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using Oblefen.Tasks;

/// <summary>
/// The title window: the account page (the server picker, account and password inputs, log-in,
/// ID log-in, register and continue-code buttons) and the connecting page. Its buttons call the title task.
/// </summary>
public class TitleWnd : MonoBehaviour
{
    public enum Page
    {
        EnterAccount,
        Connecting,
    }

    /// <summary>The server the player logs in to.</summary>
    public static _CONNECTION_ m_CurrentConnection;

    public TitleTask m_TitleTask;

    public GameObject m_EnterAccountPage;
    public GameObject m_ConnectingPage;
    public GameObject m_SerSelect_IDPW;
    public UIInput m_AccountInput;
    public UIInput m_PasswordInput;
    public UIInput m_ContinueCodeInput;
    public GameObject m_LoginBtn;
    public GameObject m_SecretLoginBtn;
    public GameObject m_RegisterBtn;
    public GameObject m_ContinueCodeBtn;
    public UILabel m_MessageLabel;
    public Transform m_MergePlayerList;
    public Transform m_ServerList;
    public UILabel m_ServerName;

    void Start()
    {
        UIEventListener.Get(m_SerSelect_IDPW).onClick = ShowServers;
        m_ServerName.text = Connection().pName;
        UIEventListener.Get(m_LoginBtn).onClick = Login;
        UIEventListener.Get(m_SecretLoginBtn).onClick = SecretLogin;
        UIEventListener.Get(m_RegisterBtn).onClick = Register;
        UIEventListener.Get(m_ContinueCodeBtn).onClick = InputContinueCode;
    }

    static _CONNECTION_ Connection()
    {
        if (m_CurrentConnection == null)
        {
            m_CurrentConnection = _CONNECTION_.GetNewsetConnection();
        }
        return m_CurrentConnection;
    }

    /// <summary>Opens (or closes) the list of the servers of _CONNECTION_; clicking one makes it the one logged in to.</summary>
    void ShowServers(GameObject go)
    {
        bool open = m_ServerList.childCount == 0;
        foreach (Transform btn in m_ServerList) Destroy(btn.gameObject);
        if (!open) return;
        foreach (_CONNECTION_ connection in _GAMEDATA_<_CONNECTION_>.GetDataList())
        {
            GameObject btn = GData.dataLoadManager.LoadObject("ServerBtn", "ResGUI/TitleWnd/");
            btn.transform.parent = m_ServerList;
            btn.name = "Server" + connection.id;
            btn.GetComponent<UILabel>().text = connection.pName;
            _CONNECTION_ chosen = connection;
            UIEventListener.Get(btn).onClick = b =>
            {
                m_CurrentConnection = chosen;
                m_ServerName.text = chosen.pName;
                ShowServers(b);
            };
        }
    }

    public void ShowPage(Page page)
    {
        m_EnterAccountPage.SetActive(page == Page.EnterAccount);
        m_ConnectingPage.SetActive(page == Page.Connecting);
    }

    void Login(GameObject go)
    {
        m_TitleTask.CheckArgeement(Connection().id, m_AccountInput.text, string.Empty, string.Empty);
    }

    void SecretLogin(GameObject go)
    {
        m_TitleTask.C2A_EnterSecretAccount(Connection().id, m_AccountInput.text, m_PasswordInput.text);
    }

    void Register(GameObject go)
    {
        m_TitleTask.C2A_RegisterAccount(Connection().id, m_AccountInput.text, m_PasswordInput.text);
    }

    void InputContinueCode(GameObject go)
    {
        m_TitleTask.C2A_InputContinueCode(m_ContinueCodeInput.text, Connection().pIP, Connection().wPort);
    }

    /// <summary>The ID log-in's answer: the account it stands for, or empty when refused.</summary>
    public void AnsSALogin(string pRealAccount)
    {
        if (string.IsNullOrEmpty(pRealAccount))
        {
            m_MessageLabel.text = _STRINGDATA_.GetString(7407);
            ShowPage(Page.EnterAccount);
            return;
        }
        m_TitleTask.CheckArgeement(Connection().id, pRealAccount, string.Empty, string.Empty);
    }

    /// <summary>The registration's answer: 0 registered, else refused.</summary>
    public void AnsSADRegister(byte result)
    {
        m_MessageLabel.text = _STRINGDATA_.GetString(result == 0 ? 7408u : 7409u);
        ShowPage(Page.EnterAccount);
    }

    /// <summary>Lists the players of a merged account; clicking one logs in with it.</summary>
    public void ShowSelectMergePlayer(DB_MERGE_PLAYER_DATA[] players)
    {
        ShowPage(Page.EnterAccount);
        foreach (DB_MERGE_PLAYER_DATA player in players)
        {
            GameObject btn = GData.dataLoadManager.LoadObject("MergePlayerBtn", "ResGUI/TitleWnd/");
            btn.transform.parent = m_MergePlayerList;
            btn.name = player.pName;
            long login_id = player.login_id;
            UIEventListener.Get(btn).onClick = go => m_TitleTask.SelectMergePlayer(login_id);
        }
    }
}
