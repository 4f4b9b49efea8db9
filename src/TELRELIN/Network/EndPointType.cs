namespace TELRELIN.Network
{
    /// <summary>
    /// 端点の種類。
    /// </summary>
    public enum EndPointType
    {
        Unknown,            // 未知。

        Client_Dummy,       // クライアント。ダミー用。
        Client_Android,     // クライアント。Android 端末。
        Client_iPhone,      // クライアント。iPhone 端末。
        Client_iPad,        // クライアント。iPad 端末。
        Client_Windows,     // クライアント。Windows マシン。

        Server_Login,       // サーバー。ログインサーバー。
        Server_Game,        // サーバー。ゲームサーバー。
        Server_Database,    // サーバー。データベースサーバー。
        Server_Account,     // サーバー。アカウントサーバー。

        TypeEnd,
    }
}
