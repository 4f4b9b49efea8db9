/*
 * Runs the login flow from the title screen up to the main game. It shows the background and title
 * window, connects to the account server chosen from _CONNECTION_ data, and sends a login or
 * check-point request. It then follows the entry-world reply to a map server and, when the map
 * login succeeds, hands control to a new MainTask. Step-by-step waiting is done through
 * m_lateUpdateHandler: each request step stores a polling method that LateUpdate runs every frame
 * against NetworkTask.ConnectStatus, while server replies arrive through HandleMessage and are
 * unpacked and dispatched. Static fields keep the credentials, server id and map endpoint, so
 * static helpers such as ResendProtocol and DisConnectAct can rebuild a connection, and the
 * secret-account, register and continue-code flows use coroutines instead of the handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using FY.Tasks.Base;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;

using System.Text;


namespace Oblefen.Tasks
{
    using C2A_LoginTYPE = C2A_Login.TYPE;

    /// <summary>
    /// A task registered under TaskType.TitleTask; it owns the title window, the background and the
    /// connection state machine until MainTask takes over.
    /// </summary>
    public class TitleTask : FY.Tasks.Base.Task
    {
        /// <summary>
        /// Normal start: is_reconnect false, so OnAddTask shows the background and failures return
        /// the player to the EnterAccount page.
        /// </summary>
        public TitleTask(int priority)
            : base(FY.Tasks.Base.TaskType.TitleTask, priority)
        {
            is_reconnect = false;
            reconnectcnt = 0;
        }

        /// <summary>
        /// With be_reconnect true, OnAddTask shows no background or window, and the failure
        /// branches of the polling methods only clear the handler instead of showing the title
        /// window; ResendProtocol builds tasks this way.
        /// </summary>
        public TitleTask(int priority, bool be_reconnect)
            : base(FY.Tasks.Base.TaskType.TitleTask, priority)
        {
            is_reconnect = be_reconnect;
            reconnectcnt = 0;
        }

        /// <summary>
        /// Message ID that HandleMessage accepts; the message's Param must be a ProtocolBase,
        /// because it is cast without a check.
        /// </summary>
        public const int Message_Protocol = 20000;

        /// <summary>
        /// Shared across instances so static code (DisConnectAct, M2C_ResponseMapLogin) can test
        /// whether the title window exists; DestroyTitleWnd sets it back to null.
        /// </summary>
        public static TitleWnd m_TitleWnd = null;
        /// <summary>
        /// Kept so that a new disconnect prompt first destroys the one still shown, leaving at most
        /// one such prompt created here.
        /// </summary>
        public static AlertYesNo m_DisConnect = null;


        /// <summary>
        /// Account server credentials from the last successful lookup in C2A_RequestConnect;
        /// ResendProtocol sends them again unchanged, and C2A_Login/C2A_CheckPoint copy them into
        /// each request.
        /// </summary>
        public static string m_pAccount = string.Empty;
        /// <summary>
        /// Server id used as the _CONNECTION_ key; also written to PlayerPrefs under
        /// PPKEYS_SERVER_INDEX when a connection starts.
        /// </summary>
        public static uint m_uSid;
        public static string m_pTime = string.Empty;
        public static string m_pTicket = string.Empty;
        /// <summary>
        /// Sub-set byte sent with login; M2C_ResponseMapLogin overwrites it with the value the map
        /// server returns.
        /// </summary>
        public static byte m_cSubSet;
        public static string m_pMobileAccount = string.Empty;

        /// <summary>
        /// Endpoint of the last server connected through the coroutine flows or C2M_RequestConnect;
        /// the coroutines read these fields rather than parameters, so they must be set before the
        /// coroutine starts.
        /// </summary>
        public static string m_pIP = string.Empty;
        public static ushort m_wPort;
        /// <summary>
        /// Map login id from the entry-world reply; a non-zero value makes A2C_MergePlayerSelect
        /// pick that id without asking the player.
        /// </summary>
        public static long m_lLoginID;
        public static string m_pVerify = string.Empty;

        protected BG m_BG;

        /// <summary>
        /// The current per-frame step; null means no polling. Each request method swaps in the next
        /// step, and every terminal branch sets it to null so later status changes are ignored.
        /// </summary>
        delegateMethod m_lateUpdateHandler = null;

        /// <summary>
        /// Chooses between silent retry behaviour and returning to the title window on failures,
        /// and is sent to the server as bReconnect.
        /// </summary>
        public bool is_reconnect;
        /// <summary>
        /// Reset to 0 by the constructors and by ResendProtocol, and written to the log by
        /// D_ConnectingIDLE on failure.
        /// </summary>
        public byte reconnectcnt;
        /// <summary>
        /// The most recently added title task, set in OnAddTask; static helpers use it to reach
        /// instance methods.
        /// </summary>
        public static TitleTask m_TitleTask = null;

        /// <summary>
        /// Agreement window loaded by ShowAgreement; it receives this task so it can continue the
        /// login.
        /// </summary>
        protected AgreementWnd m_AgreementWnd = null;

        /// <summary>
        /// Check-point replies keyed by the PlayerPrefs server index; CheckArgeement clears it
        /// before a round, and Dictionary.Add throws if the same index arrives twice in one round.
        /// </summary>
        Dictionary<uint, A2C_CheckPoint> pointDatas = new Dictionary<uint, A2C_CheckPoint>();
        public const byte MAX_RECONNECT_CNT = 1;

        /// <summary>
        /// Publishes this instance as m_TitleTask. For a first start it loads the background and
        /// waits for it to initialise before showing the account page; a reconnect task starts with
        /// no handler, and its caller drives it.
        /// </summary>
        public override void OnAddTask()
        {
            m_lateUpdateHandler = null;
            m_TitleTask = this;
            if (!is_reconnect)
            {
                ShowBG();
                m_lateUpdateHandler = WaitForBGInit;
            }
        }

        /// <summary>
        /// Tears down everything this task shows, then stops polling so no step runs after release.
        /// </summary>
        public override void OnRelease()
        {
            DestroyTitleWnd();

            NetworkTask.DestroyConnectingObject();

            DestroyBG();

            m_lateUpdateHandler = null;
        }

        /// <summary>
        /// Runs the current step once per frame; a step may replace or clear the handler for the
        /// next frame.
        /// </summary>
        public override void LateUpdate()
        {
            if (m_lateUpdateHandler != null)
            {
                m_lateUpdateHandler();
            }
        }

        /// <summary>
        /// Only Message_Protocol is handled. The protocol ID picks a packet class, which is
        /// unpacked from protocol.Data and passed to the handler method with the same name; unknown
        /// IDs are ignored, and the result is always null.
        /// </summary>
        public override object HandleMessage(Message msg)
        {
            switch (msg.ID)
            {
                case Message_Protocol:
                    {
                        ProtocolBase protocol = (ProtocolBase)msg.Param;
                        // The cast to int lets the switch compare against GamePacket_ID values
                        // written as int constants.
                        switch ((int)protocol.ID)
                        {
                            case (int)GamePacket_ID.D2C_RESPONSE_MAPLOGIN:
                                {
                                    M2C_MapLogin m2c_maplogin = new M2C_MapLogin();
                                    m2c_maplogin.Unpack(protocol.Data);
                                    M2C_ResponseMapLogin(m2c_maplogin);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_MERGEPLAYER_SELECT:
                                {
                                    A2C_MergePlayerSelect msg_A2C_MergePlayerSelect = new A2C_MergePlayerSelect();
                                    msg_A2C_MergePlayerSelect.Unpack(protocol.Data);
                                    A2C_MergePlayerSelect(msg_A2C_MergePlayerSelect);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_ENTERWORLD:
                                {
                                    A2C_EntryWorld msg_A2C_EntryWorld = new A2C_EntryWorld();
                                    msg_A2C_EntryWorld.Unpack(protocol.Data);
                                    A2C_EntryWorld(msg_A2C_EntryWorld);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_RESPONSE_LOGIN:
                                {
                                    A2C_Login a2c_login = new A2C_Login();
                                    a2c_login.Unpack(protocol.Data);
                                    A2C_Login(a2c_login);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_RESPONSE_CHECKPOINT:
                                {
                                    A2C_CheckPoint a2c_checkpoint = new A2C_CheckPoint();
                                    a2c_checkpoint.Unpack(protocol.Data);
                                    A2C_CheckPoint(a2c_checkpoint);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_RESPONSE_BSGAMELOGIN:
                                {
                                    A2C_BSGameLogin msg_A2C_BSGameLogin = new A2C_BSGameLogin();
                                    msg_A2C_BSGameLogin.Unpack(protocol.Data);
                                    A2C_BSGameLogin(msg_A2C_BSGameLogin);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_ENTER_SECRETACCOUNT:
                                {
                                    A2C_EnterSecretAccount a2c_entersecretaccount = new A2C_EnterSecretAccount();
                                    a2c_entersecretaccount.Unpack(protocol.Data);
                                    A2C_EnterSecretAccount(a2c_entersecretaccount);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_REGISTER_ACCOUNT:
                                {
                                    A2C_RegisterAccount a2c_registeraccount = new A2C_RegisterAccount();
                                    a2c_registeraccount.Unpack(protocol.Data);
                                    A2C_RegisterAccount(a2c_registeraccount);
                                }
                                break;
                            case (int)GamePacket_ID.A2C_INPUT_CONTINUE_CODE:
                                {
                                    A2C_InputContinueCode answer_A2C_InputContinueCode = new A2C_InputContinueCode();
                                    answer_A2C_InputContinueCode.Unpack(protocol.Data);
                                    // Runs as a coroutine because the handler waits across frames
                                    // for a new connection before sending the follow-up request.
                                    GData.gameMainObject.StartCoroutine(A2C_InputContinueCode(answer_A2C_InputContinueCode));
                                }
                                break;
                            case (int)GamePacket_ID.G15M_GM_NOTICE:
                                {
                                    // Shows a notice whose confirm callback is C2A_Login, so
                                    // dismissing it sends the login request again over the current
                                    // connection.
                                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(7416), C2A_Login);
                                }
                                break;
                        }
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Removes this task from GData and stops polling; the handler is cleared here as well in
        /// case the task object is still referenced.
        /// </summary>
        public void ReleaseTask()
        {
            GData.ReleaseTask(this);
            m_lateUpdateHandler = null;
        }

        /// <summary>
        /// Common reaction to a lost connection. The title task is released only when the main
        /// screen exists, and the network is always told to disconnect. The LJ channel gets a
        /// one-button alert that reconnects; other channels go back to the account page and get a
        /// two-button prompt.
        /// </summary>
        public static void DisConnectAct()
        {
            if (MainScreen.self != null && m_TitleTask != null)
            {
                m_TitleTask.ReleaseTask();
            }
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
            if (GData.GetChannels() == GameMainObject.Channels.LJ)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(25), ResendProtocol);
            }
            else
            {
                if (m_TitleWnd != null)
                {
                    // Called through the static m_TitleTask, so it needs that instance; the
                    // m_TitleWnd check keeps the window from being created here when it is absent.
                    m_TitleTask.ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                }
                if (m_DisConnect != null)
                {
                    GameObject.DestroyObject(m_DisConnect.gameObject);
                }
                // The two callbacks are GotoWebSite and ResendProtocol; storing the prompt in
                // m_DisConnect lets the next call remove it first.
                m_DisConnect = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(25), GotoWebSite, ResendProtocol, _STRINGDATA_.GetString(5538), _STRINGDATA_.GetString(12));
            }
        }

        /// <summary>
        /// Opens the address held in string table entry 32; OpenMaintanURL opens the same entry.
        /// </summary>
        public static void GotoWebSite()
        {
            Application.OpenURL(_STRINGDATA_.GetString(32));
        }

        /// <summary>
        /// Reconnects and replays requests. Backed-up protocols are moved back into the send queue,
        /// and the backup is cleared so they are not queued twice. Any MainTask is released, then
        /// the existing title task is reused, or a reconnect-mode one is added at priority 50, and
        /// the saved credentials are sent through C2A_RequestConnect.
        /// </summary>
        static public void ResendProtocol()
        {
            foreach (ProtocolBase protocol in TELRELIN.NetworkTasks.NetworkTask.m_C2M_BackupList)
            {
                TELRELIN.NetworkTasks.NetworkTask.m_C2M_Queue.Enqueue(protocol);
            }
            TELRELIN.NetworkTasks.NetworkTask.m_C2M_BackupList.Clear();
            if (MainTask.m_MainTask != null)
            {
                MainTask.m_MainTask.ReleaseTask();
            }
            TitleTask title_task = (TitleTask)GData.GetTask(TaskType.TitleTask);
            if (title_task == null)
            {
                // Disconnects before the new task is added, so the new task starts from a closed
                // connection.
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
                title_task = new TitleTask(50, true);
                GData.AddTask(title_task);
            }
            // Every resend starts the counter from zero.
            title_task.reconnectcnt = 0;
            title_task.C2A_RequestConnect(m_uSid, m_pAccount, m_pTime, m_pTicket, m_cSubSet, m_pMobileAccount);
        }

        /// <summary>
        /// Drops both the backed-up and the queued protocols, so nothing pending is sent after a
        /// later connection.
        /// </summary>
        public static void CancelResendProtocol()
        {
            TELRELIN.NetworkTasks.NetworkTask.m_C2M_BackupList.Clear();
            TELRELIN.NetworkTasks.NetworkTask.m_C2M_Queue.Clear();
        }

        /// <summary>
        /// First step after C2A_RequestConnect: waits while idle or connecting, then sends a
        /// check-point request in check-point mode or a login request otherwise. Either sender sets
        /// the next step. On failure or disconnect, a reconnect task just stops polling, while a
        /// normal one removes the connecting indicator and shows the account page.
        /// </summary>
        void D_ConnectingIDLE()
        {
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            switch (nettask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                    break;
                case ConnectStatus.Connected:
                    if (GData.gameMainObject.g_bCheckPointMode)
                    {
                        //是檢測模式
                        C2A_CheckPoint();
                    }
                    else
                    {
                        C2A_Login();
                    }
                    break;
                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    if (is_reconnect)
                    {
                        m_lateUpdateHandler = null;
                        Debug.Log("RetryConnectAcc, reconnectcnt = " + reconnectcnt);
                    }
                    else
                    {
                        Debug.Log("DisconnectAcc");
                        NetworkTask.DestroyConnectingObject();
                        m_lateUpdateHandler = null;
                        ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits for the account server's reply after a request has been sent. Connected means
        /// still waiting, because replies come through HandleMessage; only a lost or failed
        /// connection ends the wait.
        /// </summary>
        void D_C2A_ConnectedIDLE()
        {
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            switch (nettask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                case ConnectStatus.Connected:
                    break;
                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    if (is_reconnect)
                    {
                        Debug.Log("RertyConnectAcc");
                        m_lateUpdateHandler = null;
                    }
                    else
                    {
                        Debug.Log("DisconnectAcc");
                        NetworkTask.DestroyConnectingObject();
                        m_lateUpdateHandler = null;
                        ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                    }
                    break;
            }
        }

        /// <summary>
        /// Step set by C2M_RequestConnect: once the map server connection is up it sends the map
        /// login, which moves on to D_C2M_ConnectedIDLE. Failure handling matches the account steps
        /// but leaves the connecting indicator in place.
        /// </summary>
        void D_ConnectingMapIDLE()
        {
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            switch (nettask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                    break;
                case ConnectStatus.Connected:
                    C2M_RequestMapLogin();
                    break;
                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    if (is_reconnect)
                    {
                        Debug.Log("RertyConnectAcc");
                        m_lateUpdateHandler = null;
                    }
                    else
                    {
                        m_lateUpdateHandler = null;
                        ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits for the map login reply that M2C_ResponseMapLogin handles; it reacts only when the
        /// connection fails or drops.
        /// </summary>
        void D_C2M_ConnectedIDLE()
        {
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            switch (nettask.ConnectStatus)
            {
                case ConnectStatus.IDLE:
                case ConnectStatus.Connecting:
                case ConnectStatus.Connected:
                    break;
                case ConnectStatus.FailedConnect:
                case ConnectStatus.DisConnected:
                    if (is_reconnect)
                    {
                        m_lateUpdateHandler = null;
                        Debug.Log("RertyConnectAcc");
                    }
                    else
                    {
                        m_lateUpdateHandler = null;
                        ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the same fields as C2A_Login, but as a check-point request, used when
        /// g_bCheckPointMode is set; the replies are collected by A2C_CheckPoint.
        /// </summary>
        void C2A_CheckPoint()
        {
            C2A_CheckPoint protocol = new C2A_CheckPoint();
            // The same version value that C2A_Login sends.
            protocol.uVersion = 63;
            protocol.pAccount = m_pAccount;
            protocol.pTime = m_pTime;
            protocol.pTicket = m_pTicket;
            protocol.cSubSet = m_cSubSet;
            protocol.login_id = m_lLoginID;
            protocol.pVerify = m_pVerify;
            protocol.bReconnect = is_reconnect;
            protocol.pMobileAccount = m_pMobileAccount;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, protocol);
            m_lateUpdateHandler = D_C2A_ConnectedIDLE;
        }

        /// <summary>
        /// Sends login with the saved credentials and the map login id and verify string from any
        /// earlier entry-world reply, then waits in D_C2A_ConnectedIDLE.
        /// </summary>
        void C2A_Login()
        {
            C2A_Login protocol = new C2A_Login();
            protocol.uVersion = 63;
            protocol.pAccount = m_pAccount;
            protocol.pTime = m_pTime;
            protocol.pTicket = m_pTicket;
            protocol.cSubSet = m_cSubSet;
            protocol.login_id = m_lLoginID;
            protocol.pVerify = m_pVerify;
            protocol.bReconnect = is_reconnect;
            protocol.pMobileAccount = m_pMobileAccount;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, protocol);
            m_lateUpdateHandler = D_C2A_ConnectedIDLE;
        }

        /// <summary>
        /// Answers a merge-player choice with the chosen login id and the current account and
        /// verify values; the reply is awaited in the same way as a login.
        /// </summary>
        public void SelectMergePlayer(long login_id)
        {
            C2A_ChooseMergePlayer protocol = new C2A_ChooseMergePlayer();
            protocol.login_id = login_id;
            protocol.pAccount = m_pAccount;
            protocol.pVerify = m_pVerify;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, protocol);
            m_lateUpdateHandler = D_C2A_ConnectedIDLE;
        }

        /// <summary>
        /// Starts an account server connection. The previous connection is dropped first. When
        /// cServerID has no _CONNECTION_ entry, the queue is cleared, this task and any MainTask
        /// are released, the main screen is destroyed and an error alert is shown. Otherwise the
        /// credentials are saved and a connect is posted; for example, with cServerID 3 the index 3
        /// goes to PlayerPrefs and the endpoint of entry 3 is used.
        /// </summary>
        public void C2A_RequestConnect(uint cServerID, string pAccount, string pTime, string pTicket, byte cSubSet = 0, string pMobileAccount = "")
        {
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);

            _CONNECTION_ connection = _GAMEDATA_<_CONNECTION_>.GetData(0 + cServerID);
            NetworkTask.DestroyConnectingObject();

            if (connection == null)
            {
                NetworkTask.m_C2M_Queue.Clear();
                m_lateUpdateHandler = null;
                // Releasing here ends the title flow: with the handler cleared, nothing further is
                // polled.
                GData.ReleaseTask(this);

                MainTask mainTask = (MainTask)GData.GetTask(TaskType.MainTask);
                if (mainTask != null)
                {
                    GData.ReleaseTask(mainTask);
                }
                if (MainScreen.self != null)
                {
                    GameObject.Destroy(MainScreen.self.gameObject);
                }

                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), _STRINGDATA_.GetString(6));
            }
            else
            {
                NetworkTask.ShowConnectingObject(5f);

                // Saved before the connection finishes, so later PlayerPrefs lookups
                // (A2C_EntryWorld, A2C_CheckPoint) use this server's index.
                PlayerPrefs.SetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX, (int)cServerID);
                m_pAccount = pAccount;
                m_uSid = cServerID;
                m_pTime = pTime;
                m_pTicket = pTicket;
                m_cSubSet = cSubSet;
                m_pMobileAccount = pMobileAccount;

                string pIP = connection.pIP;
                ushort wPort = connection.wPort;
                Debug.Log("Connecting to " + pIP + " : " + wPort);
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(pIP, wPort, 10f));
                if (!is_reconnect)
                {
                    // A reconnect task shows no title window, so a silent reconnect stays silent.
                    ShowTitleWnd((byte)TitleWnd.Page.Connecting);
                }
                m_lateUpdateHandler = D_ConnectingIDLE;
            }
        }

        /// <summary>
        /// Stores the secret account on PlayerParams and the endpoint of cServerID in the static
        /// fields, then hands over to the coroutine, which reads m_pIP and m_wPort.
        /// </summary>
        public void C2A_EnterSecretAccount(uint cServerID, string sAcc, string sPW)
        {
            GData.PlayerParams.m_SecretAccount = sAcc;

            _CONNECTION_ connection = _GAMEDATA_<_CONNECTION_>.GetData(0 + cServerID);
            m_uSid = cServerID;
            m_pIP = connection.pIP;
            m_wPort = connection.wPort;

            GData.gameMainObject.StartCoroutine(C2A_EnterSecretAccountCo(sAcc, sPW));
        }

        /// <summary>
        /// Connects, yields one frame at a time until the status is connected, failed or
        /// disconnected, removes the indicator and posts the secret-account request; the answer
        /// goes to A2C_EnterSecretAccount.
        /// </summary>
        IEnumerator C2A_EnterSecretAccountCo(string sAcc, string sPW)
        {
            NetworkTask.ShowConnectingObject(5f);
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(m_pIP, m_wPort, 3f));
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            while (nettask.ConnectStatus != ConnectStatus.Connected
                && nettask.ConnectStatus != ConnectStatus.FailedConnect
                && nettask.ConnectStatus != ConnectStatus.DisConnected)
            {
                yield return null;
            }
            NetworkTask.DestroyConnectingObject();

            C2A_EnterSecretAccount send = new C2A_EnterSecretAccount();
            send.pAccount = sAcc;
            send.pPassword = sPW;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, send);
            if (!is_reconnect)
            {
                ShowTitleWnd((byte)TitleWnd.Page.Connecting);
            }
        }

        /// <summary>
        /// Same pattern as C2A_EnterSecretAccount, but without storing the account on PlayerParams;
        /// the answer goes to A2C_RegisterAccount.
        /// </summary>
        public void C2A_RegisterAccount(uint cServerID, string sAcc, string sPW)
        {
            _CONNECTION_ connection = _GAMEDATA_<_CONNECTION_>.GetData(0 + cServerID);
            m_uSid = cServerID;
            m_pIP = connection.pIP;
            m_wPort = connection.wPort;

            GData.gameMainObject.StartCoroutine(C2A_RegisterAccountCo(sAcc, sPW));
        }

        /// <summary>
        /// Waits for the connection to finish as the other coroutines do, then posts the register
        /// request.
        /// </summary>
        IEnumerator C2A_RegisterAccountCo(string sAcc, string sPW)
        {
            NetworkTask.ShowConnectingObject(5f);
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(m_pIP, m_wPort, 3f));
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            while (nettask.ConnectStatus != ConnectStatus.Connected
                && nettask.ConnectStatus != ConnectStatus.FailedConnect
                && nettask.ConnectStatus != ConnectStatus.DisConnected)
            {
                yield return null;
            }

            NetworkTask.DestroyConnectingObject();

            C2A_RegisterAccount send = new C2A_RegisterAccount();
            send.pAccount = sAcc;
            send.pPassword = sPW;

            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, send);
            if (!is_reconnect)
            {
                ShowTitleWnd((byte)TitleWnd.Page.Connecting);
            }
        }

        /// <summary>
        /// Connects to an endpoint given by the caller instead of a _CONNECTION_ entry and sends
        /// the continue-code password; the reply is handled by A2C_InputContinueCode.
        /// </summary>
        public void C2A_InputContinueCode(string pPWD, string pIP, ushort wPort)
        {
            m_pIP = pIP;
            m_wPort = wPort;

            GData.gameMainObject.StartCoroutine(C2A_InputContinueCodeCo(pPWD));
        }

        /// <summary>
        /// The password goes out after the wait loop ends on connected, failed or disconnected; the
        /// reply arrives through HandleMessage.
        /// </summary>
        IEnumerator C2A_InputContinueCodeCo(string ContinueCodePassword)
        {
            NetworkTask.ShowConnectingObject(5f);
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(m_pIP, m_wPort, 3f));
            NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
            while (nettask.ConnectStatus != ConnectStatus.Connected
                && nettask.ConnectStatus != ConnectStatus.FailedConnect
                && nettask.ConnectStatus != ConnectStatus.DisConnected)
            {
                yield return null;
            }
            NetworkTask.DestroyConnectingObject();

            C2A_InputContinueCode send = new C2A_InputContinueCode();
            send.pPassword = ContinueCodePassword;

            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, send);
            if (!is_reconnect)
            {
                ShowTitleWnd((byte)TitleWnd.Page.Connecting);
            }
        }

        /// <summary>
        /// Result 0 with an account name takes over that account. The account is saved, the server
        /// index is set from the password, the account token is stored under that index, and a
        /// reconnect is followed by a continue-code check. Results 1 and 2 show alerts that return
        /// to the account page; other results do nothing.
        /// </summary>
        IEnumerator A2C_InputContinueCode(A2C_InputContinueCode protocol)
        {
            if (protocol.cResult == 0 && !string.IsNullOrEmpty(protocol.Account))
            {
                m_pAccount = protocol.Account;
                PlayerPrefs.SetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX, 0);
                // The first four characters of the password are parsed as the server index; for
                // example, a password starting "0012" stores 12. Substring throws if the password
                // is shorter than four characters.
                PlayerPrefs.SetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX, Convert.ToInt32(protocol.pPassword.Substring(0, 4)));
                // The token key is built from the index just stored, so the cleared and the
                // written values use the same key; the key matches the one read in A2C_EntryWorld.
                PlayerPrefs.SetString("ESTSAccountToken" + (PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX)).ToString(), string.Empty);
                PlayerPrefs.SetString("ESTSAccountToken" + (PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX)).ToString(), protocol.Account);
                // Reconnects to m_pIP/m_wPort, which were set by C2A_InputContinueCode before the
                // request.
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(m_pIP, m_wPort, 3f));
                NetworkTask nettask = (NetworkTask)GData.GetTask(TaskType.NetworkTask);
                while (nettask.ConnectStatus != ConnectStatus.Connected
                    && nettask.ConnectStatus != ConnectStatus.FailedConnect
                    && nettask.ConnectStatus != ConnectStatus.DisConnected)
                {
                    yield return null;
                }
                C2A_CheckContinueCode send = new C2A_CheckContinueCode();
                send.Account = protocol.Account;
                send.lContinueID = protocol.lContinueID;
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, send);
            }
            else if (protocol.cResult == 1)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(7404), ReturnTitle);
            }
            else if (protocol.cResult == 2)
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(7405), ReturnTitle);
            }
        }

        /// <summary>
        /// 錯誤密碼，回登入畫面
        /// </summary>
        void ReturnTitle()
        {
            ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
        }

        /// <summary>
        /// If a map login id is already known, it is sent back at once; otherwise the title window
        /// lists the merge candidates for the player to choose from, which leads to
        /// SelectMergePlayer.
        /// </summary>
        void A2C_MergePlayerSelect(A2C_MergePlayerSelect protocol)
        {
            if (m_lLoginID != 0)
            {
                SelectMergePlayer(m_lLoginID);
            }
            else
            {
                if (m_TitleWnd != null)
                {
                    m_TitleWnd.ShowSelectMergePlayer(protocol.cMergePlayers);
                }
            }
        }

        /// <summary>
        /// A non-zero port means the account server named a map server. The account is stored
        /// locally when no token exists yet, the account connection is closed, and the map
        /// connection starts. A zero port is treated as a failure.
        /// </summary>
        void A2C_EntryWorld(A2C_EntryWorld protocol)
        {
            if (protocol.wPort != 0)
            {
                //存取predata  (沒有predata時，由server端回傳)
                #region PreData
                string savedAccount = PlayerPrefs.GetString("ESTSAccountToken" + (PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX)).ToString());
                // The reply's account is stored only when nothing is saved for this server index
                // and protocol.id is positive, so an existing token is never overwritten here.
                if (savedAccount == string.Empty)
                {
                    if (protocol.id > 0)
                    {
                        savedAccount = protocol.pAccount;
                        m_pAccount = protocol.pAccount;
                        PlayerPrefs.SetString("ESTSAccountToken" + (PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX)).ToString(), savedAccount);
                        PlayerPrefs.Save();
                    }
                }
                #endregion

                // Disconnect is sent as a command before C2M_RequestConnect posts the new connect.
                GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, new CMD_Disconnect());
                C2M_RequestConnect(protocol.login_id, protocol.pIP, protocol.wPort, protocol.pVerify);
            }
            else
            {
                if (is_reconnect)
                {
                    Debug.Log("RertyConnectAcc");
                    // In reconnect mode, DisConnectAct shows the reconnect prompt instead of the
                    // account page.
                    DisConnectAct();
                }
                else
                {
                    GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
                    m_lateUpdateHandler = null;
                    ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                }
            }
        }

        /// <summary>
        /// Collects one check-point reply per server. The reply is stored under the current server
        /// index, and the first _CONNECTION_ entry without a reply gets a new connection with its
        /// saved account token, which triggers the next check-point request. When every entry has a
        /// reply, a summary prompt is shown and the task returns to the account page.
        /// </summary>
        void A2C_CheckPoint(A2C_CheckPoint protocol)
        {
            pointDatas.Add((uint)PlayerPrefs.GetInt(SVR_DEFINE.PPKEYS_SERVER_INDEX), protocol);

            foreach (var item in _GAMEDATA_<_CONNECTION_>.GetDataList())
            {
                if (pointDatas.ContainsKey(item.id))
                {

                }
                else
                {
                    string savedAccount = PlayerPrefs.GetString("ESTSAccountToken" + item.id.ToString());
                    NetworkTask.DestroyConnectingObject();
                    GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
                    m_lateUpdateHandler = null;
                    // C2A_RequestConnect writes the new index to PlayerPrefs, which is the key the
                    // next reply is stored under; the return stops after one server per reply.
                    C2A_RequestConnect(item.id, savedAccount, string.Empty, string.Empty, 0, string.Empty);
                    return;
                }
            }

            //顯示各區狀態
            string log = string.Empty;
            // Builds one formatted line per server whose reply has a player name, joined with
            // newlines; replies with an empty name are left out of the summary.
            foreach (var item in pointDatas)
            {
                if (string.IsNullOrEmpty(item.Value.pPlayerName))
                {

                }
                else
                {
                    log += string.IsNullOrEmpty(log) ? string.Format(_STRINGDATA_.GetString(10803), _GAMEDATA_<_CONNECTION_>.GetData(item.Key).pName, item.Value.pPlayerName, item.Value.uPoint)
                    : "\n" + string.Format(_STRINGDATA_.GetString(10803), _GAMEDATA_<_CONNECTION_>.GetData(item.Key).pName, item.Value.pPlayerName, item.Value.uPoint);
                }
            }
            // The summary goes into string 10802, with GotoWebSite as the only callback.
            AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), string.Format(_STRINGDATA_.GetString(10802), log), GotoWebSite, null, _STRINGDATA_.GetString(5538)
                , _STRINGDATA_.GetString(60), false, false, false, false);

            NetworkTask.DestroyConnectingObject();
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
            m_lateUpdateHandler = null;
            ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
        }

        /// <summary>
        /// Any login reply that reaches here ends the attempt: the alert is chosen by uAct
        /// (version, maintenance, block, or the generic text), and then the connection is closed
        /// and the account page is shown. The version and maintenance alerts also offer UpdateApp
        /// or OpenMaintanURL.
        /// </summary>
        void A2C_Login(A2C_Login protocol)
        {
            switch ((C2A_Login.TYPE)protocol.uAct)
            {
                case C2A_LoginTYPE.VERSION:
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(28), UpdateApp);
                    }
                    break;
                case C2A_LoginTYPE.MAINTAN:
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(31), OpenMaintanURL);
                    }
                    break;
                case C2A_LoginTYPE.BLOCK:
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(58));
                    }
                    break;
                default:
                    AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(30));
                    break;
            }

            NetworkTask.DestroyConnectingObject();
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
            m_lateUpdateHandler = null;
            ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
        }

        /// <summary>
        /// Chooses the update page by country check: a patch address with the channel appended for
        /// CH, string 170 otherwise.
        /// </summary>
        void UpdateApp()
        {
            if (GData.CheckCountry_CH())
            {
                Application.OpenURL("https://203.0.113.10/getpatchurl.php?channel=" + GData.GetChannels());
            }
            else
            {
                Application.OpenURL(_STRINGDATA_.GetString(170));
            }
        }

        /// <summary>
        /// BS 登入後結果
        /// </summary>
        void A2C_BSGameLogin(A2C_BSGameLogin protocol)
        {
            // The message text "0" means success and is followed by the normal login over the same
            // connection; any other text is shown in an alert as a failure code.
            if (protocol.msg == "0")
            {
                C2A_Login();
            }
            else
            {
                AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, GData.DEPTH_POPUP3), "Login account failed code: " + protocol.msg);
                ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
            }
        }

        /// <summary>
        /// Passes the real account name to the title window, if it exists; the reply is dropped
        /// when the window is gone.
        /// </summary>
        void A2C_EnterSecretAccount(A2C_EnterSecretAccount protocol)
        {
            if (m_TitleWnd != null)
            {
                m_TitleWnd.AnsSALogin(protocol.pRealAccount);
            }
        }

        /// <summary>
        /// Passes the registration result to the title window, if it exists.
        /// </summary>
        void A2C_RegisterAccount(A2C_RegisterAccount protocol)
        {
            if (m_TitleWnd != null)
            {
                m_TitleWnd.AnsSADRegister(protocol.result);
            }
        }

        void OpenMaintanURL()
        {
            Application.OpenURL(_STRINGDATA_.GetString(32));
        }

        /// <summary>
        /// Saves the map login id, endpoint and verify string for C2M_RequestMapLogin and for later
        /// login requests, connects, and polls with D_ConnectingMapIDLE.
        /// </summary>
        public void C2M_RequestConnect(long login_id, string pIP, ushort wPort, string pVerify)
        {
            NetworkTask.ShowConnectingObject(5f);

            m_lLoginID = login_id;
            m_pIP = pIP;
            m_wPort = wPort;
            m_pVerify = pVerify;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_ConnectServer, new MessageObject_ConnectServer(pIP, wPort, 10f));
            if (!is_reconnect)
            {
                ShowTitleWnd((byte)TitleWnd.Page.Connecting);
            }
            m_lateUpdateHandler = D_ConnectingMapIDLE;
        }

        /// <summary>
        /// Sends the map login with the stored id and verify string plus the notify token, then
        /// waits for M2C_ResponseMapLogin.
        /// </summary>
        void C2M_RequestMapLogin()
        {
            C2M_MapLogin protocol = new C2M_MapLogin();
            protocol.login_id = m_lLoginID;
            protocol.pVerify = m_pVerify;
            protocol.notify_token = GData.g_NotifyToken;
            GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_SendMessageToServer, protocol);
            m_lateUpdateHandler = D_C2M_ConnectedIDLE;
        }

        /// <summary>
        /// On success it loads announcements, player data, gift flags and schedules, charge gifts
        /// and the system switch, then adds a MainTask that inherits is_reconnect and releases this
        /// task. On failure, reconnect mode goes to DisConnectAct; otherwise it disconnects and
        /// shows the same channel-specific prompt DisConnectAct would.
        /// </summary>
        void M2C_ResponseMapLogin(M2C_MapLogin protocol)
        {
            NetworkTask.DestroyConnectingObject();

            if (protocol.is_succeeded)
            {
                GData.PlayerParams.LoadAnnounce(protocol.pAnnounce);

                GData.PlayerParams.LoadSelfData(protocol.SelfData);

                MainWnd.m_bShowDailyGiftWnd = protocol.is_daily_first;
                MainWnd.m_bShowWeeklyGiftWnd = protocol.is_weekly_first;
                MainWnd.m_bShowSpDailyGiftWnd = protocol.cGetSpDaily;
                MainWnd.m_bShowNewHandDailylGiftWnd = protocol.cGetNewHandDaily;
                GData.PlayerParams.m_DailyGiftData = protocol.aDailyGiftData;//每日送钻的內容

                GData.PlayerParams.m_SpecialDailySchedule = protocol.SpecialDailyGiftSchedules;

                GData.PlayerParams.LoadNewHandDailySchedule(protocol.NewHandDailyGiftSchedules);

                m_cSubSet = protocol.cSubSet;

                AccChargeWnd.LoadAccChargeGift(protocol.accChargeGifts);
                ShoppingChargeWnd.LoadAccShoppingCharge(protocol.accShoppingChargeGifts);
                GData.PlayerParams.m_lSystemSwitch = protocol.lSystemSwitch;
                // MainTask is added before this task is released, so a task stays registered
                // throughout the handover; OnRelease then removes the title window and background.
                GData.AddTask(new MainTask(50, is_reconnect));
                GData.ReleaseTask(this);
                m_lateUpdateHandler = null;
            }
            else
            {
                if (is_reconnect)
                {
                    Debug.Log("RertyConnectAcc");
                    DisConnectAct();
                }
                else
                {
                    Debug.Log("Map login failed");
                   
                    GData.PostMessage(TaskType.NetworkTask, NetworkTask.Message_Disconnect, null);
                    m_lateUpdateHandler = null;

                    if (GData.GetChannels() == GameMainObject.Channels.LJ)
                    {
                        AlertWnd.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(25), ResendProtocol);
                    }
                    else
                    {
                        if (m_TitleWnd != null)
                        {
                            m_TitleTask.ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
                        }
                        if (m_DisConnect != null)
                        {
                            GameObject.DestroyObject(m_DisConnect.gameObject);
                        }
                        m_DisConnect = AlertYesNo.Create(GData.m_MainPanel.transform, new Vector3(0, 0, -1550), _STRINGDATA_.GetString(25), GotoWebSite, ResendProtocol, _STRINGDATA_.GetString(5538), _STRINGDATA_.GetString(12));
                    }
                }
            }
        }

        /// <summary>
        /// Loads the title window the first time it is needed, parents it to the main panel and
        /// links it to this task. Only the EnterAccount and Connecting pages are handled; other
        /// values leave the page unchanged. If loading fails or the panel is missing, the window
        /// stays null and nothing is shown.
        /// </summary>
        public void ShowTitleWnd(byte cPage)
        {
            if (m_TitleWnd == null)
            {
                GameObject go = GData.dataLoadManager.LoadObject("TitleWnd", "ResGUI/TitleWnd/");
                if (GData.m_MainPanel != null && go != null)
                {
                    go.transform.parent = GData.m_MainPanel.transform;
                    NGUITools.SetActive(go, true);
                    m_TitleWnd = go.GetComponent<TitleWnd>();
                    m_TitleWnd.m_TitleTask = this;
                    // With fewer than two connections there is nothing to choose, so the server
                    // selector is hidden and the newest connection is used.
                    if (_GAMEDATA_<_CONNECTION_>.GetDataList().Count < 2)
                    {
                        m_TitleWnd.m_SerSelect_IDPW.gameObject.SetActive(false);
                        TitleWnd.m_CurrentConnection = _GAMEDATA_<_CONNECTION_>.GetData(_CONNECTION_.GetNewsetConnection().id);
                    }
                }
            }
            if (m_TitleWnd != null)
            {
                switch (cPage)
                {
                    case (byte)TitleWnd.Page.EnterAccount:
                        m_TitleWnd.ShowPage(TitleWnd.Page.EnterAccount);
                        break;
                    case (byte)TitleWnd.Page.Connecting:
                        m_TitleWnd.ShowPage(TitleWnd.Page.Connecting);
                        break;
                }
            }
        }

        public void DestroyTitleWnd()
        {
            if (m_TitleWnd != null)
            {
                GameObject.Destroy(m_TitleWnd.gameObject);
                m_TitleWnd = null;
            }
        }

        public bool HaveBG()
        {
            return m_BG == null ? false : true;
        }

        /// <summary>
        /// Loads the background once; the component is read straight from the loaded object, and it
        /// is parented only when the main panel exists.
        /// </summary>
        public void ShowBG()
        {
            if (m_BG == null)
            {
                m_BG = GData.dataLoadManager.LoadObject("BG", "ResGUI/TitleWnd/").GetComponent<BG>();
                if (GData.m_MainPanel != null && m_BG != null)
                {
                    m_BG.transform.parent = GData.m_MainPanel.transform;
                    NGUITools.SetActive(m_BG.gameObject, true);
                }
            }
        }

        public void DestroyBG()
        {
            if (m_BG != null)
            {
                GameObject.Destroy(m_BG.gameObject);
                m_BG = null;
            }
        }

        /// <summary>
        /// Creates a fresh agreement window each call and gives it the server and account so it can
        /// continue the login; a window from an earlier call is not destroyed here.
        /// </summary>
        protected void ShowAgreement(string agreement_text, uint cServerID, string pAccount)
        {
            m_AgreementWnd = GData.dataLoadManager.LoadObject("AgreementWnd", "ResGUI/TitleWnd/").GetComponent<AgreementWnd>();
            m_AgreementWnd.m_TitleTask = this;
            m_AgreementWnd.transform.parent = GData.m_MainPanel.transform;
            m_AgreementWnd.SetData(agreement_text);
            m_AgreementWnd.cServerID = cServerID;
            m_AgreementWnd.pAccount = pAccount;
            m_AgreementWnd.gameObject.SetActive(true);
        }

        /// <summary>
        /// Step set by OnAddTask: polls the background's m_bInit flag each frame and shows the
        /// account page once it is true.
        /// </summary>
        void WaitForBGInit()
        {
            if (m_BG.m_bInit)
            {
                m_lateUpdateHandler = null;
                ShowTitleWnd((byte)TitleWnd.Page.EnterAccount);
            }
        }

        /// <summary>
        /// Entry point for a login attempt. The Connecting page is shown first; the method returns
        /// without connecting until the agreement download is done and the background is
        /// initialised. In check-point mode the results are reset and the first connection is
        /// tried. Otherwise JP asks for agreement unless its MD5 matches the stored ESTSAgreement
        /// value, and other countries connect directly.
        /// </summary>
        public void CheckArgeement(uint cServerID, string pAccount, string pTime, string pTicket, byte cSubSet = 0, string pMobileAccount = "")
        {
            ShowTitleWnd((byte)TitleWnd.Page.Connecting);
            if (WWWResLoader.m_Agreement == null || !WWWResLoader.m_Agreement.isDone)
            {
                return;
            }
            else if (!m_BG.m_bInit)
            {
                return;
            }
            else
            {
                m_lateUpdateHandler = null;
                if (GData.gameMainObject.g_bCheckPointMode)
                {
                    //是檢測模式
                    pointDatas.Clear();
                    // The loop returns after its first entry; A2C_CheckPoint then moves through
                    // the rest of the connections one reply at a time.
                    foreach (var item in _GAMEDATA_<_CONNECTION_>.GetDataList())
                    {
                        string old = PlayerPrefs.GetString("ESTSAccountToken" + item.id.ToString());
                        C2A_RequestConnect(item.id, old, string.Empty, string.Empty, 0, string.Empty);
                        return;
                    }
                }

                // Hashing the downloaded text means any change to the agreement text makes the
                // stored hash differ, so the agreement window is shown again.
                string MD5 = FY.Utility.GetMD5Hash(WWWResLoader.m_Agreement.text);
                if (GData.CheckCountry_JP())
                {
                    if (MD5 == PlayerPrefs.GetString("ESTSAgreement"))
                    {
                        C2A_RequestConnect(cServerID, pAccount, string.Empty, string.Empty, 0, string.Empty);
                    }
                    else
                    {
                        ShowAgreement(WWWResLoader.m_Agreement.text, cServerID, pAccount);
                    }
                }
                else
                {
                    C2A_RequestConnect(cServerID, pAccount, string.Empty, string.Empty, 0, string.Empty);
                }
            }
        }
    }
}
